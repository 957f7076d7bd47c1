// Stand-in for the Invector third-person controller asset: the flags that GamePlay sets on the player.
using UnityEngine;

namespace Invector.CharacterController {

	public class vThirdPersonController : MonoBehaviour {
		public bool JumpCheck, JumpAnimationCheck, Flying;
	}
}

using UnityEngine;

/// <summary>
/// The enemy's attack flags: set while a punch or kick swings, cleared by PlayerHealths when it lands.
/// </summary>
public class EnemyControl : MonoBehaviour {

	public bool punch, kick;
}

/*
 * A damage trigger tied to an EnemyControl. When it touches a Player-tagged object during a
 * matching punch or kick, it clears that attack flag so each swing counts once, and it shrinks the
 * health bar through GamePlay.ReduceScale.
 */
using UnityEngine;

public class PlayerHealths : MonoBehaviour {

	public	bool punch,Kick;
	public EnemyControl control;
	public GamePlay gameplay;
	void Start () {
		
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			// punch and Kick choose which attack this collider answers to. A punch costs 12 and a
			// kick 13.
			if (control.punch && punch) {
				control.punch = false;
				gameplay.ReduceScale (12f);
			} else if (control.kick && Kick) {
				control.kick = false;
				gameplay.ReduceScale (13f);
			}
		}
	}
	void Update () {
		
	}
}

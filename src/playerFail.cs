using UnityEngine;

/// <summary>
/// The landing of a jump: every Rigidbody within radius of the player is pushed away from it.
/// </summary>
public class playerFail : MonoBehaviour {

	public float radius = 10f;
	public float power = 300f;

	public void ExplosiveForce () {
		Vector3 explosionPos = transform.position;
		foreach (Collider hit in Physics.OverlapSphere (explosionPos, radius)) {
			Rigidbody rb = hit.GetComponent<Rigidbody> ();
			if (rb != null) {
				rb.AddExplosionForce (power, explosionPos, radius);
			}
		}
	}
}

/*
 * Acts as a trigger checkpoint. When an object tagged Player1 enters, it removes its minimap icon,
 * reveals Next and destroys itself, so it fires only once.
 */
using UnityEngine;
using InControl;
using I2.Loc;

public class MidPointCheck : MonoBehaviour {
	public GameObject Next;
	public bl_MiniMapItem MMIcon;
	void Start () {
		Next.SetActive (false);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag =="Player1") {
				MMIcon.DestroyItem (true);
				Next.SetActive (true);
				Destroy (gameObject);
		}
	}
	void Update () {
		
	}
}

/*
 * Keeps helper objects hidden at Start and shows or hides one by index for GamePlay.EnablePlayer
 * and DisablePlayer. Indexes 0 to 3 must exist in Players.
 */
using UnityEngine;

public class PlayerEnable : MonoBehaviour {
	public GameObject[] Players;
	void Start () {
		for (int i = 0; i < Players.Length; i++) {
			Players [i].SetActive (false);
		}
	}
    public void EnableHelper(int i)
	{
		Players [i].SetActive (true);
	}
	public void DisableHelper(int i)
	{
		Players [i].SetActive (false);
	}
	void Update () {
		
	}
}

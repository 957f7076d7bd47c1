using UnityEngine;

/// <summary>
/// The player's kill shot: shown while EnemyCheck has the main camera off, hidden again by ResumePanel.
/// </summary>
public class EstablishStat : MonoBehaviour {

	public GameObject KillShot;

	public void EnablePlayer () {
		KillShot.SetActive (true);
	}

	public void DisablePlayer () {
		KillShot.SetActive (false);
	}
}

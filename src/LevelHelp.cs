/*
 * Fills the level intro panel with the one-based level number and the help text of that level from
 * GamePlay.LevelsInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelHelp : MonoBehaviour {

	public GamePlay gamePlay;
	public Text LevelNo,LevelHelpText;
	void Start () {
		LevelNo.text = "Level No " + (gamePlay.LevelNo + 1).ToString ();
		LevelHelpText.text = gamePlay.LevelsInfo [gamePlay.LevelNo].LevelText;
	}
	void Update () {
		
	}
}

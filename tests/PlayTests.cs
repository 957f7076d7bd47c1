/*
 * xUnit tests of the play scene: each loads the scene with prefs as the main menu would set them,
 * drives it with the host's command lines, and asserts on which objects are active, on texts,
 * prefs and the console log. PlayerPrefs, the engine's objects and clock, AudioListener.volume,
 * Application.levelToLoad and the ad state are all static and shared, which is why tests don't run
 * in parallel. Load wipes the prefs and rebuilds the scene for each scenario. Waits count in
 * 0.1-second frames, so a check just before and just after a due time pins down its delay.
 */
using System.IO;
using UnityEngine;
using Invector.CharacterController;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene with the prefs that the main menu would set, drives it with the host's
/// commands, and keeps what it logs.
/// </summary>
public abstract class SceneTest {

	/// <summary>
	/// xUnit makes a new instance for each test, so each log starts empty. Console.SetOut applies
	/// to the whole process.
	/// </summary>
	protected StringWriter log = new StringWriter ();
	protected GamePlay game;

	protected SceneTest () {
		System.Console.SetOut (log);
	}

	/// <summary>
	/// The prefs are wiped first so nothing carries over from an earlier test. One extra pref,
	/// Coins by default, can be seeded.
	/// </summary>
	protected void Load (int levelNo, int currentLevel = 0, string pref = "Coins", int value = 0) {
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("TotalLevels", Scene.LevelCount);
		PlayerPrefs.SetInt ("LevelNo", levelNo);
		PlayerPrefs.SetInt ("CurrentLevel", currentLevel);
		PlayerPrefs.SetInt (pref, value);
		game = Scene.Start ();
	}

	/// <summary>
	/// Unlike the host loop, this lets a failing command's exception fail the test.
	/// </summary>
	protected static void Run (string line) {
		Program.Run (line);
	}

	protected T Player<T> () {
		return game.SelectedCar.GetComponent<T> ();
	}
}

/// <summary>One test for each thing that a player does in the play scene.</summary>
public class PlayTests : SceneTest {

	[Fact]
	public void StartLevel () {
		// With LevelNo 1 and a Car pref of 1, the test expects the second player and the second
		// level to be chosen.
		Load (1, 1, "Car", 1);
		Assert.Contains ("Advertisement.Initialize", log.ToString ());
		Assert.Same (game.Players [1], game.SelectedCar);
		Assert.False (game.Players [0].activeInHierarchy);
		Assert.True (game.Levels [1].activeInHierarchy);
		Assert.False (game.Levels [0].activeInHierarchy || game.Levels [2].activeInHierarchy);
		Assert.Equal (game.LevelsInfo [1].position.position, game.SelectedCar.transform.position);
		Assert.Equal ("01:30", game.time.text);
		Assert.Equal ("Level No 2", game.LevelHelp.GetComponent<LevelHelp> ().LevelNo.text);
		Assert.Equal ("Defeat both enemies.", game.LevelHelp.GetComponent<LevelHelp> ().LevelHelpText.text);
		Assert.Equal ("2/2", game.Count.text);
		Run ("click GamePlay OkClick");
		// Ten frames after OkClick take the 90-second clock from 01:30 to 01:29.
		Run ("wait 1");
		Assert.False (game.LevelHelp.activeSelf);
		Assert.Equal ("01:29", game.time.text);
	}

	[Fact]
	public void TimeRunsOut () {
		Load (0);
		Run ("click GamePlay OkClick");
		Run ("set GamePlay timer 1.5");
		// 25 frames are enough to run out the 1.5-second timer.
		Run ("wait 2.5");
		Assert.True (game.TimesUpScreen.activeSelf);
		Assert.False (game.SelectedCar.activeSelf);
		Assert.Equal (0, AudioListener.volume);
		Run ("click GamePlay LevelResumeClick");
		Assert.Contains ("Advertisement.Show rewardedVideo", log.ToString ());
		Assert.False (game.TimesUpScreen.activeSelf);
		Assert.True (game.SelectedCar.activeSelf);
		// Resuming after time runs out is expected to give 50 more seconds.
		Assert.Equal (50, game.timer);
		Assert.True (game.Timer);
	}

	[Fact]
	public void PauseResumeReplayMainMenu () {
		Load (0);
		Run ("click GamePlay OkClick");
		Run ("click GamePlay PauseClick");
		Assert.True (game.PauseScreen.activeSelf);
		Assert.False (game.Timer);
		Assert.Equal (0, AudioListener.volume);
		Run ("click GamePlay ResumeClick");
		Assert.False (game.PauseScreen.activeSelf);
		Assert.True (game.Timer);
		Assert.Equal (1, AudioListener.volume);
		Run ("click GamePlay ReplayClick");
		Assert.True (game.Loading.activeSelf);
		// Nothing reloads within a test, so the main-menu click runs on the same scene.
		Assert.Equal ("GamePlay", Application.levelToLoad);
		Run ("click GamePlay MainMenuClick");
		Assert.Equal ("MainMenu", Application.levelToLoad);
	}

	[Fact]
	public void LevelComplete () {
		Load (0, 0, "Coins", 100);
		Run ("click GamePlay GameComplete");
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentLevel"));
		// Completing the level is expected to raise coins from 100 to 500 and unlock level index
		// 1.
		Assert.Equal (500, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("500", game.coin.text);
		Assert.True (game.LevelCompleteScreen.activeSelf);
		Assert.False (game.RateUS.activeSelf);
		Run ("click GamePlay NextCLick");
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelNo"));
		Assert.Equal ("GamePlay", Application.levelToLoad);
	}

	[Fact]
	public void SkipLevel () {
		Load (0);
		// A pending resume waits while the skip is served.
		GamePlay.timesof = true;
		Run ("click GamePlay SkipLevelCLick");
		Assert.Contains ("Advertisement.Show rewardedVideo", log.ToString ());
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelNo"));
		// Skipping must not take the resume path, which would set the timer to 50.
		Assert.NotEqual (50, game.timer);
		Assert.True (GamePlay.timesof);
		Assert.True (game.Loading.activeSelf);
		Assert.Equal ("GamePlay", Application.levelToLoad);
	}

	[Fact]
	public void SmashTheCity () {
		Load (0);
		// Task starts inactive, so Find can't reach it. It is taken from QuestionMark's Quest
		// field instead.
		QuestSolution task = GameObject.Find ("QuestionMark").GetComponent<QuestionMarkScript> ().Quest.GetComponent<QuestSolution> ();
		Run ("click QuestionMark QuestionClick");
		Run ("wait 0.1");
		// A level that targets fences and street lamps shows both rows.
		Assert.True (task.Fence.activeSelf && task.Streetlamps.activeSelf);
		Assert.False (task.Car.activeSelf);
		// The eleven counts follow the order of Rows in Scene, where the eighth and ninth are
		// fences and street lamps. Two of each leaves the lamps at 2/3.
		Run ("click GamePlay ReduceObjects 0 0 0 0 0 0 0 2 2 0 0");
		Run ("wait 0.1");
		Assert.Equal ("2/3", task.Streetlampstext.text);
		Assert.True (game.RCCCanvas.activeSelf);
		Run ("click GamePlay ReduceObjects 0 0 0 0 0 0 0 0 1 0 0");
		Assert.False (game.RCCCanvas.activeSelf || game.cam.activeSelf);
		// The complete screen is expected 3 seconds after the last target: not at 29 frames, but
		// at 30.
		Run ("wait 2.9");
		Assert.False (game.LevelCompleteScreen.activeSelf);
		Run ("wait 0.1");
		Assert.True (game.LevelCompleteScreen.activeSelf);
		Run ("click Task QuestionMarkClick");
		Assert.True (task.QuestionMark.activeSelf);
		Assert.False (task.gameObject.activeSelf);
	}

	[Fact]
	public void FightEnemies () {
		Load (1, 1);
		ReduceHealth enemy = GameObject.Find ("Enemy1").GetComponent<ReduceHealth> ();
		// set writes Emerald_Animal_AI.currentHealth, the first component on Enemy1 with that
		// field. 30 of 100 should give a bar of 0.3.
		Run ("set Enemy1 currentHealth 30");
		Run ("wait 0.1");
		Assert.Equal (0.3f, enemy.Scale.localScale.x, 3);
		// Health that drops below zero kills too.
		Run ("set Enemy1 currentHealth -5");
		Run ("wait 0.2");
		Assert.False (enemy.gameObject.activeSelf);
		Assert.False (enemy.item.iconShown);
		Assert.Equal ("1/2", game.Count.text);
		Assert.True (Player<EstablishStat> ().KillShot.activeSelf);
		Assert.False (game.cam.activeSelf || game.RCCCanvas.activeSelf);
		Assert.True (Player<PlayerWeapon3rdPerson> ().Attack);
		Assert.True (Player<Animation> ().IsPlaying ("bite"));
		// After 4 seconds the kill shot is expected to be over, with the camera and HUD back.
		Run ("wait 4");
		Assert.False (Player<EstablishStat> ().KillShot.activeSelf);
		Assert.True (game.cam.activeSelf && game.RCCCanvas.activeSelf);
		Assert.False (Player<PlayerWeapon3rdPerson> ().Attack);
		Run ("set Enemy2 currentHealth 0");
		// The complete screen after the second kill is expected after 4.6 seconds, not 4.5.
		Run ("wait 4.5");
		Assert.Equal ("0/2", game.Count.text);
		Assert.False (game.LevelCompleteScreen.activeSelf);
		Run ("wait 0.1");
		Assert.True (game.LevelCompleteScreen.activeSelf);
	}

	[Fact]
	public void TakeHits () {
		Load (1, 1);
		// punch is written on Enemy1's EnemyControl. Punch1's own PlayerHealths sits on a separate
		// child object.
		Run ("set Enemy1 punch true");
		Run ("enter Punch1");
		Run ("enter Punch1");
		// Two entries are expected to leave the 100-wide health bar at 88.
		Assert.Equal (88, game.Scale.localScale.x);
		// Narrowing the bar to 10 lets a single kick kill.
		game.Scale.localScale = new Vector3 (10, 1, 1);
		Run ("set Enemy2 kick true");
		Run ("enter Kick2");
		Assert.True (Player<Animator> ().GetBool ("dead"));
		Run ("wait 2.9");
		Assert.False (game.FailedScreen.activeSelf);
		Run ("wait 0.1");
		Assert.True (game.FailedScreen.activeSelf);
		Assert.False (game.Timer);

		// A second Load rebuilds the scene for the give-up path.
		Load (1, 1);
		Run ("click GamePlay GameFinishYes");
		Assert.True (Player<Animation> ().IsPlaying ("die"));
		Assert.Equal (WrapMode.ClampForever, Player<Animation> ().wrapMode);
		Run ("wait 3");
		Assert.True (game.FailedScreen.activeSelf);
	}

	[Fact]
	public void MoveAndAttack () {
		Load (1, 1);
		Rigidbody crate = GameObject.Find ("Crate").GetComponent<Rigidbody> ();
		Run ("click GamePlay JumpClick");
		Assert.True (Player<vThirdPersonController> ().JumpCheck && Player<vThirdPersonController> ().JumpAnimationCheck);
		// At 0.3 s the jump is still in the air and the crate untouched. By 0.7 s the landing has
		// pushed the crate along +x.
		Run ("wait 0.3");
		Assert.False (Player<vThirdPersonController> ().JumpCheck);
		Assert.True (Player<vThirdPersonController> ().JumpAnimationCheck);
		Assert.Equal (0, crate.velocity.x);
		Run ("wait 0.4");
		Assert.False (Player<vThirdPersonController> ().JumpAnimationCheck);
		Assert.True (crate.velocity.x > 0);
		Assert.True (game.isJump);

		Run ("click GamePlay EnableHit");
		Assert.True (Player<PlayerWeapon3rdPerson> ().Attack && game.Roar.isPlaying);
		Assert.False (Player<vThirdPersonController> ().Flying);
		Assert.True (Player<Animation> ().IsPlaying ("bite"));
		Run ("click GamePlay DisableHit");
		Assert.False (Player<PlayerWeapon3rdPerson> ().Attack || game.Roar.isPlaying);
		Assert.True (Player<vThirdPersonController> ().Flying);

		// ComboKick is expected to clear itself within a second.
		Run ("click GamePlay ComboKickClick");
		Assert.True (Player<Animator> ().GetBool ("ComboKick"));
		Run ("wait 1");
		Assert.False (Player<Animator> ().GetBool ("ComboKick"));
	}

	[Fact]
	public void Rescue () {
		Load (2, 2);
		PlayerEnable helpers = Player<PlayerEnable> ();
		// Destination starts inactive, so it is reached through Pickup1's destiny field.
		RescueCheck destination = GameObject.Find ("Pickup1").GetComponent<RescueLoader> ().destiny.GetComponent<RescueCheck> ();
		Run ("wait 0.1");
		Run ("enter Pickup1");
		Assert.True (helpers.Players [0].activeSelf);
		Assert.False (destination.Players [0].GetComponent<bl_MiniMapItem> ().iconShown);
		Assert.True (destination.gameObject.activeSelf && destination.MMIcon.iconShown);
		Run ("wait 0.1");
		Run ("enter Destination");
		Assert.False (helpers.Players [0].activeSelf);
		Assert.True (destination.TargetPlayer [0].activeSelf);
		// A second collider of the player enters before the delay is over.
		Run ("enter Destination");
		// Despite the second entry, 0.7 s later the next pickup is expected active and the
		// destination hidden.
		Run ("wait 0.7");
		Assert.True (destination.Players [1].activeSelf);
		Assert.False (destination.gameObject.activeSelf);
		Run ("wait 0.1");
		Run ("enter Pickup2");
		Assert.True (helpers.Players [1].activeSelf);
		Run ("enter Destination");
		Assert.False (helpers.Players [1].activeSelf);
		Assert.True (destination.TargetPlayer [1].activeSelf);
		Run ("wait 0.7");
		Assert.True (game.LevelHelpCompleteScreen.activeSelf);
		Assert.Equal ("Everyone is safe!", game.LevelCompleteText.text);
		Assert.False (game.SelectedCar.activeSelf);
		Run ("click GamePlay OKAnimCLick");
		Assert.True (game.LevelInfo.LevelAnimation.activeSelf);
		Run ("wait 3");
		Assert.True (game.LevelCompleteScreen.activeSelf);
		// A repeat entry after the last passenger shows the level-end text again.
		Run ("enter Destination");
		Assert.True (game.LevelHelpCompleteScreen.activeSelf);
	}

	[Fact]
	public void RescuePickup () {
		Load (2, 2);
		Run ("wait 0.1");
		RescueEnable pickup = GameObject.Find ("Survivor").GetComponent<RescueEnable> ();
		Assert.False (pickup.Destination.activeSelf);
		Run ("enter Survivor");
		Assert.True (Player<PlayerEnable> ().Players [0].activeSelf);
		Assert.False (pickup.Model.activeSelf);
		Assert.True (pickup.Destination.activeSelf);
		// Find returns null because the survivor is destroyed or inactive.
		Assert.Null (GameObject.Find ("Survivor"));
	}

	[Fact]
	public void Midpoint () {
		Load (2, 2);
		Run ("wait 0.1");
		MidPointCheck midpoint = GameObject.Find ("MidPoint").GetComponent<MidPointCheck> ();
		Run ("enter MidPoint");
		Assert.False (midpoint.Next.activeSelf);
		// Only a collider tagged Player1 is expected to pass the midpoint. The default Player tag
		// does nothing.
		Run ("enter MidPoint Player1");
		Assert.True (midpoint.Next.activeSelf);
		Assert.False (midpoint.MMIcon.iconShown);
		Assert.Null (GameObject.Find ("MidPoint"));
	}

	[Fact]
	public void AdsBetweenScreens () {
		Load (0);
		// The eight clicks run back to back on one scene. The ads are ready because Load
		// initialized them.
		foreach (string click in new[] { "GameComplete", "GameOver", "TimesUp", "PauseClick", "ReplayClick", "NextCLick", "SkipLevelCLick", "MainMenuClick" })
			Run ("click GamePlay " + click);
		// Splitting on the exact text counts only "video" shows, not "rewardedVideo" ones.
		Assert.Equal (8, log.ToString ().Split ("Advertisement.Show video").Length - 1);
	}
}

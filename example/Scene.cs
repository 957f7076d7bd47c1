// The GamePlay scene as its scene file would wire it, built in code for the example host and the tests.
using System;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;

public static class Scene {

	/// <summary>
	/// This count sizes Levels and LevelsInfo and is written to the TotalLevels pref. Build fills
	/// indexes 0 to 2 by hand, so a new count needs matching Level calls.
	/// </summary>
	public const int LevelCount = 3;
	/// <summary>
	/// Wait advances time in steps of this length.
	/// </summary>
	public const float Frame = 0.1f;
	/// <summary>
	/// Each name must match a GameObject field on QuestSolution and a field of the same name with
	/// "text" added. If one is missing, GetField returns null and Build throws. The order is that
	/// of the int targets in SelectedLevelInfo.
	/// </summary>
	static readonly string[] Rows = { "Car", "Signboard", "Streetels", "BusStop", "Containers", "Benches", "MetalFence", "Fence", "Streetlamps", "Trees", "Humans" };

	/// <summary>Loads the scene and runs its first frame, with the PlayerPrefs as they stand.</summary>
	public static GamePlay Start () {
		GamePlay game = Build ();
		// A zero-length frame runs Awake, Start and a first Update on everything active, without
		// moving the clock.
		Engine.Step (0);
		return game;
	}

	/// <summary>Runs frames for that many seconds.</summary>
	public static void Wait (float seconds) {
		// The seconds are rounded to whole frames: 2.5 gives 25 frames, while 0.04 or a negative
		// time gives none.
		for (int n = (int)Math.Round (seconds / Frame); n > 0; n--)
			Engine.Step (Frame);
	}

	public static GamePlay Build () {
		// Clearing also resets levelToLoad, which is what lets the host reload only once.
		Engine.Clear ();
		// This object is made first, so Step, which walks objects in creation order, runs its
		// Awake before GamePlay's.
		new GameObject ("CallingAdds").AddComponent<CallingAdds> ().gameId = "0";
		GamePlay game = new GameObject ("GamePlay").AddComponent<GamePlay> ();

		// The host prints the direct children of Canvas as screens.
		GameObject canvas = Make ("Canvas", null);
		GameObject hud = Make ("HUD", canvas);
		game.time = Make ("Time", hud).AddComponent<Text> ();
		game.coin = Make ("Coins", hud).AddComponent<Text> ();
		game.Scale = Make ("HealthBar", hud).transform;
		// The health bar starts at 100 on x. TakeHits reads the damage from hits off this value.
		game.Scale.localScale = new Vector3 (100, 1, 1);
		game.RCCCanvas = Make ("RCCCanvas", canvas);
		game.EnemyCount = Make ("EnemyCount", canvas);
		game.Count = Make ("Count", game.EnemyCount).AddComponent<Text> ();
		game.EnemyHealth = Make ("EnemyHealth", canvas);
		game.LevelHelp = Make ("LevelHelp", canvas);
		LevelHelp help = game.LevelHelp.AddComponent<LevelHelp> ();
		help.gamePlay = game;
		help.LevelNo = Make ("HelpLevelNo", game.LevelHelp).AddComponent<Text> ();
		help.LevelHelpText = Make ("HelpText", game.LevelHelp).AddComponent<Text> ();
		game.LevelHelpCompleteScreen = Make ("LevelHelpComplete", canvas);
		game.LevelCompleteText = Make ("LevelEndText", game.LevelHelpCompleteScreen).AddComponent<Text> ();
		game.LevelCompleteScreen = Make ("LevelComplete", canvas);
		game.FailedScreen = Make ("Failed", canvas);
		game.PauseScreen = Make ("Pause", canvas);
		game.TimesUpScreen = Make ("TimesUp", canvas);
		game.Loading = Make ("Loading", canvas);
		game.RateUS = Make ("RateUs", canvas);

		QuestionMarkScript hint = Make ("QuestionMark", canvas).AddComponent<QuestionMarkScript> ();
		// Task and all its rows start inactive. QuestionMark and Task hold references to each
		// other.
		QuestSolution task = Make ("Task", canvas, false).AddComponent<QuestSolution> ();
		hint.Quest = task.gameObject;
		task.QuestionMark = hint.gameObject;
		task.gameplay = game;
		foreach (string row in Rows) {
			Text text = Make (row, task.gameObject, false).AddComponent<Text> ();
			typeof (QuestSolution).GetField (row).SetValue (task, text.gameObject);
			typeof (QuestSolution).GetField (row + "text").SetValue (task, text);
		}

		game.cam = Make ("MainCamera", null);
		game.Roar = Make ("Roar", null).AddComponent<AudioSource> ();
		game.map = Make ("MiniMap", null).AddComponent<bl_MiniMap> ();

		// Both players start inactive. StartLevel expects only the selected one to end up active.
		game.Players = new GameObject[2];
		for (int i = 0; i < game.Players.Length; i++) {
			GameObject player = game.Players [i] = Make ("Monster" + i, null, false);
			// "Player" is also the default tag of the host's enter command.
			player.tag = "Player";
			player.AddComponent<Animation> ();
			player.AddComponent<Animator> ();
			player.AddComponent<vThirdPersonController> ();
			player.AddComponent<PlayerWeapon3rdPerson> ();
			player.AddComponent<playerFail> ();
			player.AddComponent<Collider> ();
			player.AddComponent<EstablishStat> ().KillShot = Make ("KillShot", player, false);
			player.AddComponent<PlayerEnable> ().Players = new[] { Make ("Helper1", player, false), Make ("Helper2", player, false) };
		}

		game.Levels = new GameObject[LevelCount];
		game.LevelsInfo = new SelectedLevelInfo[LevelCount];

		// Level1 targets 2 fences and 3 street lamps, and each count has its flag set alongside
		// it.
		SelectedLevelInfo smash = Level (game, 0, 120, "Smash 2 fences and 3 street lamps.");
		smash.Fence = 2;
		smash.fence = true;
		smash.Streetlamps = 3;
		smash.streetlamps = true;

		SelectedLevelInfo fight = Level (game, 1, 90, "Defeat both enemies.");
		fight.isSmallEnemy = true;
		// Two enemies are tagged Respawn, each with 100 health. Each has a Punch box and a Kick
		// box whose PlayerHealths points back at that enemy's EnemyControl.
		for (int i = 1; i <= 2; i++) {
			GameObject enemy = Make ("Enemy" + i, game.Levels [1]);
			enemy.tag = "Respawn";
			Emerald_Animal_AI ai = enemy.AddComponent<Emerald_Animal_AI> ();
			ai.startingHealth = ai.currentHealth = 100;
			EnemyControl control = enemy.AddComponent<EnemyControl> ();
			ReduceHealth health = enemy.AddComponent<ReduceHealth> ();
			health.Scale = Make ("EnemyBar" + i, enemy).transform;
			health.item = enemy.AddComponent<bl_MiniMapItem> ();
			health.reduceonce = game;
			foreach (string swing in new[] { "Punch", "Kick" }) {
				GameObject box = Make (swing + i, enemy);
				box.AddComponent<Collider> ();
				PlayerHealths hit = box.AddComponent<PlayerHealths> ();
				hit.control = control;
				hit.gameplay = game;
				hit.punch = swing == "Punch";
				hit.Kick = swing == "Kick";
			}
		}
		GameObject crate = Make ("Crate", game.Levels [1]);
		// The crate sits 3 units along x from Level2's spawn at (10, 0, 5), inside playerFail's
		// radius of 10. A landing at the spawn adds 300 × (1 − 3/10) / 3 = 70 times the (3, 0, 0)
		// offset, giving a velocity of 210 on x. The spawn must be set before this line.
		crate.transform.position = fight.position.position + new Vector3 (3, 0, 0);
		crate.AddComponent<Collider> ();
		crate.AddComponent<Rigidbody> ();

		SelectedLevelInfo rescue = Level (game, 2, 180, "Carry both survivors to the shelter.");
		rescue.LevelEndText = "Everyone is safe!";
		rescue.LevelAnimation = Make ("Celebration", game.Levels [2], false);
		RescueCheck destination = Make ("Destination", game.Levels [2], false).AddComponent<RescueCheck> ();
		destination.gameplay = game;
		destination.MMIcon = destination.gameObject.AddComponent<bl_MiniMapItem> ();
		destination.Players = new GameObject[2];
		destination.TargetPlayer = new GameObject[2];
		for (int i = 0; i < destination.Players.Length; i++) {
			// Only the first pickup starts active, and count holds the slot index, 0 or 1.
			RescueLoader loader = Make ("Pickup" + (i + 1), game.Levels [2], i == 0).AddComponent<RescueLoader> ();
			loader.count = i;
			loader.destiny = destination.gameObject;
			loader.gameplay = game;
			loader.MMIcon = loader.gameObject.AddComponent<bl_MiniMapItem> ();
			destination.Players [i] = loader.gameObject;
			// The rescued figures start inactive.
			destination.TargetPlayer [i] = Make ("Rescued" + (i + 1), game.Levels [2], false);
		}
		RescueEnable survivor = Make ("Survivor", game.Levels [2]).AddComponent<RescueEnable> ();
		survivor.gameplay = game;
		survivor.Model = Make ("SurvivorModel", game.Levels [2]);
		survivor.Destination = Make ("Shelter", game.Levels [2]);
		MidPointCheck midpoint = Make ("MidPoint", game.Levels [2]).AddComponent<MidPointCheck> ();
		midpoint.Next = Make ("NextPart", game.Levels [2]);
		midpoint.MMIcon = midpoint.gameObject.AddComponent<bl_MiniMapItem> ();
		return game;
	}

	/// <summary>
	/// Each level root starts inactive, with its spawn at (10 × index, 0, 5). The time is in
	/// seconds, so 90 shows as 01:30.
	/// </summary>
	static SelectedLevelInfo Level (GamePlay game, int index, float time, string text) {
		GameObject level = game.Levels [index] = Make ("Level" + (index + 1), null, false);
		SelectedLevelInfo info = game.LevelsInfo [index] = new SelectedLevelInfo ();
		info.position = Make ("Spawn" + (index + 1), level).transform;
		info.position.position = new Vector3 (10 * index, 0, 5);
		info.Time = time;
		info.LevelText = text;
		return info;
	}

	/// <summary>
	/// Parenting is only the transform link, and activeInHierarchy follows that link.
	/// </summary>
	static GameObject Make (string name, GameObject parent, bool active = true) {
		GameObject made = new GameObject (name);
		if (parent != null)
			made.transform.parent = parent.transform;
		made.SetActive (active);
		return made;
	}
}

// The example host: it does the engine's part for the play scene. KEY=VALUE arguments set PlayerPrefs as
// the main menu would; then each line of standard input is a command (README), and after each the host
// prints the screens and texts that show and the progress prefs.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {

	/// <summary>
	/// KEY=VALUE arguments become int prefs after TotalLevels is set, so an argument can override
	/// it. An argument without "=" or with a non-integer value throws here, outside the command
	/// loop's catch, and ends the run.
	/// </summary>
	public static void Main (string[] args) {
		PlayerPrefs.SetInt ("TotalLevels", Scene.LevelCount);
		foreach (string arg in args) {
			string[] pref = arg.Split ('=');
			PlayerPrefs.SetInt (pref [0], int.Parse (pref [1]));
		}
		Scene.Start ();
		Print ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Blank lines are skipped and nothing is printed for them.
			if (line.Trim () == "")
				continue;
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("can't carry out \"" + line + "\": " + e.Message);
			}
			if (Application.levelToLoad == "MainMenu") {
				Console.WriteLine ("The main menu is no part of this project: the run ends.");
				return;
			}
			// Scene.Start clears Engine, which sets levelToLoad back to null, so one reload
			// request rebuilds the scene once.
			if (Application.levelToLoad == "GamePlay")
				Scene.Start ();
			Print ();
		}
	}

	/// <summary>Carries out one command line.</summary>
	public static void Run (string line) {
		// The tests call this directly, so their exceptions reach the caller instead of the catch
		// in Main.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words [0] == "wait") {
			Scene.Wait (float.Parse (words [1]));
			return;
		}
		if (!new[] { "click", "enter", "set" }.Contains (words [0]))
			throw new ArgumentException ("unknown command " + words [0]);
		// Find sees only objects active in their hierarchy, so an inactive screen or level part
		// can't be a target.
		GameObject target = GameObject.Find (words [1]);
		if (target == null)
			throw new ArgumentException ("no active object " + words [1]);
		if (words [0] == "click") {
			// The words after the method name go as string arguments. Engine.Call picks the method
			// by argument count and converts each one, as in "click GamePlay ReduceObjects"
			// followed by eleven numbers.
			target.SendMessage (words [2], words.Skip (3).ToArray<object> ());
		} else if (words [0] == "enter") {
			GameObject other = new GameObject ("Entering");
			other.tag = words.Length > 2 ? words [2] : "Player";
			Collider collider = other.AddComponent<Collider> ();
			// The entering object is destroyed before the message, so it is no longer active in
			// later frames or finds. Its collider still carries the tag.
			Object.Destroy (other);
			target.SendMessage ("OnTriggerEnter", collider);
		} else {
			// The value goes to the first component with a public field of that name.
			// Convert.ChangeType turns "1.5" into a float and "true" into a bool.
			Component component = target.GetComponents<Component> ().FirstOrDefault (c => c.GetType ().GetField (words [2]) != null);
			if (component == null)
				throw new ArgumentException ("no field " + words [2] + " on " + words [1]);
			FieldInfo field = component.GetType ().GetField (words [2]);
			field.SetValue (component, Convert.ChangeType (words [3], field.FieldType));
		}
	}

	static void Print () {
		Transform canvas = GameObject.Find ("Canvas").transform;
		// Screens are the active direct children of Canvas, in creation order. A pref that was
		// never set reads as 0.
		Console.WriteLine ("screens: " + string.Join (", ", Object.FindObjectsOfType<Transform> ().Where (t => t.parent == canvas).Select (t => t.gameObject.name)));
		Console.WriteLine ("texts: " + string.Join (" | ", Object.FindObjectsOfType<Text> ().Select (t => t.gameObject.name + " " + t.text)));
		Console.WriteLine ("prefs: " + string.Join (" ", new[] { "LevelNo", "CurrentLevel", "Coins" }.Select (k => k + "=" + PlayerPrefs.GetInt (k))));
	}
}

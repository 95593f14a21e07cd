// The editor's and the player's part: builds each scene in code, wiring the scripts' fields as the
// inspector would, then plays it one frame after each command read from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Maps each scene name that Application.LoadLevel may be given to its builder. All ten level
	/// names share one builder, and MainMenu gets only a bare root object. A name missing here
	/// leaves the current scene in place.
	/// </summary>
	static Program ()
	{
		Player.scenes ["MainMenu"] = () => make ("MM");
		Player.scenes ["LevelSelection"] = level_selection;
		for (int i = 1; i <= 10; i++)
		{
			Player.scenes ["Level" + i] = level;
		}
	}

	static void Main ()
	{
		// LoadLevel only records the name, and this Step builds the scene and runs Awake and
		// Start. The Step's Update pass still sees an empty scene, so the first Update comes with
		// the first command.
		Application.LoadLevel ("LevelSelection");
		Player.Step (0.1f);
		for (string line; (line = Console.ReadLine ()) != null;)
		{
			Command (line);
		}
	}

	public static void Command (string line)
	{
		// Splits once, so the name keeps any spaces after the first word; a one-word line gives an
		// empty name.
		string[] words = line.Trim ().Split (' ', 2);
		string name = words.Length > 1 ? words [1] : "";
		switch (words [0])
		{
		case "click":
			// Find sees only objects active in their hierarchy, so a button in a hidden dialog is
			// reported as not shown. An open button's handler runs at once, before this command's
			// frame.
			Button button = GameObject.Find (name)?.GetComponent<Button> ();
			if (button == null || !button.interactable)
			{
				Console.WriteLine (name + (button == null ? ": no such button is shown" : " is locked"));
			}
			else
			{
				button.onClick ();
			}
			break;
		case "key":
			if (Enum.TryParse (name, out KeyCode key))
			{
				Player.Press (key);
			}
			else
			{
				Console.WriteLine ("unknown key " + name);
			}
			break;
		case "enter":
			// Unlike Find, this passes over named objects that are hidden or lack a Collider. It
			// hands the first Collider found to the ambulance's scripts as if the ambulance had
			// driven into it.
			Collider target = Player.objects.Where (o => o.name == name && o.activeInHierarchy).Select (o => o.GetComponent<Collider> ()).FirstOrDefault (c => c != null);
			if (target == null)
			{
				Console.WriteLine (name + ": nothing to drive into");
			}
			else
			{
				GameObject.Find ("Ambulance").SendMessage ("OnTriggerEnter", target);
			}
			break;
		case "set":
			// Sets the first active script's public bool field of that name to true. Nothing here
			// sets one back to false, and the script sees the new value in the closing frame's
			// Update.
			MonoBehaviour script = Player.Scripts ().FirstOrDefault (s => s.GetType ().GetField (name)?.FieldType == typeof (bool));
			if (script == null)
			{
				Console.WriteLine ("no script here has " + name);
			}
			else
			{
				script.GetType ().GetField (name).SetValue (script, true);
			}
			break;
		case "wait":
			// Runs one frame fewer than seconds times ten, rounded, because the Step after the
			// switch makes the last one: "wait 2.5" gives 24 frames here and 1 after. Under 0.15
			// seconds, only that last frame runs.
			for (int frame = 1; frame < Math.Round (float.Parse (name, CultureInfo.InvariantCulture) * 10); frame++)
			{
				Player.Step (0.1f);
			}
			break;
		case "load":
			Application.LoadLevel (name);
			break;
		case "show":
			Console.WriteLine (Application.loadedLevelName);
			foreach (GameObject root in Player.objects.Where (o => o.transform.parent == null))
			{
				show (root.transform, "  ");
			}
			break;
		default:
			Console.WriteLine ("unknown command " + line);
			break;
		}
		// Every command, even an unknown one, ends with one 0.1-second frame. That frame is also
		// when a scene queued by a click or a load command is built.
		Player.Step (0.1f);
	}

	/// <summary>
	/// An inactive object returns before printing, which hides its whole subtree even where the
	/// children are themselves active.
	/// </summary>
	static void show (Transform shown, string indent)
	{
		GameObject shown_object = shown.gameObject;
		if (!shown_object.activeSelf)
		{
			return;
		}
		Text text = shown_object.GetComponent<Text> ();
		Button button = shown_object.GetComponent<Button> ();
		Console.WriteLine (indent + shown_object.name + (text != null ? ": \"" + text.text + "\"" : "") + (button != null && !button.interactable ? " (locked)" : ""));
		for (int i = 0; i < shown.childCount; i++)
		{
			show (shown.GetChild (i), indent + "  ");
		}
	}

	static GameObject make (string name, GameObject parent = null, bool active = true)
	{
		GameObject made = new GameObject (name);
		made.transform.SetParent (parent?.transform);
		made.SetActive (active);
		return made;
	}

	static GameObject button (string name, GameObject parent, GameObject target, string method)
	{
		GameObject made = make (name, parent);
		made.AddComponent<Image> ();
		// The click sends method to target's scripts, not to the button's, and the name is looked
		// up only when clicked. A name that no script has just logs that there is no receiver.
		made.AddComponent<Button> ().onClick = () => target.SendMessage (method);
		return made;
	}

	/// <summary>
	/// Takes button and method names in pairs. The dialog starts hidden, so its buttons can't be
	/// clicked until a script shows it.
	/// </summary>
	static GameObject dialog (string name, GameObject target, params string[] buttons_and_methods)
	{
		GameObject made = make (name, null, false);
		for (int i = 0; i < buttons_and_methods.Length; i += 2)
		{
			button (buttons_and_methods [i], made, target, buttons_and_methods [i + 1]);
		}
		return made;
	}

	static GameObject trigger (string name, bool active)
	{
		GameObject made = make (name, null, active);
		made.AddComponent<Collider> ();
		return made;
	}

	static GameObject loading_screen ()
	{
		GameObject screen = make ("Loading", null, false);
		make ("Loading1", screen, false);
		make ("Loading2", screen, false);
		return screen;
	}

	/// <summary>
	/// All ten level buttons start locked and half transparent. Which ones open is left to
	/// LevelSelectionScript, whose Awake and Start run after this builder returns.
	/// </summary>
	static void level_selection ()
	{
		GameObject selection = make ("LevelSelection");
		LevelSelectionScript script = selection.AddComponent<LevelSelectionScript> ();
		script.level = new GameObject[10];
		script.level_info = new Sprite[10];
		for (int i = 0; i < 10; i++)
		{
			script.level [i] = button ("Level" + (i + 1), selection, selection, "level" + (i + 1) + "Button");
			script.level [i].GetComponent<Image> ().color = new Color (1, 1, 1, 0.5f);
			script.level [i].GetComponent<Button> ().interactable = false;
			script.level_info [i] = new Sprite ();
		}
		script.level_info_game_object = button ("LevelInfo", selection, selection, "level_info_button_clicked");
		script.level_info_game_object.GetComponent<Image> ().sprite = script.level_info [0];
		button ("Back", selection, selection, "backButton");
		script.unlockAllButton = button ("UnlockAll", selection, selection, "unlockAllButtonPressed");
		script.loadingScreenObject = loading_screen ();
		make ("MM");
		script.max_levels = 10;
	}

	/// <summary>
	/// Builds one scene for every level, as no level number is passed in; anything that differs
	/// between levels comes from the scripts.
	/// </summary>
	static void level ()
	{
		GameObject game = make ("GamePlay");
		GamePlay_Script script = game.AddComponent<GamePlay_Script> ();
		script.objective_dailoug = make ("ObjectiveDialog", null, false);
		GameObject panel = make ("Panel", script.objective_dailoug);
		make ("ObjectiveText", panel).AddComponent<Text> ();
		button ("Ok", panel, game, "Ok_dailoug_pressed");
		script.gp_1 = button ("Camera", null, game, "change_camera_prespective");
		script.gp_2 = button ("Pause", null, game, "pause_game_play");
		script.gp_3 = make ("Controls");
		script.main_camera = make ("Camera1");
		script.main_camera.tag = "MainCamera";
		script.second_camera = make ("Camera2", null, false);
		script.third_camera = make ("Camera3", null, false);
		script.loading_screen = loading_screen ();
		script.pause_dailoug = dialog ("PauseDialog", game, "Resume", "resume_game_play", "Restart", "restart_game_play", "Home", "home");
		script.level_fail = dialog ("FailDialog", game, "Restart", "restart_game_play", "Home", "home");
		script.level_complete = dialog ("CompleteDialog", game, "Next", "next_button_pressed", "Restart", "restart_game_play", "Home", "home");
		foreach (string sound in new[] { "GP", "Button", "Level_fail", "Level_complete", "Stretcher" })
		{
			make (sound).AddComponent<AudioSource> ();
		}

		GameObject ambulance = make ("Ambulance");
		ambulance.AddComponent<Rigidbody> ();
		ambulance.AddComponent<Animator> ();
		Levels levels = ambulance.AddComponent<Levels> ();
		levels.levelcomplete = script.level_complete;
		levels.ambulance = ambulance;
		levels.gameplay = game;
		levels.Main = make ("Car");
		levels.Main.AddComponent<CarControl> ();
		// Only the first two places start active. The later places and arrows start hidden, so
		// enter finds them only once a script shows them. The first ZaltanixItems is kept in no
		// field and is reached by name alone.
		levels.stretcher = trigger ("Stretcher", true);
		trigger ("ZaltanixItems", true);
		levels.arrow = make ("Arrow");
		levels.zaltanix2 = trigger ("ZaltanixItems2", false);
		levels.arrow2 = make ("Arrow2", null, false);
		levels.zaltanix3 = trigger ("ZaltanixItems3", false);
		levels.arrow3 = make ("Arrow3", null, false);
		levels.zaltanix4 = trigger ("ZaltanixItems4", false);
		levels.arrow4 = make ("Arrow4", null, false);
		levels.hospital = trigger ("Hospitalitems", false);
		levels.hospital_arrow = make ("HospitalArrow", null, false);
	}
}

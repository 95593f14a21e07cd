// Plays the scenes that the example builds, command by command, as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Every test shares the static Player scene, PlayerPrefs, Time.timeScale and Console output, which
/// is why the assembly turns off parallel test runs.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Lists the places each level's route enters, in order, indexed by level minus one. Each place
	/// must be an active trigger by the time it is entered, or drive fails.
	/// </summary>
	static readonly string[] routes = {
		"ZaltanixItems Stretcher",
		"ZaltanixItems Stretcher",
		"ZaltanixItems Stretcher Hospitalitems",
		"ZaltanixItems Stretcher ZaltanixItems2",
		"ZaltanixItems Stretcher ZaltanixItems2",
		"ZaltanixItems Stretcher ZaltanixItems2 Hospitalitems",
		"ZaltanixItems Stretcher ZaltanixItems2 ZaltanixItems3",
		"ZaltanixItems Stretcher ZaltanixItems2 ZaltanixItems3 Hospitalitems",
		"ZaltanixItems Stretcher ZaltanixItems2 ZaltanixItems3 ZaltanixItems4 Hospitalitems",
		"ZaltanixItems Stretcher ZaltanixItems2 ZaltanixItems3 ZaltanixItems4 Hospitalitems"
	};

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from empty preferences with
	/// LevelSelection loaded.
	/// </summary>
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		play ("load LevelSelection");
	}

	/// <summary>
	/// Gives each call a fresh writer, so the returned text holds only these commands' output.
	/// Console stays redirected afterwards.
	/// </summary>
	static string play (params string[] commands)
	{
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		foreach (string command in commands)
		{
			Program.Command (command);
		}
		return output.ToString ();
	}

	static bool shown (string name)
	{
		return GameObject.Find (name) != null;
	}

	/// <summary>
	/// Find gives null for a hidden or missing button, and then this throws instead of returning
	/// false.
	/// </summary>
	static bool open (string level)
	{
		return GameObject.Find (level).GetComponent<Button> ().interactable;
	}

	static void start_level (int level)
	{
		// The click's frame plus "wait 2.5" passes the loading screen. The 22 frames after Ok pass
		// the delay before the gameplay buttons, which the test below places between 1.6 and 2.6
		// seconds.
		play ("click Level" + level, "wait 2.5", "click Ok", "wait 2.1");
	}

	static void drive (int level)
	{
		foreach (string place in routes [level - 1].Split (' '))
		{
			Assert.DoesNotContain ("nothing to drive into", play ("enter " + place));
		}
		Assert.True (shown ("CompleteDialog"));
	}

	[Fact]
	public void LevelSelectionOpensLevelsUpToTheSavedProgress ()
	{
		// With three levels saved, Level3 is the last open level, and UnlockAll stays shown until
		// all ten are open.
		PlayerPrefs.SetInt ("unlockLevel", 3);
		play ("load LevelSelection");
		Assert.True (open ("Level3"));
		Assert.False (open ("Level4"));
		Assert.True (shown ("UnlockAll"));

		PlayerPrefs.SetInt ("unlockLevel", 10);
		play ("load LevelSelection");
		Assert.True (open ("Level10"));
		Assert.False (shown ("UnlockAll"));
	}

	[Fact]
	public void LevelButtonStoresTheMissionAndLoadsItsScene ()
	{
		PlayerPrefs.SetInt ("unlockLevel", 7);
		play ("load LevelSelection", "click Level7");
		Assert.Equal ("Level7", Application.loadedLevelName);
		Assert.Equal (7, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (500, PlayerPrefs.GetInt ("Time"));
		Assert.Equal ("Rescue three victims in the given time", PlayerPrefs.GetString ("Objective"));
	}

	[Fact]
	public void LevelInfoStartsTheLevelThatItShows ()
	{
		play ("click LevelInfo");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
	}

	[Theory]
	[InlineData ("click Back")]
	[InlineData ("key Escape")]
	public void BackGoesToTheMainMenu (string command)
	{
		play (command);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockAllOpensLevelsOnlyWhenPaid ()
	{
		// The store prints that the purchase was not completed and never calls back, so Level2
		// stays locked. The test then calls PurchaseSuccessful itself, as a finished purchase
		// would, which hides UnlockAll at once.
		Assert.Contains ("was not completed", play ("click UnlockAll", "load LevelSelection"));
		Assert.False (open ("Level2"));

		Player.Scripts ().OfType<LevelSelectionScript> ().Single ().PurchaseSuccessful ("unlock");
		Assert.False (shown ("UnlockAll"));
		play ("load LevelSelection");
		Assert.True (open ("Level10"));
	}

	[Fact]
	public void LevelShowsLoadingThenObjectiveThenTheButtons ()
	{
		play ("click Level1");
		Assert.True (shown ("Loading"));
		Assert.False (shown ("ObjectiveDialog"));

		play ("wait 2.5");
		Assert.False (shown ("Loading"));
		Assert.True (shown ("ObjectiveDialog"));

		play ("click Ok", "wait 1.5");
		Assert.False (shown ("ObjectiveDialog"));
		Assert.False (shown ("Camera"));
		play ("wait 1");
		Assert.True (shown ("Camera") && shown ("Pause") && shown ("Controls"));
	}

	[Fact]
	public void CameraButtonCyclesTheThreeCameras ()
	{
		start_level (1);
		foreach (string camera in new[] { "Camera2", "Camera3", "Camera1" })
		{
			play ("click Camera");
			// After each click exactly one camera is shown, moving from the first to the second,
			// the third and back.
			Assert.Equal (camera, string.Join (" ", new[] { "Camera1", "Camera2", "Camera3" }.Where (shown)));
		}
	}

	[Theory]
	[InlineData ("click Pause")]
	[InlineData ("key Escape")]
	public void PauseHoldsTheGameUntilResume (string command)
	{
		start_level (1);
		play (command);
		Assert.True (shown ("PauseDialog"));
		Assert.False (shown ("GP") || shown ("Camera"));
		// A near-zero timeScale also freezes coroutine waits, since Step lowers them by seconds
		// times timeScale. Restart and Home must put it back to 1.
		Assert.True (Time.timeScale < 0.001f);

		play ("click Resume");
		Assert.False (shown ("PauseDialog"));
		Assert.True (shown ("GP") && shown ("Camera"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RestartReloadsTheLevelAndHomeGoesToTheMainMenu ()
	{
		start_level (1);
		play ("click Pause", "click Restart");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.True (shown ("Loading"));
		Assert.Equal (1, Time.timeScale);

		play ("key Escape", "click Home");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Theory]
	[InlineData ("test_complete", "CompleteDialog", "test_fail", "FailDialog", 2)]
	[InlineData ("test_fail", "FailDialog", "test_complete", "CompleteDialog", 1)]
	public void LevelEndsOnceWithOneAd (string end, string dialog, string other_end, string other_dialog, int unlocked)
	{
		// The set command ends the level through the script's public bool field. Completing Level1
		// raises unlockLevel to 2, while failing leaves the default of 1, and either way Ads
		// counts one. Setting the other end and then the same end again shows no second dialog and
		// asks for no more ads.
		play ("click Level1", "set " + end);
		Assert.True (shown (dialog));
		Assert.True (Time.timeScale < 0.001f);
		Assert.Equal (unlocked, PlayerPrefs.GetInt ("unlockLevel", 1));
		Assert.Equal (1, PlayerPrefs.GetInt ("Ads"));

		play ("set " + other_end, "set " + end);
		Assert.False (shown (other_dialog));
		Assert.Equal (1, PlayerPrefs.GetInt ("Ads"));
	}

	[Fact]
	public void InterstitialsRotateOverFive ()
	{
		string asked = "";
		for (int i = 0; i < 6; i++)
		{
			asked += play ("load LevelSelection", "click Level1", "set test_complete");
		}
		// 20 is the length of "interstitial asked: ", and Trim drops a carriage return left by a
		// Windows line end. Six completions walk through five placements and then start over.
		string[] placements = asked.Split ('\n').Where (line => line.StartsWith ("interstitial asked: ")).Select (line => line.Substring (20).Trim ()).ToArray ();
		Assert.Equal (new[] { "AppLovinTag", "GamePlay", "GamePlay1", "GamePlay2", "GamePlay3", "AppLovinTag" }, placements);
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	[InlineData (5)]
	[InlineData (6)]
	[InlineData (7)]
	[InlineData (8)]
	[InlineData (9)]
	[InlineData (10)]
	public void EachLevelIsCompletedThroughItsRouteAndOpensTheNext (int level)
	{
		// Both keys are set to level so its button is open. Math.Min keeps the last check on
		// Level10, as there is no Level11.
		PlayerPrefs.SetInt ("unlockLevel", level);
		PlayerPrefs.SetInt ("already_level_unlocked", level);
		play ("load LevelSelection");
		start_level (level);
		drive (level);
		Assert.False (shown ("Arrow") || shown ("Arrow2") || shown ("Arrow3") || shown ("Arrow4"));

		play ("load LevelSelection");
		Assert.True (open ("Level" + Math.Min (level + 1, 10)));
	}

	[Fact]
	public void NextLoadsTheNextLevelWithItsMission ()
	{
		PlayerPrefs.SetInt ("unlockLevel", 3);
		play ("load LevelSelection");
		start_level (3);
		drive (3);

		// Next loads the following level, whose objective dialog needs the same wait and Ok before
		// its route can be driven.
		play ("click Next", "wait 2.5", "click Ok");
		Assert.Equal ("Level4", Application.loadedLevelName);
		drive (4);
	}
}

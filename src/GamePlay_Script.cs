/*
 * Runs the in-level UI. On Awake it clears ad banners, picks 1 or 2 passes of a stepped loading
 * animation and starts it. When the animation ends the objective dialog opens, and its OK button
 * brings back the play controls 2 s later. Pause, resume, restart, home and camera cycling are
 * button handlers. Fail and complete share one guard flag, so only the first of them to be called
 * runs. Each freezes time, shows its panel and requests at most one interstitial, and completion
 * also advances the stored unlock progress.
 */
using UnityEngine;
using System.Collections;
using GssAdSdk;

public class GamePlay_Script : MonoBehaviour
{
	/// <summary>
	/// Scene references set in the Inspector; gp_1 to gp_3 are the play controls that are always
	/// shown or hidden together, and the three cameras are cycled in order by
	/// change_camera_prespective.
	/// </summary>
	public GameObject objective_dailoug, gp_1, gp_2, gp_3, main_camera, second_camera, third_camera, loading_screen,pause_dailoug,level_fail,level_complete;

	/// <summary>
	/// Cached in Awake from the scene object named GP; it is deactivated on pause, fail and
	/// complete, and reactivated on resume.
	/// </summary>
	GameObject GP_sound;

	/// <summary>
	/// level_complete_or_fail_event blocks Escape-pause and any second fail or complete once either
	/// has fired; displayAdsOnce limits showAds to one request per loaded scene.
	/// </summary>
	public bool level_complete_or_fail_event, displayAdsOnce;

	public int random_loading_number, length_loading_game_object;

	/// <summary>
	/// Inspector toggles: setting one true opens the matching end dialog on the next Update, which
	/// clears the toggle first so the dialog fires once.
	/// </summary>
	public bool test_fail, test_complete;
	
	void Awake()
	{
		PlayerPrefs.SetInt("ChartBoastPart",1);

		MelrovikAds.logScreen("User started playing : "+Application.loadedLevelName);

		MelrovikAds.destroyBanners ();



		// Random.Range with int arguments excludes the maximum, so this gives 1 or 2 loading
		// passes.
		random_loading_number = Random.Range (1, 3);
		length_loading_game_object = loading_screen.transform.childCount;

		// timeScale is global and survives scene loads, so it is reset here in case the previous
		// scene left it near zero.
		Time.timeScale = 1;

        // GameObject.Find only returns active objects, so GP must exist and be active at this
        // point, or the later SetActive calls on GP_sound throw.
        GP_sound = GameObject.Find("GP").gameObject;

        StartCoroutine(loadingScreen());
	}

	void Start()
	{
		MelrovikAds.destroyBanners();
		StartCoroutine(destory_all_type_of_banners());	
	}

	/// <summary>
	/// Calls destroyBanners six times, 0.5 s apart, covering about 2.5 s of scaled time after
	/// Start.
	/// </summary>
	IEnumerator destory_all_type_of_banners()
	{
		MelrovikAds.destroyBanners ();
		yield return new WaitForSeconds(0.5f);
		MelrovikAds.destroyBanners ();
		yield return new WaitForSeconds(0.5f);
		MelrovikAds.destroyBanners ();
		yield return new WaitForSeconds(0.5f);
		MelrovikAds.destroyBanners ();
		yield return new WaitForSeconds(0.5f);
		MelrovikAds.destroyBanners ();
		yield return new WaitForSeconds(0.5f);
		MelrovikAds.destroyBanners ();
	}
	
	void Update()
	{
		// Escape opens the pause menu only while neither end dialog has been triggered.
		if (Input.GetKeyDown (KeyCode.Escape) && !level_complete_or_fail_event) 
		{
			pause_game_play ();
		}
		
		if (test_fail) 
		{
			test_fail = false;
			level_fail_dailoug ();
		}

		if (test_complete) 
		{
			test_complete = false;
			level_complete_dailoug ();
		}
	}

	public void hide_all_game_play_buttons()
	{
		gp_1.SetActive (false);

		gp_2.SetActive (false);

		gp_3.SetActive (false);
	}

	public void show_all_game_play_buttons()
	{
		gp_1.SetActive (true);
		
		gp_2.SetActive (true);
		
		gp_3.SetActive (true);
	}

	/// <summary>
	/// Each pass turns the loading screen's children on one by one, 0.5 s apart, then turns them
	/// all off. For example, 4 children and 2 passes take 4 s before the objective dialog opens.
	/// The play controls stay hidden until Ok_dailoug_pressed.
	/// </summary>
	IEnumerator loadingScreen()
	{
		hide_all_game_play_buttons();

		loading_screen.SetActive (true);

		for(int i=0;i<random_loading_number;i++)
		{
			for (int j = 0; j < length_loading_game_object; j++) 
			{
				loading_screen.transform.GetChild (j).gameObject.SetActive (true);
				yield return new WaitForSeconds (0.5f);
			}
			
			for (int j = 0; j < length_loading_game_object; j++) 
			{
				loading_screen.transform.GetChild (j).gameObject.SetActive (false);
			}
		}

		loading_screen.SetActive (false);

		display_objective_dailoug ();

	}

	void display_objective_dailoug()
	{
		objective_dailoug.SetActive(true);

		objective_text ();
	}

	/// <summary>
	/// Only Level1 gets text here; other scenes keep whatever text the dialog's first grandchild
	/// already holds.
	/// </summary>
	void objective_text()
	{
		if (Application.loadedLevelName == "Level1") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent <UnityEngine.UI.Text>().text = "Sample Objective Test Text you can copy and paste the if condition dont forget to change to change level name";
		}
	}

	/// <summary>
	/// Closing the objective dialog brings the controls back after a 2 s delay, measured in scaled
	/// time.
	/// </summary>
	public void Ok_dailoug_pressed()
	{
		objective_dailoug.SetActive(false);

		StartCoroutine (disable_game_play_buttons_on_start (2f));
	}

	IEnumerator disable_game_play_buttons_on_start(float disable_time)
	{
		yield return new WaitForSeconds (disable_time);

		show_all_game_play_buttons();
	}

	/// <summary>
	/// Cycles main, then second, then third, then main again by checking which camera is currently
	/// active; if none of the three is active, nothing changes.
	/// </summary>
	public void change_camera_prespective()
	{
		// Needs an active scene object named Button with an AudioSource; the other button handlers
		// play the same click sound.
		GameObject.Find("Button").GetComponent<AudioSource>().Play();

		if (main_camera.activeSelf) 
		{
			main_camera.SetActive(false);
			second_camera.SetActive(true);
			third_camera.SetActive(false);
		}

		else if (second_camera.activeSelf) 
		{
			main_camera.SetActive(false);
			second_camera.SetActive(false);
			third_camera.SetActive(true);
		}

		else if (third_camera.activeSelf) 
		{
			main_camera.SetActive(true);
			second_camera.SetActive(false);
			third_camera.SetActive(false);
		}
	}

	public void pause_game_play()
	{
		GameObject.Find("Button").GetComponent<AudioSource>().Play();

        GP_sound.SetActive(false);

		hide_all_game_play_buttons ();

		// A tiny positive timeScale instead of 0 effectively freezes physics and WaitForSeconds
		// coroutines; resume_game_play restores it to 1.
		Time.timeScale = 0.0000001f;

		pause_dailoug.SetActive (true);
	}
	
	public void resume_game_play()
	{
		GameObject.Find("Button").GetComponent<AudioSource>().Play();

        GP_sound.SetActive(true);

		show_all_game_play_buttons ();

		Time.timeScale = 1;

		pause_dailoug.SetActive (false);
	}

	public void restart_game_play()
	{
		MelrovikAds.logScreen ("User restarted : " + Application.loadedLevelName);

		GameObject.Find("Button").GetComponent<AudioSource>().Play();

		// Reset before loading because timeScale carries over into the next scene.
		Time.timeScale = 1;

		Application.LoadLevel (Application.loadedLevelName);
	}

	public void home()
	{
		MelrovikAds.logScreen ("User went on home screen");

		GameObject.Find("Button").GetComponent<AudioSource>().Play();

		Time.timeScale = 1;

		Application.LoadLevel ("MainMenu");
	}

	public void level_fail_dailoug()
	{
		// The shared flag makes fail and complete mutually exclusive: whichever runs first wins
		// and later calls do nothing.
		if (!level_complete_or_fail_event) 
		{
			level_complete_or_fail_event = true;

			MelrovikAds.logScreen ("User Failed : " + Application.loadedLevelName);

            GP_sound.SetActive(false);

			GameObject.Find("Level_fail").GetComponent<AudioSource>().Play();

			hide_all_game_play_buttons ();

			Handheld.Vibrate ();

			Time.timeScale = 0.0000001f;

			level_fail.SetActive (true);

			showAds ();
		}
	}
	
	public void level_complete_dailoug()
	{
		if (!level_complete_or_fail_event) 
		{
			level_complete_or_fail_event = true;

			MelrovikAds.logScreen ("User Completed : " + Application.loadedLevelName);

            // Progress advances only when the finished level is the newest unlocked one, so
            // replaying an older level never lowers unlockLevel. For example, with
            // already_level_unlocked at 4, finishing Level3 changes nothing, while finishing
            // Level4 sets both keys to 5. Only the Level1 check defaults the key to 1.
            if (Application.loadedLevelName == "Level1" && PlayerPrefs.GetInt("already_level_unlocked", 1) == 1)
            {
                PlayerPrefs.SetInt("unlockLevel", 2);

                PlayerPrefs.SetInt("already_level_unlocked", 2);
            }
            else if (Application.loadedLevelName == "Level2" && PlayerPrefs.GetInt("already_level_unlocked") == 2)
            {
                PlayerPrefs.SetInt("unlockLevel", 3);

                PlayerPrefs.SetInt("already_level_unlocked", 3);
            }
            else if (Application.loadedLevelName == "Level3" && PlayerPrefs.GetInt("already_level_unlocked") == 3)
            {
                PlayerPrefs.SetInt("unlockLevel", 4);
                PlayerPrefs.SetInt("already_level_unlocked", 4);
            }
            else if (Application.loadedLevelName == "Level4" && PlayerPrefs.GetInt("already_level_unlocked") == 4)
            {
                PlayerPrefs.SetInt("unlockLevel", 5);

                PlayerPrefs.SetInt("already_level_unlocked", 5);
            }
            else if (Application.loadedLevelName == "Level5" && PlayerPrefs.GetInt("already_level_unlocked") == 5)
            {
                PlayerPrefs.SetInt("unlockLevel", 6);

                PlayerPrefs.SetInt("already_level_unlocked", 6);
            }
            else if (Application.loadedLevelName == "Level6" && PlayerPrefs.GetInt("already_level_unlocked") == 6)
            {
                PlayerPrefs.SetInt("unlockLevel", 7);

                PlayerPrefs.SetInt("already_level_unlocked", 7);
            }
            else if (Application.loadedLevelName == "Level7" && PlayerPrefs.GetInt("already_level_unlocked") == 7)
            {
                PlayerPrefs.SetInt("unlockLevel", 8);

                PlayerPrefs.SetInt("already_level_unlocked", 8);
            }
            else if (Application.loadedLevelName == "Level8" && PlayerPrefs.GetInt("already_level_unlocked") == 8)
            {
                PlayerPrefs.SetInt("unlockLevel", 9);

                PlayerPrefs.SetInt("already_level_unlocked", 9);
            }
            else if (Application.loadedLevelName == "Level9" && PlayerPrefs.GetInt("already_level_unlocked") == 9)
            {
                PlayerPrefs.SetInt("unlockLevel", 10);

                PlayerPrefs.SetInt("already_level_unlocked", 10);
            }

            GP_sound.SetActive(false);
			
			Handheld.Vibrate ();

			GameObject.Find ("Level_complete").GetComponent<AudioSource> ().Play ();

			hide_all_game_play_buttons ();

			Time.timeScale = 0.0000001f;

			level_complete.SetActive (true);

			showAds ();
		}
	}

	public void next_button_pressed()
	{
		GameObject.Find("Button").GetComponent<AudioSource>().Play();

		// Level is not incremented when leaving Level10; the chain of checks below then loads the
		// scene that follows the current one by name.
		if (Application.loadedLevelName != "Level10") PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);

		if (Application.loadedLevelName == "Level1") 
		{
			Application.LoadLevel ("Level2");
		}

		if (Application.loadedLevelName == "Level2") 
		{
			Application.LoadLevel ("Level3");
		}

		if (Application.loadedLevelName == "Level3") 
		{
			Application.LoadLevel ("Level4");
		}

		if (Application.loadedLevelName == "Level4") 
		{
			Application.LoadLevel ("Level5");
		}

		if (Application.loadedLevelName == "Level5") 
		{
			Application.LoadLevel ("Level6");
		}

		if (Application.loadedLevelName == "Level6") 
		{
			Application.LoadLevel ("Level7");
		}

		if (Application.loadedLevelName == "Level7") 
		{
			Application.LoadLevel ("Level8");
		}

		if (Application.loadedLevelName == "Level8") 
		{
			Application.LoadLevel ("Level9");
		}

		if (Application.loadedLevelName == "Level9") 
		{
			Application.LoadLevel ("Level10");
		}

		if (Application.loadedLevelName == "Level0") 
		{
			Application.LoadLevel ("MainMenu");
		}
	}

	/// <summary>
	/// Rotates through five ad placements using the persistent counter Ads modulo 5. The counter
	/// defaults to 0, so the first call takes the first branch. For example, Ads = 7 gives 7 % 5 =
	/// 2, which requests GamePlay1 and stores 8.
	/// </summary>
	void showAds()
	{
		if (!displayAdsOnce) 
		{
			displayAdsOnce = true;
			int ad_number = PlayerPrefs.GetInt("Ads");
			
			if(ad_number %5 == 0)
			{
				MelrovikAds.getInterestitial("AppLovinTag");
				
				MelrovikAds.logScreen("Applovin Interstitial");
				
				Debug.Log ("Applovin Interstitial");
				
				ad_number = ad_number+1;
				
				PlayerPrefs.SetInt("Ads", ad_number);
			}
			
			else if(ad_number %5 == 1)
			{
				MelrovikAds.getInterestitial("GamePlay");
				
				Debug.Log ("Admob Interstitial");
				
				MelrovikAds.logScreen("Admob Interstitial");
				
				ad_number = ad_number+1;
				
				PlayerPrefs.SetInt("Ads", ad_number);
			}
			
			else if(ad_number %5 ==2)
			{
				MelrovikAds.getInterestitial("GamePlay1");
				
				MelrovikAds.logScreen("chartboost Interstitial");
				
				Debug.Log ("chartboost Interstitial");
				
				ad_number = ad_number+1;
				
				PlayerPrefs.SetInt("Ads", ad_number);
			}
			
			else if(ad_number %5 == 3)
			{
				MelrovikAds.getInterestitial("GamePlay2");
				
				MelrovikAds.logScreen("Admob Interstitial");
				
				Debug.Log ("Admob Interstitial");
				
				ad_number = ad_number+1;
				
				PlayerPrefs.SetInt("Ads", ad_number);
			}
			
			else if(ad_number %5 == 4)
			{
				MelrovikAds.getInterestitial("GamePlay3");
				
				MelrovikAds.logScreen("Heyzap Interstitial");
				
				Debug.Log ("Heyzap Interstitial");
				
				ad_number = ad_number+1;
				
				PlayerPrefs.SetInt("Ads", ad_number);
			}
		}
	}
}

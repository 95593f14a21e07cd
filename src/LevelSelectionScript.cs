/*
 * Drives the level selection scene. Awake runs 0 or 1 pass of a stepped loading animation and
 * hides the unlock-all button once more than nine levels are unlocked, and Start enables the first
 * unlockLevel buttons. Each levelNButton stores the level number, time value and objective text in
 * PlayerPrefs, then loads that level's scene; Levels reads Level back to choose its branch. A
 * purchase started through AndroidInAppPurchases reports back through PurchaseSuccessful, which
 * raises unlockLevel to max_levels.
 */
using UnityEngine;
using System.Collections;
using GssAdSdk;

using GSSAndroidInApp;

using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour , IinAppPurchaseEvents   
{	
	/// <summary>
	/// Level buttons in order, where index i is level i+1. The array needs at least unlockLevel
	/// entries, because Start indexes it up to that value.
	/// </summary>
	public GameObject[] level;

	public GameObject loadingScreenObject;

	public GameObject unlockAllButton;

	public GameObject level_info_game_object;

	int playerPrefUnlockValue;
	
	Color aplhaValue;
	
	Image img;

	/// <summary>
	/// max_levels is the unlockLevel value written after a successful purchase.
	/// </summary>
	public int random_loading_number, length_loading_game_object,max_levels;

	/// <summary>
	/// Sprites in level order; the sprite currently on level_info_game_object identifies which
	/// level level_info_button_clicked starts.
	/// </summary>
	public Sprite[] level_info;

	/// <summary>
	/// Objective texts indexed by level number minus one; the chosen one is stored under the
	/// Objective key when a level is picked.
	/// </summary>
	string[] missionObjectives = new string[]{ 
		"Rescue the person he doesnot have enough time",
		"Rescue the person in the snowy area as he doesnot have enough time",
		"Rescue the person and drop him to hospital",
		"Rescue two victims in the given time",
		"Rescue two victims in the given time",
		"Rescue two victims in the given time and drop them to hospital",
		"Rescue three victims in the given time",
		"Rescue three victims in the given time and also drop them to hospital",
		"There are four victims rescue them you don't have enough time",
		"There are many victims go rescue them and then take them to hospital too"
	};
	
	void Awake()
	{
        // The int Range excludes the maximum, so there is 0 or 1 pass; with 0, the loading screen
        // is shown and hidden at once.
        random_loading_number = UnityEngine.Random.Range (0, 2);
		length_loading_game_object = loadingScreenObject.transform.childCount;

		// unlockLevel defaults to 0 in this read, so only a stored value of 10 or more hides the
		// purchase button.
		if (PlayerPrefs.GetInt ("unlockLevel") > 9) {
			unlockAllButton.SetActive (false);
		} 

		StartCoroutine (loadScreenDisplay ());
	}
	
	IEnumerator loadScreenDisplay()
	{
		loadingScreenObject.SetActive (true);
		
		for(int i=0;i<random_loading_number;i++)
		{
			for (int j = 0; j < length_loading_game_object; j++) 
			{
				loadingScreenObject.transform.GetChild (j).gameObject.SetActive (true);
				yield return new WaitForSeconds (0.5f);
			}
			
			for (int j = 0; j < length_loading_game_object; j++) 
			{
				loadingScreenObject.transform.GetChild (j).gameObject.SetActive (false);
			}
		}
		
		loadingScreenObject.SetActive (false);
	}

	void Start () 
	{
        PlayerPrefs.SetInt("ChartBoastPart", 1);

		playerPrefUnlockValue = PlayerPrefs.GetInt ("unlockLevel",1);
		
		// With no stored value the default of 1 unlocks only level[0]. Each unlocked button keeps
		// its RGB, has its alpha set to 1 and becomes clickable.
		for (int i=0; i<playerPrefUnlockValue; i++) 
		{
            level [i].GetComponent <Image> ().color = new Color (level [i].GetComponent <Image> ().color.r, level [i].GetComponent <Image> ().color.g, level [i].GetComponent <Image> ().color.b, 1);
			
			level [i].GetComponent <Button>().interactable = true;
		}
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			backButton ();		
		}
	}

	/// <summary>
	/// Destroys the object named MM, then compares the displayed sprite with each level_info entry;
	/// the handler for the matching entry loads that level.
	/// </summary>
	public void level_info_button_clicked()
	{
        GameObject.Destroy (GameObject.Find ("MM"));

        if (level_info_game_object.GetComponent<Image> ().sprite == level_info [0]) 
		{
			level1Button ();
		}

		if (level_info_game_object.GetComponent<Image> ().sprite == level_info [1]) 
		{
			level2Button ();
		}

		if (level_info_game_object.GetComponent<Image> ().sprite == level_info [2]) 
		{
			level3Button ();
		}

		if (level_info_game_object.GetComponent<Image> ().sprite == level_info [3]) 
		{
			level4Button ();
		}

		if (level_info_game_object.GetComponent<Image> ().sprite == level_info [4]) 
		{
			level5Button ();
		}

		if (level_info_game_object.GetComponent<Image> ().sprite == level_info [5]) 
		{
			level6Button ();
		}

		if (level_info_game_object.GetComponent<Image> ().sprite == level_info [6]) 
		{
			level7Button ();
		}

		if (level_info_game_object.GetComponent<Image> ().sprite == level_info [7]) 
		{
			level8Button ();
		}

		if (level_info_game_object.GetComponent<Image> ().sprite == level_info [8]) 
		{
			level9Button ();
		}

		if (level_info_game_object.GetComponent<Image> ().sprite == level_info [9]) 
		{
			level10Button ();
		}
	}

	/// <summary>
	/// Stores Level, Time and Objective for the gameplay scene, records the info sprite, then loads
	/// Level1. The handlers for levels 2 to 10 follow the same pattern with their own values.
	/// </summary>
	public void level1Button()
	{
		PlayerPrefs.SetInt ("Level", 1);

		PlayerPrefs.SetInt ("Time", 300);
        
        PlayerPrefs.SetString ("Objective", missionObjectives [0]);

		MelrovikAds.logScreen ("Level 1 clicked");

		level_info_game_object.GetComponent<Image> ().sprite = level_info [0];

        Application.LoadLevel("Level1");
    }

	public void level2Button()
	{
		PlayerPrefs.SetString ("Objective", missionObjectives [1]);
		
		MelrovikAds.logScreen ("Level 2 clicked");
		
		PlayerPrefs.SetInt ("Level", 2);
		
		PlayerPrefs.SetInt ("Time", 200);

		level_info_game_object.GetComponent<Image> ().sprite = level_info [1];

        Application.LoadLevel("Level2"); 
    }

	public void level3Button()
	{
		PlayerPrefs.SetString ("Objective", missionObjectives [2]);
		
		MelrovikAds.logScreen ("Level 3 clicked");
		
		PlayerPrefs.SetInt ("Level", 3);
		
		PlayerPrefs.SetInt ("Time", 300);

		level_info_game_object.GetComponent<Image> ().sprite = level_info [2];

        Application.LoadLevel("Level3"); 
    }

	public void level4Button()
	{
		PlayerPrefs.SetString ("Objective", missionObjectives [3]);
		
		MelrovikAds.logScreen ("Level 4 clicked");
		
		PlayerPrefs.SetInt ("Level", 4);
		
		PlayerPrefs.SetInt ("Time", 300);

		level_info_game_object.GetComponent<Image> ().sprite = level_info [3];

        Application.LoadLevel("Level4");
    }

	public void level5Button()
	{
		PlayerPrefs.SetString ("Objective", missionObjectives [3]);
		
		MelrovikAds.logScreen ("Level 5 clicked");
		
		PlayerPrefs.SetInt ("Level", 5);
		
		PlayerPrefs.SetInt ("Time", 400);

		level_info_game_object.GetComponent<Image> ().sprite = level_info [4];

        Application.LoadLevel("Level5");
    }

	public void level6Button()
	{
		PlayerPrefs.SetString ("Objective", missionObjectives [5]);
		
		MelrovikAds.logScreen ("Level 6 clicked");
		
		PlayerPrefs.SetInt ("Level", 6);
		
		PlayerPrefs.SetInt ("Time", 420);

		level_info_game_object.GetComponent<Image> ().sprite = level_info [5];

        Application.LoadLevel("Level6");
    }

	public void level7Button()
	{		
		PlayerPrefs.SetString ("Objective", missionObjectives [6]);
		
		MelrovikAds.logScreen ("Level 7 clicked");

		PlayerPrefs.SetInt ("Level", 7);
		
		PlayerPrefs.SetInt ("Time", 500);

		level_info_game_object.GetComponent<Image> ().sprite = level_info [6];

        Application.LoadLevel("Level7");
    }

	public void level8Button()
	{
		MelrovikAds.logScreen ("Level 8 clicked");
		
		PlayerPrefs.SetString ("Objective", missionObjectives [7]);
		
		PlayerPrefs.SetInt ("Level", 8);
		
		PlayerPrefs.SetInt ("Time", 550);

		level_info_game_object.GetComponent<Image> ().sprite = level_info [7];

        Application.LoadLevel("Level8");
    }

	public void level9Button()
	{
		MelrovikAds.logScreen ("Level 9 clicked");
		
		PlayerPrefs.SetString ("Objective", missionObjectives [8]);
		
		PlayerPrefs.SetInt ("Level", 9);
		
		PlayerPrefs.SetInt ("Time", 600);

		level_info_game_object.GetComponent<Image> ().sprite = level_info [8];

        Application.LoadLevel("Level9");
    }

	public void level10Button()
	{
		MelrovikAds.logScreen ("Level 10 clicked");
		
		PlayerPrefs.SetString ("Objective", missionObjectives [9]);
		
		PlayerPrefs.SetInt ("Level", 10);
		
		PlayerPrefs.SetInt ("Time", 650);

		level_info_game_object.GetComponent<Image> ().sprite = level_info [9];

        Application.LoadLevel("Level10");
    }

	/// <summary>
	/// MM is destroyed before leaving, as in level_info_button_clicked.
	/// </summary>
	public void backButton()
	{
		GameObject.Destroy (GameObject.Find ("MM"));

		Application.LoadLevel("MainMenu");
	}
	
	//Unlock all levels
	
	public void PurchaseSuccessful(string Id)
	{
		MelrovikAds.logScreen("In App For Unlock All Levels PurchaseSuccessful");
		
		PlayerPrefs.SetInt ("unlockLevel", max_levels);
		
		unlockAllButton.SetActive (false);
	}
	
	public void unlockAllButtonPressed()
	{
		MelrovikAds.logScreen("unlock all levels button pressed");
		
		handlerIAPItem("paraglider.stunts.remove.ads");
	}
	
	/// <summary>
	/// Passes this component as the listener, so the purchase result comes back to
	/// PurchaseSuccessful.
	/// </summary>
	public void  handlerIAPItem(  string id)
	{  
		AndroidInAppPurchases.PurchaseItem(id,this);  
	}
}

/*
 * Runs the main menu. It reads the saved level progress and unlocks level buttons up to one past
 * the last finished level. It starts campaign or survival play by writing LevelCurrent and
 * GAMEMODE to PlayerPrefs and then loading the game scene, where GameManager reads them. On Start
 * it shows either the mode screen or the level list, depending on the lvls flag that
 * GameManager.LoadMenu sets.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {
	[Serializable]
	public struct PlayerData{		
		public int LevelCurrent;
		public int LevelEnded;
		/// <summary>
		/// Not loaded from PlayerPrefs, so its value comes from the inspector; LoadLevel refuses
		/// ids above it unless openAllLevels is set.
		/// </summary>
		public int LevelMax;
		public int GAMEMODE;
	}
	public GameObject textLoading;
	public PlayerData playerInfo;
	public GameObject not;
	public GameObject modes;
	public GameObject lvls;
	public Sprite completed;
	public Sprite opened;

	public GameObject[] level_buttons;
	public Image[] levelLockImages;

	public bool openAllLevels = false;

	void SavePlayerData() {
		PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
		PlayerPrefs.SetInt("LevelEnded", playerInfo.LevelEnded);
		PlayerPrefs.SetInt("GAMEMODE", playerInfo.GAMEMODE);
	}

	public void LoadLevel(int levelID)
	{
        // Allows up to the next unfinished level; e.g. with LevelEnded 3 and LevelMax 15, ids up
        // to 4 load, while openAllLevels bypasses both limits.
        if(levelID<= playerInfo.LevelEnded + 1 && levelID <= playerInfo.LevelMax){
			PlayerPrefs.SetInt("lvls", 0);
			playerInfo.GAMEMODE = 0;
			playerInfo.LevelCurrent = levelID;
			SavePlayerData ();
			textLoading.SetActive (true);
			Debug.Log ("Level " + levelID + " loaded");
            SceneManager.LoadScene("CubeScene_1");
		}else if(openAllLevels){
			PlayerPrefs.SetInt("lvls", 0);
			playerInfo.GAMEMODE = 0;
			playerInfo.LevelCurrent = levelID;
			SavePlayerData ();
			textLoading.SetActive (true);
			Debug.Log ("Level " + levelID + " loaded");
            SceneManager.LoadScene("CubeScene_1");
        }
	}
	/// <summary>
	/// LevelCurrent 0 combined with GAMEMODE 1 selects survival; the scene is the same one campaign
	/// levels use.
	/// </summary>
	public void LoadSurvival()
	{
		playerInfo.LevelCurrent = 0;
		Debug.Log ("SURVIVAL MODE ACTIVATED");
		playerInfo.GAMEMODE = 1;
		SavePlayerData ();
		textLoading.SetActive (true);
        SceneManager.LoadScene("CubeScene_1");
	}
	// Use this for initialization

	void Start () {
		Instantiate (not);

		LoadPlayerData ();
		int openLevelList = PlayerPrefs.GetInt("lvls", 0);
		// Flag 0 opens the mode selection and any other value opens the level list; the flag is
		// then cleared, so later visits default to the mode screen.
		if(openLevelList == 0){modes.SetActive(true); lvls.SetActive(false);}
		else{modes.SetActive(false); lvls.SetActive(true);}		
		PlayerPrefs.SetInt("lvls", 0);
	}

	void LoadPlayerData() {
		// Defaults to level 1 when the key is absent.
		playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent", 1);
		if (PlayerPrefs.HasKey ("LevelEnded")) {
			playerInfo.LevelEnded = PlayerPrefs.GetInt ("LevelEnded");
		}
		if (PlayerPrefs.HasKey ("GAMEMODE")) {
			playerInfo.GAMEMODE = PlayerPrefs.GetInt ("GAMEMODE");
		}

		// openAllLevels treats 16 levels as finished so all 15 buttons unlock.
		int levelsEnded = playerInfo.LevelEnded;
		if (openAllLevels) {
			levelsEnded = 16;
		}

		// Buttons below the finished count show their text and hide the lock; both arrays need at
		// least 15 entries.
		for (int i = 0; i < 15; i++) {
			if (i < levelsEnded) {
				levelLockImages [i].enabled = false;
				level_buttons [i].GetComponentInChildren<Text> ().enabled = true;
			} else {
				levelLockImages [i].enabled = true;
				level_buttons [i].GetComponentInChildren<Text> ().enabled = false;
			}
		}

		// Also unlocks the button at index LevelEnded, clamped to 14, which is the next level;
		// e.g. LevelEnded 3 unlocks indices 0 to 3. With nothing finished, only the first button
		// opens.
		if (levelsEnded > 0) {
			levelLockImages [Math.Min (playerInfo.LevelEnded, 14)].enabled = false;
			level_buttons [Math.Min (playerInfo.LevelEnded, 14)].GetComponentInChildren<Text> ().enabled = true;
		} else {
			levelLockImages [0].enabled = false;
			level_buttons [0].GetComponentInChildren<Text> ().enabled = true;
		}
	}

	public void OpenGameURL(string sURL) {
		Application.OpenURL (sURL);
	}

	/// <summary>
	/// Available from the component's inspector context menu; it wipes every saved key, including
	/// the tutorial and money flags.
	/// </summary>
	[ContextMenu("CLEAR")]
	public void ResetPlayerData() {
		PlayerPrefs.DeleteAll ();
	}
}

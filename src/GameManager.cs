/*
 * Keeps the player's persistent progress and stats in PlayerData. It loads them from PlayerPrefs
 * on Awake and writes them back before each scene change or win. It drives play, pause, win and
 * lose through Time.timeScale and the screen panels. Awake publishes the static Instance before
 * loading, so other scripts can read the level and currency through it. Loading also sizes the
 * PlayerController stat maxima from the saved upgrade levels and pauses for the tutorial on a
 * first run. Win awards gold scaled by level and advances the level, capped at 15.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using FyberPlugin;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Serializable so the struct's fields are shown and edited in the inspector.
	/// </summary>
	[Serializable]
	public struct PlayerData{
		public int XP;
		/// <summary>
		/// Saved under the agilityLvl key; PFOOD, PWATER and PHEALTH likewise use foodLvl, waterLvl
		/// and healthLvl.
		/// </summary>
		public int PENERGY;
		public int PLEVEL;
		public int xpCurrency;
		public int LevelEnded;
		public int LevelCurrent;
		public int PFOOD;
		public int PWATER;
		public int PHEALTH;
		public int MyAlly;
		public int MyChildren;
		public int allyAmount;
		public int childAmount;
		/// <summary>
		/// Read from the GAMEMODE key that MenuManager writes; SavePlayerData does not write it.
		/// </summary>
		public int GameMode;
	}
	public enum GameState{Play,Pause,Win,Lose};
	public PlayerData playerInfo;

	public static GameManager Instance;

	public Text CurrencyText;
	public Image xpBar;

	/// <summary>
	/// Zero until SaveTutor stores 1 under the tutor key; a zero at load shows the tutorial.
	/// </summary>
	int tutor;
	public TutorialController totObj;
	static bool show_banner = true;

	public GameObject screenGame;
	public GameObject screenPause;
	public GameObject screenWin;
	public GameObject screenLose;
	public Text win_gold;

	public GameState gameState;

	public GameObject PL;
	public Transform playerHead;

	public string gameURL;

	/// <summary>
	/// StaticData is initialised first, and Instance is assigned before LoadPlayerData so later
	/// callers can reach playerInfo through it.
	/// </summary>
	void Awake () {
		StaticData.Init();
		Instance = this;
		LoadPlayerData();
		ChangeState ("Play");
	}

	/// <summary>
	/// Guards LevelRestart and LevelNext so a second call made before the scene changes does not
	/// save and load again.
	/// </summary>
	bool loading = false;

	public Vector2 JoyPos;
	public void SetJoy(Vector2 v) {
		JoyPos = v;
	}
	private void Update() {
		CurrencyText.text = playerInfo.xpCurrency.ToString();
		// Fill is XP over a threshold of 200 plus 200 per player level; e.g. PLEVEL 1 with XP 200
		// gives 200 / 400 = 0.5.
		xpBar.fillAmount = (float)playerInfo.XP / (200 + playerInfo.PLEVEL * 200);
		// Copies the cross-platform joystick axes into JoyPos every frame.
		SetJoy (new Vector2 (CrossPlatformInputManager.GetAxis ("Horizontal"), CrossPlatformInputManager.GetAxis ("Vertical")));
	}

	/// <summary>
	/// Every state except Play freezes game time by setting timeScale to 0; an unknown name only
	/// logs a warning and leaves gameState unchanged.
	/// </summary>
	public void ChangeState(string state) {
		switch (state) {

		case("Play"):
			gameState = GameState.Play;
			Time.timeScale = 1;

			break;

		case("Pause"):
			gameState = GameState.Pause;
			Time.timeScale = 0;

			break;

		case("Win"):
			gameState = GameState.Win;
			Time.timeScale = 0;
			break;

		case("Lose"):
			gameState = GameState.Lose;
			Time.timeScale = 0;
			break;

		default:
			Debug.LogWarning("STATE NOT FOUND!");
			break;
		}
	}

	/// <summary>
	/// Stores lvls as 0 for an argument of 0 and as 1 for any other value; the menu reads this flag
	/// to open on the mode screen or on the level list. timeScale is restored because it persists
	/// across scene loads and Win, Lose and Pause set it to 0.
	/// </summary>
	public void LoadMenu(int lvls)
	{
		if(lvls==0){
			PlayerPrefs.SetInt("lvls", 0);
			SavePlayerData ();
			Time.timeScale = 1;
			SceneManager.LoadScene ("menu");
		}else{
			PlayerPrefs.SetInt("lvls", 1);
			SavePlayerData ();
			Time.timeScale = 1;
			SceneManager.LoadScene ("menu");
		}
	}

	public void LevelRestart()
	{
		MIBEVO_Show.Instance.ShowNow();
		if(loading) return;
		SavePlayerData ();
		loading = true;
		Time.timeScale = 1;
        // Restart and next both load the same scene; the level played there comes from the saved
        // LevelCurrent, which Win has already advanced.
        SceneManager.LoadScene("CubeScene_1");
	}

	public void LevelNext()
	{
		MIBEVO_Show.Instance.ShowNow();
		if(loading) return;
		SavePlayerData ();
		Time.timeScale = 1;
		loading = true;
        SceneManager.LoadScene("CubeScene_1");
	}

	/// <summary>
	/// Gold is 100 per level number; e.g. finishing level 3 adds 300 to both currency and XP. The
	/// level advances except at 15, so replaying the last level keeps it at 15, and the data is
	/// saved before the win screen appears.
	/// </summary>
	public void Win()
	{
		MIBEVO_Show.Instance.ShowNow();
		playerInfo.LevelEnded = playerInfo.LevelCurrent;
		int resGold = playerInfo.LevelEnded * 100;
		win_gold.text = resGold.ToString();

		playerInfo.xpCurrency += resGold;
		playerInfo.XP += resGold;
		Sounder.Instance.Play ("event");
		Sounder.Instance.Play ("get_goins");

		if (playerInfo.LevelCurrent != 15) {
			playerInfo.LevelCurrent++;
		}
	
		SavePlayerData ();

		gameState = GameState.Win;
		Time.timeScale = 0;

		screenGame.SetActive (false);
		screenWin.SetActive (true);
	}

	public void Lose()
	{
		MIBEVO_Show.Instance.ShowNow();
		gameState = GameState.Lose;
		Time.timeScale = 0;
		Debug.Log ("Lose");

		screenGame.SetActive (false);
		screenLose.SetActive (true);
		Sounder.Instance.Play ("event");
	}

	/// <summary>
	/// Missing keys read as 0 except PLEVEL, which defaults to 1; LevelEnded and GameMode keep
	/// their current values when their keys are absent.
	/// </summary>
	public void LoadPlayerData() {
		playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");

		if (PlayerPrefs.HasKey ("LevelEnded")) {
			playerInfo.LevelEnded = PlayerPrefs.GetInt ("LevelEnded");
		}

		if (PlayerPrefs.HasKey ("GAMEMODE")) {
			playerInfo.GameMode = PlayerPrefs.GetInt ("GAMEMODE");
		}

		playerInfo.XP = PlayerPrefs.GetInt("XP");
		playerInfo.allyAmount = PlayerPrefs.GetInt("allyAmount");
		playerInfo.childAmount = PlayerPrefs.GetInt("childAmount");
		playerInfo.MyAlly = PlayerPrefs.GetInt("MyAlly");
		playerInfo.MyChildren = PlayerPrefs.GetInt("MyChildren");

		playerInfo.PLEVEL = PlayerPrefs.GetInt("PLEVEL", 1);
		playerInfo.xpCurrency = PlayerPrefs.GetInt("xpCurrency");
		playerInfo.PENERGY = PlayerPrefs.GetInt("agilityLvl", 0);
		playerInfo.PWATER = PlayerPrefs.GetInt("waterLvl", 0);
		playerInfo.PHEALTH = PlayerPrefs.GetInt("healthLvl", 0);
		playerInfo.PFOOD = PlayerPrefs.GetInt("foodLvl", 0);

		tutor = PlayerPrefs.GetInt ("tutor", 0);

		// Each stat maximum is 100 plus 100 per saved upgrade level, so healthLvl 2 gives 300, and
		// each current value starts full.
		GetComponent<PlayerController> ().healthMax = 100 + Mathf.RoundToInt (100 * PlayerPrefs.GetInt ("healthLvl"));
		GetComponent<PlayerController> ().healthCurrent = GetComponent<PlayerController> ().healthMax;

		GetComponent<PlayerController> ().foodMax = 100 + Mathf.RoundToInt (100 * PlayerPrefs.GetInt ("foodLvl"));
		GetComponent<PlayerController> ().foodCurrent = GetComponent<PlayerController> ().foodMax;

		GetComponent<PlayerController> ().waterMax = 100 + Mathf.RoundToInt (100 * PlayerPrefs.GetInt ("waterLvl"));
		GetComponent<PlayerController> ().waterCurrent = GetComponent<PlayerController> ().waterMax;

		GetComponent<PlayerController> ().energyMax = 100 + Mathf.RoundToInt (100 * PlayerPrefs.GetInt ("agilityLvl"));
		GetComponent<PlayerController> ().energyCurrent = GetComponent<PlayerController> ().energyMax;

		// On a first run the tutorial is shown and the game is paused.
		if (tutor == 0) {
			totObj.Show ();
			ChangeState ("Pause");
		}
	}

	/// <summary>
	/// Marks the tutorial as done. If the money key is still 0 and the IfYouBuyItIGiveYouMoney
	/// component is enabled, it also grants that component's bonus, which sets money to 100 so the
	/// bonus is not granted again. PlayerPrefs.Save then writes everything to disk immediately.
	/// </summary>
	public void SaveTutor()
	{
		PlayerPrefs.SetInt("tutor", 1);
		int moneyGiven = PlayerPrefs.GetInt("money", 0);
		if(moneyGiven == 0 && GetComponent<IfYouBuyItIGiveYouMoney>().enabled)GetComponent<IfYouBuyItIGiveYouMoney>().getMoney();
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Writes the values to PlayerPrefs without calling PlayerPrefs.Save; the GameMode and tutor
	/// values are not written here.
	/// </summary>
	public void SavePlayerData() {
		PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
		PlayerPrefs.SetInt ("LevelEnded", playerInfo.LevelEnded);
		PlayerPrefs.SetInt("MyChildren",playerInfo.MyChildren);
		PlayerPrefs.SetInt("MyAlly",playerInfo.MyAlly);
		PlayerPrefs.SetInt("allyAmount", playerInfo.allyAmount);
		PlayerPrefs.SetInt("childAmount", playerInfo.childAmount);
		PlayerPrefs.SetInt("XP", playerInfo.XP);
		PlayerPrefs.SetInt("PLEVEL", playerInfo.PLEVEL);
		PlayerPrefs.SetInt("foodLvl", playerInfo.PFOOD);
		PlayerPrefs.SetInt("waterLvl", playerInfo.PWATER);
		PlayerPrefs.SetInt("agilityLvl", playerInfo.PENERGY);
		PlayerPrefs.SetInt("healthLvl", playerInfo.PHEALTH);
		PlayerPrefs.SetInt("xpCurrency", playerInfo.xpCurrency);
	}


	public void OpenGameURL(string sURL) {
		Application.OpenURL (sURL);
	}
}

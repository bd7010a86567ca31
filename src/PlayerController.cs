/*
 * Holds the player's health, energy, food and water, plus kill counters. Start sets the mission
 * for GameManager's current level. Once health reaches zero during Play, it waits two seconds and
 * then reports a loss to GameManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	public static PlayerController Instance;

	public GameObject player;
	public Text TEXTMISS;
	public Text TEXTMISS2;

	public float healthCurrent;
	public float healthMax;
	public float energyCurrent;
	public float energyMax;
	public float foodCurrent;
	public float foodMax;
	public float waterCurrent;
	public float waterMax;

	public GameObject btnFood;
	public bool inair;
	public GameObject[] animals;
	public TaskAuxScript task_aux;

	public int currentFox;
	public int currentDeer;
	public int currentWofs;
	public int currentBear;
	public int currentHorse;
	public int currentChild;
	public int currentHair;

	void Awake () {
		Instance = this;
	}

	void Start () {
		task_aux.SetMission (GameManager.Instance.playerInfo.LevelCurrent);
	}

	bool dying;

	void Update () {
		// The dying flag makes the death coroutine start once. Health at or below zero outside the
		// Play state starts nothing.
		if (healthCurrent <= 0 && GameManager.Instance.gameState == GameManager.GameState.Play && !dying) {
			dying = true;
			StartCoroutine (Die ());
		}
	}

	// The flock runs back to the start (AllayManager, after 1.3 s) before the game stops.
	IEnumerator Die () {
		yield return new WaitForSeconds (2f);
		GameManager.Instance.Lose ();
	}

	public void WINWIN () {
		GameManager.Instance.Win ();
	}

	public void SoundPlay (string name) {
		Sounder.Instance.Play (name);
	}

	public void IncrementKilledBots (NPCType type) {
		switch (type) {
		case NPCType.Fox:
			currentFox++;
			break;
		case NPCType.Deer:
			currentDeer++;
			break;
		case NPCType.Wolf:
			currentWofs++;
			break;
		case NPCType.Bear:
			currentBear++;
			break;
		}
		// The MissionManager must sit on this same object. Its kill count rises for every type,
		// including those the switch ignores.
		GetComponent<MissionManager> ().killCurrent++;
	}
}

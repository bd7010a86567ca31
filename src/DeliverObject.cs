/*
 * On level 7 only, the first time the player stays in this trigger it shows a new mission message,
 * moves the quest trigger to target with a new radius, and raises TaskChanged. On any other level
 * the object destroys itself in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DeliverObject : MonoBehaviour {

	public GameObject TextMessage;
	public string newMessageText;
	public TaskAuxScript task;
	public Transform target;
	public float newQuestRadius;

	private bool wasObjectFound;
	private Text newMessage;
	private TutorSc messageController; 

	public event Action TaskChanged;


	void Awake() {
		if (GameManager.Instance.playerInfo.LevelCurrent != 7)
		{
			Destroy (gameObject);
			return;
		}

		wasObjectFound=false;
		newMessage = TextMessage.GetComponent<Text> ();
		messageController = TextMessage.GetComponent<TutorSc> ();
	}

	void OnTriggerStay(Collider col)
	{
		if (col.tag == "Player" && !wasObjectFound)
		{
			// This flag is set first so the handover runs once, even though OnTriggerStay fires on
			// every physics step.
			wasObjectFound=true;
			TextMessage.SetActive(true);
			newMessage.text = newMessageText;
			PlayerController.Instance.TEXTMISS.text = PlayerController.Instance.TEXTMISS2.text = newMessageText;
			messageController.ResetTextTimer();
			task.gameObject.transform.position = target.position;
			task.gameObject.GetComponent<SphereCollider>().radius = newQuestRadius;
			TaskChanged ();
		}
	}
}

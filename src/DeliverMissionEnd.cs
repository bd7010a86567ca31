/*
 * Wins the mission when a collider whose tag equals objectTag enters this trigger.
 */
using UnityEngine;

public class DeliverMissionEnd : MonoBehaviour {

	public string objectTag;

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == objectTag)
		{

			PlayerController.Instance.WINWIN ();
		}
	}
}

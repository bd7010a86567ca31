/*
 * Scales two bar transforms to show a bot's health fraction and turns the bar toward the object
 * named "Camera" every frame.
 */
using UnityEngine;

public class HealthIndicator : MonoBehaviour {

	private GameObject p;
	public BotController botc;
	public Transform ind;
	public Transform indb;
	public float proc;

	void Awake(){
		p=GameObject.Find("Camera");
	}

	void Update () {
		proc=botc.healthCurrent/botc.healthMax;	
		// Negative health is clamped to 0, so the back bar is at most full width.
		if(proc<0)proc=0;
		ind.localScale=new Vector3(proc,1,1);	
		indb.localScale=new Vector3(1-proc,1,1);	
		transform.LookAt(p.transform.position);
	}
}

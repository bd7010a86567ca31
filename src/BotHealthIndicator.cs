/*
 * Turns a bot's health ratio into the widths of a filled and an empty bar, so 30 of 120 gives 0.25
 * and 0.75, and keeps the bar facing the Camera object.
 */
using UnityEngine;

public class BotHealthIndicator : MonoBehaviour
{
	GameObject p;
	public Bot botc;
	public Transform ind,indb;
	public float proc;
	
	void Awake () {
		p=GameObject.Find("Camera");
	}
	
	void Update () {
		proc=botc.Health/botc.HealthMax;
		if (proc<0) proc=0;
		
		ind.localScale=new Vector3(proc,1,1);
		indb.localScale=new Vector3(1-proc,1,1);
		
		transform.LookAt(p.transform.position);
	}
}

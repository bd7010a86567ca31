/*
 * Base class for bots: by default Health and HealthMax read 0, Agressive reads false, and the
 * setters discard values.
 */
using UnityEngine;

public abstract class Bot : MonoBehaviour {

	public abstract void GetHit();

	public virtual float Health
	{
		get{ return 0; }
		set{}
	}
	
	public virtual float HealthMax
	{
		get{ return 0; }
		set{}
	}

	public virtual bool Agressive
	{
		get{ return false; }
		set{}
	}

}

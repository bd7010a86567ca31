/*
 * Fades an Image's alpha from intensity down to zero. StartFade restarts the fade, and
 * BotController calls it when an animal hits the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeRed : MonoBehaviour {

	public bool on;
	public float intensity;
	public float speed;

	float t;

	Color cimg;

	void Awake () {
		t=0.0f;
	}

	public void StartFade () {
		GetComponent<Image>().color = new Color(GetComponent<Image>().color.r,GetComponent<Image>().color.g,GetComponent<Image>().color.b,intensity);
		t=intensity;
		on=true;
	}
	// Update is called once per frame
	void Update () {
		if(on){			
			// Alpha drops by speed per second; with intensity 0.5 and speed 1 it clears in about
			// half a second, then is clamped to 0 and the fade stops.
			t-=Time.deltaTime*speed;
			GetComponent<Image>().color = new Color(GetComponent<Image>().color.r,GetComponent<Image>().color.g,GetComponent<Image>().color.b,t);
			if(t<0.0f){t=0.0f;GetComponent<Image>().color = new Color( GetComponent<Image>().color.r,GetComponent<Image>().color.g,GetComponent<Image>().color.b,0.0f);
				on=false;}
		}

	}
}

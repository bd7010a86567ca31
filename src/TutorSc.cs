/*
 * Shows a label fully opaque, fades it out, then destroys or hides the object; ResetTextTimer
 * restarts the cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorSc : MonoBehaviour {
	
	Color col=Color.white;
	float t;
	public Text label;
	public bool destroy=true;
	public bool iMustKillMyParent;
	
	void Update ()
	{
		t+=Time.deltaTime*2.0f;
		if (t<6) {
			col.a=1.0f;
			label.color=col;
		}
		if (t>6) {
			// t runs at twice real time, so the label is opaque for 3 seconds and then fades as
			// (10-t)/3. For example, t of 8.5 gives alpha 0.5, and the label is gone after 5
			// seconds.
			col.a=(10-t)/3.0f;
			label.color=col;
		}
		
		if (t>10)
		{
			if (destroy) {	
				Destroy(gameObject);
				if (iMustKillMyParent) Destroy(transform.parent.gameObject);
			}
			else
			{
				gameObject.SetActive(false);
				t=0;
			}
		}
	}
	
	public void ResetTextTimer()
	{
		t=0;
	}
}

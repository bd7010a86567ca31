/*
 * Shifts GUI objects sideways to fit the screen. Each original x is scaled by the screen aspect
 * divided by the w/h design aspect.
 */
using UnityEngine;

public class Resizer : MonoBehaviour {
	
	public GameObject[] btn;
	private Vector3[] vbtn;
	private float cw,ch,ck;
	public float w=4.0f,h=3.0f;
	private float k=1.0f;
	
	public void ResizeGUI () {	
		k=w/h;
		cw=Screen.width;ch=Screen.height;
		ck=(cw)/(ch);
		for(int i=0;i<btn.Length;i++){
			
			// Works from the positions stored in Awake, so repeated calls do not compound. A 16:9
			// screen with a 4:3 design multiplies x by about 1.33.
			btn[i].transform.position=new Vector3((vbtn[i].x*ck/k),vbtn[i].y,vbtn[i].z);
		}
	}
	
	public void Awake () {
		
		vbtn=new Vector3[btn.Length];
		for(int i=0;i<btn.Length;i++){ vbtn[i]=btn[i].transform.position;}
		ResizeGUI();
	}
	
	public void Update () {
		if(Input.GetKeyDown( KeyCode.U)){ ResizeGUI();}
		
	}
}

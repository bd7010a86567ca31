/*
 * Switches objects tagged gtag on or off by their squared distance from this object, checking only
 * steps of them per frame in round-robin order.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour {

	public bool		on;
	public float	sqrDist;
	public int		steps;
	public string	gtag;

	int x;

	GameObject[] g;
	Transform[] trg;
	Vector3 vdist;
	Transform tr;

	void Start () {
		tr=transform;
		g=GameObject.FindGameObjectsWithTag(gtag);
		trg=new Transform[g.Length];
		for(int i=0;i<g.Length;i++){trg[i]=g[i].transform;}
		Debug.Log("<color=red>LOD OBJS = "+g.Length+ "</color>");
	}
	
	// Update is called once per frame
	void Update () {
		if(on && g.Length>0){
			for(int i=1;i<=steps;i++){
				// The cursor advances before the check and wraps to 0. With 300 objects and steps
				// set to 10, each object is revisited every 30 frames.
				x++;
				if(x>=g.Length)x=0;
				
				// Destroyed objects compare equal to null and are skipped.
				if(g[x]!=null){
					vdist=trg[x].position - tr.position;
					if(g[x].activeSelf){	
						if(vdist.sqrMagnitude>=sqrDist){
							g[x].SetActive(false);
						}
						
					}else{
						if(vdist.sqrMagnitude<=sqrDist){
							g[x].SetActive(true);
						}
						
					}
				}
			}
		}
		
	}
}

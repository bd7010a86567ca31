/*
 * Makes a water source unusable for time seconds after Use is called. It hides the mesh, disables
 * the collider, clears the tag and hides the player's food button. After the wait it restores the
 * mesh, the collider and the "water" tag.
 */
using UnityEngine;
using System.Collections;

public class water_barrel : MonoBehaviour {

	public bool global_water;
	public int time = 30;
	public bool enable = true;

	public void Use(){

		enable = false;
		StartCoroutine("wait");
	}

	IEnumerator wait(){

		MeshRenderer mesh = GetComponent<MeshRenderer> ();
		Collider col = GetComponent<Collider> ();

		mesh.enabled = false;
		col.enabled = false;
		tag = "Untagged";
		FindObjectOfType<PlayerController>().btnFood.SetActive(false);
		yield return new WaitForSeconds (time);
		mesh.enabled = true;
		col.enabled = true;

		tag = "water";

	}


}

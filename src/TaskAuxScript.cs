/*
 * Marks the target zone for the current mission. SetMission moves a trigger sphere to that
 * mission's position and sets its radius. Player enter and exit events set correct_zone and hide
 * or show the guide arrow. A radius of 0 means no zone: the sphere is disabled and correct_zone
 * stays true. Update turns the arrow toward the zone.
 */
using UnityEngine;

public class TaskAuxScript : MonoBehaviour
{
	public Transform arrow;
	public bool correct_zone=false;
	public Transform[] positions;
	public float[] radiuses;
    public string [] special_names;

	int ID;

	public void SetMission(int id)
	{
		ID = id;

		if (radiuses[id]==0)
		{
			GetComponent<SphereCollider>().enabled = false;
			correct_zone = true;
            arrow.gameObject.SetActive(false);
		}
		else
		{
			GetComponent<SphereCollider>().enabled = true;
            arrow.gameObject.SetActive(true);
            // A null position leaves the zone where it already is.
            if (positions[id]!=null)
			transform.position = positions[id].position;

			GetComponent<SphereCollider>().radius = radiuses[id];
			Debug.Log(radiuses[id]);


			correct_zone = false;
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag != "Player")
			return;

		correct_zone = true;
		arrow.gameObject.SetActive(false);
	}

	void OnTriggerExit(Collider col)
	{
		if (col.tag != "Player")
			return;

		correct_zone = false;
		arrow.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	Vector3 tmpVect3 = new Vector3();
	void Update ()
	{
		if (radiuses[ID]==0)
			return;

		arrow.LookAt(transform);
        tmpVect3 = arrow.eulerAngles;
        // After LookAt, the X rotation is forced to 60, so only the arrow's heading follows the
        // zone while its tilt stays fixed.
        tmpVect3.x = 60;
        arrow.eulerAngles = tmpVect3;
	}
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(1, 0, 0, 0.5f);
		// ID is 0 until SetMission runs, so radiuses needs an element 0 for gizmos to draw in the
		// editor.
		Gizmos.DrawSphere(transform.position, radiuses[ID]);
	}

}

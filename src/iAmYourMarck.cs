/*
 * Each frame, keeps this object straight above its parent's x and z at a fixed height of 1000.
 */
using UnityEngine;

public class iAmYourMarck : MonoBehaviour
{
    public Vector3 rotation;
    private Transform pl;

	void Start ()
    {
        pl = transform.parent;
	}
	
	void Update ()
    {
        transform.position = new Vector3(pl.position.x, 1000f, pl.position.z);
	}
}

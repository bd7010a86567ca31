/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class attackCd : MonoBehaviour
{
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}
}

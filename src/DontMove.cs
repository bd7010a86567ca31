/*
 * Pins the object to its starting position every frame while the player is at least
 * canMoveWhenPlayerCloserThan away, so it can move only while the player is closer.
 */
using UnityEngine;

public class DontMove : MonoBehaviour {

	private Vector3 initialPosition;

	public float canMoveWhenPlayerCloserThan = 100f;

	void Start()
	{
		initialPosition= gameObject.transform.position;
	}

	void Update()
	{
		if ( !PlayerIsNear(canMoveWhenPlayerCloserThan) )
		{
			gameObject.transform.position = initialPosition;
		}
	}

	private bool PlayerIsNear(float radius)
	{
		return (Vector3.Distance(transform.position, PlayerController.Instance.player.transform.position) < radius) ? true : false;
	}
}

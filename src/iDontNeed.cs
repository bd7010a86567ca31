/*
 * Deactivates its GameObject at start when the GameManager's GameMode is 0.
 */
using UnityEngine;

public class iDontNeed : MonoBehaviour
{
    public GameManager gm;

	void Start ()
    {
        if (gm.playerInfo.GameMode == 0)
            gameObject.SetActive(false);
	}
	
	void Update ()
    {
	
	}
}

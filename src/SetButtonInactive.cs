/*
 * Deactivates this object at start when the player's LevelCurrent equals levelNumber.
 */
using UnityEngine;

public class SetButtonInactive : MonoBehaviour
{
    public int levelNumber;

	void Start ()
    {
        if (GameManager.Instance.playerInfo.LevelCurrent == levelNumber)
        {
            gameObject.SetActive(false);
        }
	}
}

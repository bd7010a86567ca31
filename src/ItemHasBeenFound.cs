/*
 * Wins the level when a collider named trforward enters this trigger, but only while the current
 * level equals levelNumber.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ItemHasBeenFound : MonoBehaviour
{

    public int levelNumber;

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.name == "trforward"&& GameManager.Instance.playerInfo.LevelCurrent == levelNumber)
        {
            PlayerController.Instance.WINWIN();
        }
    }
}

/*
 * Removes its game object at startup unless the current level equals levelNumber.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestroyIfLevelDoesntMatch : MonoBehaviour
{

    public int levelNumber;


    void Start()
    {
        if (GameManager.Instance.playerInfo.LevelCurrent != levelNumber)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }


}

/*
 * Destroys its game object at startup only when the current level equals levelNumber.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class DestroyOnLevel : MonoBehaviour
{

    public int levelNumber;


    void Start()
    {
        if (GameManager.Instance.playerInfo.LevelCurrent == levelNumber)
        {
            Destroy(gameObject);
        }
    }
}

/*
 * Debug actions that alter the saved state: raise the player level and companion counts, set gold,
 * force a win, wipe saves, or finish one or all levels and return to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestUI : MonoBehaviour
{
    public void GetMaxLevel()
    {
        GameManager gm = FindObjectOfType<GameManager>();
        // Changes only the in-memory data, which reaches PlayerPrefs on GameManager's next save.
        gm.playerInfo.PLEVEL = 35;
        gm.playerInfo.childAmount = 3;
        gm.playerInfo.allyAmount = 3;
    }

    public void GetGold()
    {
        GameManager gm = FindObjectOfType<GameManager>();
        gm.playerInfo.xpCurrency = 100000;
    }

    public void Win(){

        PlayerController pl = FindObjectOfType<PlayerController>();
        pl.WINWIN();
    }

    public void Reset()
    {
        // Deletes every saved key, including the tutorial flag, before returning to the menu.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("menu");
    }

    public void WinLevel()
    {
        // Win saves the advanced level before the menu loads, so the menu shows the new progress.
        GameManager.Instance.Win();
        SceneManager.LoadScene("menu", LoadSceneMode.Single);
    }

    public void WinAllLevels()
    {
        // With LevelCurrent already at 15, Win keeps it there and sets LevelEnded to 15, which
        // unlocks every button and pays 1500 gold.
        GameManager.Instance.playerInfo.LevelEnded = 15;
        GameManager.Instance.playerInfo.LevelCurrent = 15;
        GameManager.Instance.Win();
        SceneManager.LoadScene("menu");
    }

    public void RefillStats()
    {
        PlayerController.Instance.foodCurrent = PlayerController.Instance.foodMax;
        PlayerController.Instance.waterCurrent = PlayerController.Instance.waterMax;
        PlayerController.Instance.energyCurrent = PlayerController.Instance.energyMax;
        PlayerController.Instance.healthCurrent = PlayerController.Instance.healthMax;
    }
}

/*
 * UI buttons call these methods to open one of two inspector-set links with Application.OpenURL,
 * logging which link was chosen.
 */
using UnityEngine;


public class URLsManager : MonoBehaviour
{
    public static URLsManager instance;
    public string gameURL;
    public string freeGamesURL;

    public void OpenGameURL(){

        Debug.Log("GameURL");
        Application.OpenURL(gameURL);
    }

    public void OpenFreeGamesURL(){

        Debug.Log("FreeGamesURL");
        Application.OpenURL(freeGamesURL);
    }


}

/*
 * Hides the scene object named SocialButtonsCanvas each time this component is enabled, if such an
 * object exists.
 */
using UnityEngine;

public class HideSocialButtonsKostil : MonoBehaviour 
{
    void OnEnable()
    {
        var go = GameObject.Find("SocialButtonsCanvas");
        if (go != null)
        {
            go.SetActive(false);
        }
    }
}

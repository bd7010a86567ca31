/*
 * Shows and hides the rating windows and opens the store page or a mail link; the buttons of the
 * rating windows reach it through its static methods.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    public class RateUsManager : MonoBehaviour
    {
        public GameObject rateUsWindows;
        public string email;

        static RateUsManager instance;

        void Awake()
        {
            instance = this;
        }

        public static void ShowRateUs(bool show)
        {
            instance.rateUsWindows.SetActive(show);
        }

        public static bool RateUsIsVisible()
        {
            return instance.rateUsWindows.activeSelf;
        }

        public static void HideRateUsWindows()
        {
            ShowRateUs(false);
        }

        public static void OpenRateUsURL()
        {
            Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
        }

        public static void SendEmail()
        {
            Application.OpenURL("mailto:" + instance.email);
        }
    }
}

/*
 * Toggle for the rating windows: a click shows them if they are hidden and hides them if they are
 * shown. The label is refreshed every frame from RateUsManager's visibility, so it stays correct
 * even when the visibility is changed elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE
{
    public class ButtonShowRatingWindows : MonoBehaviour
    {
        public Text text;

        void Update()
        {
            SetText();
        }

        public void OnClicked()
        {
            RateUsManager.ShowRateUs(!RateUsManager.RateUsIsVisible());
        }

        private void SetText()
        {
            if (RateUsManager.RateUsIsVisible())
            {
                text.text = "Hide Rating Windows";
            }
            else
            {
                text.text = "Show Rating Windows";
            }
        }
    }

}

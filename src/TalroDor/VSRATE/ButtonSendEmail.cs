/*
 * Button handler that calls RateUsManager.SendEmail.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    public class ButtonSendEmail : MonoBehaviour {
        public void OnClikedSendEmail()
        {
            RateUsManager.SendEmail();
        }
    }
}

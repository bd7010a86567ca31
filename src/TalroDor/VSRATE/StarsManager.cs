/*
 * Star rating row. Awake makes every star transparent; OnClicked(num) makes stars 0 to num opaque
 * and the rest transparent, then raises the static onNewratingEvent with num. Indexes start at
 * zero, so clicking the third star passes 2 and lights three stars. num must be below
 * stars.Length, and every star needs an Image.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    public class StarsManager : MonoBehaviour
    {
        public GameObject[] stars;

        void Awake()
        {
            for (int i = 0; i < stars.Length; i++)
            {
                SetColorAlpha(stars[i], 0f);
            }
        }

        public delegate void OnNewratingEventHandler(int index);
        public static event OnNewratingEventHandler onNewratingEvent;

        public void OnClicked(int num)
        {
            for (int i = 0; i <= num; i++)
            {
                SetColorAlpha(stars[i], 1f);
            }
            for (int i = num + 1; i < stars.Length; i++)
            {
                SetColorAlpha(stars[i], 0f);
            }

            // Raising an event that has no subscribers would throw, hence the null check.
            if (onNewratingEvent != null)
            {
                onNewratingEvent(num);
            }
        }

        private void SetColorAlpha(GameObject obj, float alpha)
        {
            var tempColor = obj.GetComponent<UnityEngine.UI.Image>().color;
            tempColor.a = alpha;
            obj.GetComponent<UnityEngine.UI.Image>().color = tempColor;
        }
    }
}

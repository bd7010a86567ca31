/*
 * Makes an on-screen image act as a button by passing pointer presses and releases to the
 * inherited SetDownState and SetUpState methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace MobileInput
{
    [RequireComponent(typeof(Image))]
    public class NamedAxisButton : ButtonHandler, IPointerDownHandler, IPointerUpHandler
    {
        #region EventHandlers
		public void OnPointerDown(PointerEventData eventData)
		{
			SetDownState();
		}
		
		public void OnPointerUp(PointerEventData eventData)
		{
			SetUpState();
		}
		#endregion
	}
}

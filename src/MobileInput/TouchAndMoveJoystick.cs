/*
 * A floating joystick whose centre is wherever the touch lands. A press records the touch point
 * and shows the knob there. A drag clamps the finger offset to movementRange, moves the knob, and
 * writes the scaled offset into named cross-platform virtual axes. A release zeroes the axes and
 * hides the knob. Axes are registered in OnEnable and removed in OnDisable, so each enable is
 * paired with one registration.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;


namespace MobileInput
{
    [RequireComponent(typeof(Image))]
    public class TouchAndMoveJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public enum AxisOption
        {
            Both,
            OnlyHorizontal,
            OnlyVertical
        } // Options for which axes to use

        public enum VisualizeStyle
        {
            Always,
            OnTouch,
            Never,
        }
        
        /// <summary>
        /// Largest distance the knob may move from the touch point, in the same units as pointer
        /// positions. It also divides the offset into axis values, so it must be positive.
        /// </summary>
        public int movementRange = 100;
        public VisualizeStyle touchAreaVisualize = VisualizeStyle.Never;
        
        public AxisOption axesToUse = AxisOption.Both; // The options for the axes that the still will use
        public string horizontalAxisName = "Horizontal"; // The name given to the horizontal axis for the cross platform input
        public string verticalAxisName = "Vertical"; // The name given to the vertical axis for the cross platform input
        
        public float horizontalSensitivity = 1f;
        public float verticalSenditivity = 1f;
        
        public RectTransform joystick;
        private GameObject _joystickGameObject;
        
        /// <summary>
        /// Screen position of the current touch. Visualize also uses it to reset the knob.
        /// </summary>
        private Vector2 _startPos = Vector2.zero;
        
        /// <summary>
        /// Set in CreateVirtualAxes, so later calls only touch axes that were actually created.
        /// </summary>
        private bool _needUseX;
        private bool _needUseY;
        
        private CrossPlatformInputManager.VirtualAxis _horizontalVirtualAxis; 
        
		private CrossPlatformInputManager.VirtualAxis _verticalVirtualAxis;

        private Image _touchAreaImage;
        private Color _touchAreaDefaultColor;
        
        #region MonoBehaviour
        
        private void Awake()
        {
	        _touchAreaImage = GetComponent<Image>();
	        // Cached before OnEnable can clear the colour, so the original tint can be restored
	        // later.
	        _touchAreaDefaultColor = _touchAreaImage.color;
	        
	        _joystickGameObject = joystick.gameObject;
        }

        private void OnEnable()
        {   
	        CreateVirtualAxes();
	        
	        // OnTouch is not handled here because Visualize tints the area on each press and
	        // release.
	        switch (touchAreaVisualize)
	        {
		        case VisualizeStyle.Always:
			        _touchAreaImage.color = _touchAreaDefaultColor;
			        break;
		        case VisualizeStyle.Never:
			        _touchAreaImage.color = Color.clear;
			        break;
	        }
	        
	        Visualize(false);
        }
        
        private void OnDisable()
        {
            if (_needUseX)
            {
                _horizontalVirtualAxis.Remove();
            }
            
            if (_needUseY)
            {
                _verticalVirtualAxis.Remove();
            }
        }
		#endregion

        #region EventHandlers

        public void OnDrag(PointerEventData data)
		{
			var newPosition = data.position - _startPos;
			// Example: with range 100, a start of (200,200) and a drag to (350,200), the offset
			// (150,0) clamps to (100,0), the knob sits at (300,200) and the horizontal axis gets 1
			// times the sensitivity.
			var v = Vector2.ClampMagnitude(newPosition, movementRange);
			
			joystick.transform.position = (v + _startPos);

			UpdateVirtualAxes(v);
		}

		public void OnPointerDown(PointerEventData data)
        {
	        _startPos = data.position;
	        Visualize(true);
        }

		public void OnPointerUp(PointerEventData data)
		{			
			// Without this, the axes would keep the last drag value after the finger lifts.
			UpdateVirtualAxes(Vector2.zero);
			
			Visualize(false);
		}
		#endregion

        private void CreateVirtualAxes()
		{
			// set axes to use
			_needUseX = axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal;
			_needUseY = axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical;

			// create new axes based on axes to use
			if (_needUseX) {
				_horizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
				CrossPlatformInputManager.RegisterVirtualAxis(_horizontalVirtualAxis);
			}
			if (_needUseY) {
				_verticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
				CrossPlatformInputManager.RegisterVirtualAxis(_verticalVirtualAxis);
			}
		}

        private void UpdateVirtualAxes(Vector2 value)
        {
	        // Each component stays within -1..1 because the clamped offset is never longer than
	        // movementRange.
	        var delta = value / movementRange;
			
	        if (_needUseX) {
		        _horizontalVirtualAxis.Update(delta.x * horizontalSensitivity);
	        }
	        if (_needUseY) {
		        _verticalVirtualAxis.Update(delta.y * verticalSenditivity);
	        }
        }

        private void Visualize(bool flag)
        {
	        joystick.transform.position = _startPos;
	        _joystickGameObject.SetActive(flag);
	        
	        // Only OnTouch changes the area tint per touch; Always and Never keep the colour set
	        // in OnEnable.
	        if (touchAreaVisualize != VisualizeStyle.OnTouch) return;
	        
	        _touchAreaImage.color = flag ? _touchAreaDefaultColor : Color.clear;
        }
    }
}

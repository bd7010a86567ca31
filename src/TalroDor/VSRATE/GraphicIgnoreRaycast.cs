/*
 * Raycast filter that always returns false, so this graphic never takes pointer hits; each test
 * logs the screen point.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE {
    public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
    {
        public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            print("screenPoint = " + screenPoint);
            return false;
        }
    }
}

/*
 * LightTorch activates both the assigned light object and its particle object; nothing here turns
 * them off again.
 */
using UnityEngine;

public class TurnOnLight : MonoBehaviour
{



    public GameObject light;
    public GameObject particles;
    public void LightTorch()
    {
        light.SetActive(true);
        particles.SetActive(true);
    }
}

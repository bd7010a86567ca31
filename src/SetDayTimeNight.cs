using UnityEngine;
using UnityEngine.SceneManagement;



public class SetDayTimeNight : MonoBehaviour
{
    public Material nightSky;
    public Material daySky;
    public Light light;
    public int[] levels; //set the numbers of the levels where the sky is supposed to be night


    void Start()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            if (GameManager.Instance.playerInfo.LevelCurrent == levels[i])
            {
                RenderSettings.skybox = nightSky;
                light.intensity = 0;
                RenderSettings.fog = false;

                return;
            }
        }

        RenderSettings.skybox = daySky;
        light.intensity = 1;
        RenderSettings.fog = true;
    }
}

/*
 * Instantiates every prefab in prefs once, when this object awakes.
 */
using UnityEngine;

public class Init : MonoBehaviour
{
    public GameObject[] prefs;

    void Awake()
    {
        foreach (GameObject go in prefs)
            Instantiate(go);
    }
}

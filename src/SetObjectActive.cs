/*
 * On the first entry of a collider tagged Player into this trigger, activates every object in
 * setThisObjActive; the flag makes later entries do nothing.
 */
using UnityEngine;


public class SetObjectActive : MonoBehaviour
{

    private bool wasObjectFound; //by the player.
    public GameObject[] setThisObjActive;
    private void Awake()
    {
        wasObjectFound = false;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && !wasObjectFound)
        {
            wasObjectFound = true;
            foreach (GameObject obj in setThisObjActive)
            {
                obj.SetActive(true);
            }
        }
    }
}

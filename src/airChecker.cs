/*
 * Tracks whether the player is airborne. While a layer 12 collider stays in this trigger,
 * PlayerController.inair is cleared on each physics step, and it is set when such a collider
 * leaves. The PlayerController is looked up on the object named GameManager at start.
 */
using UnityEngine;


public class airChecker : MonoBehaviour
{
    public PlayerController pl;



    // Start is called before the first frame update
    void Start()
    {
        pl = GameObject.Find("GameManager").GetComponent<PlayerController>();
    }


    void Update()
    {

    }

    public void OnTriggerStay(Collider coll)
    {
        if (coll.gameObject.layer == 12)
        {
            pl.inair = false;
            

        }
        
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.layer == 12)
        {

            pl.inair = true; 
        }

    }
}

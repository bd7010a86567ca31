/*
 * Turns scene objects tagged "neutral" into the player's allies at scene start and spawns child
 * companions from a template, using the counts stored in the GameManager's player info. Allies are
 * lined up to the right of StartPos and children to its left. While the player's health is at or
 * below zero, every object tagged "ally" is collected and moved back to StartPos after a short
 * delay.
 */
using UnityEngine;
using System.Collections;

public class AllayManager : MonoBehaviour
{

    private GameObject[] allys;

    public Transform StartPos;

    PlayerController pl;
    public GameObject hChild;

    void Start()
    {
        pl = GameObject.Find("GameManager").GetComponent<PlayerController>();
        allys = GameObject.FindGameObjectsWithTag("neutral");

        for (int i = 0; i < GetComponent<GameManager>().playerInfo.MyAlly; i++)
        {
            allys[i].GetComponent<allyScript>().isAlly = true;
            // Ally i sits (1 + i) * 4 units along x from StartPos, so the first three land at +4,
            // +8 and +12.
            allys[i].transform.position = StartPos.position + new Vector3((1 + i) * 4, 0, 0);
            allys[i].GetComponent<SphereCollider>().enabled = true;
            allys[i].tag = "ally";

            if (!allys[i].GetComponent<allyScript>().iAmYourChild)
            {
                // The loop body does not use k, so this only sets the flag once, and only when the
                // child count is above zero.
                for(int k = 0; k < GetComponent<GameManager>().playerInfo.MyChildren; k++ )
                {
                    allys[i].GetComponent<allyScript>().iFuckedWithYou = true;
                }
            }
        }

        for(int i = 0; i < GetComponent<GameManager>().playerInfo.MyChildren ; i++)
        {
            hChild.GetComponent<allyScript>().iAmYourChild = true;
            hChild.GetComponent<allyScript>().isAlly = true;
            hChild.GetComponent<allyScript>().iFuckedWithYou = true;
            hChild.GetComponent<SphereCollider>().enabled = true;
            hChild.tag = "ally";
            // The template is switched to ally settings just for this Instantiate so the clone
            // copies them, and the next lines put it back to neutral. Child i goes -i * 4 along x,
            // so the first one sits on StartPos itself.
            Instantiate(hChild, StartPos.transform.position + new Vector3(-i*4, 0, 0), StartPos.transform.rotation);
            hChild.GetComponent<allyScript>().iAmYourChild = false;
            hChild.GetComponent<allyScript>().isAlly = false;
            hChild.GetComponent<allyScript>().iFuckedWithYou = false;
            hChild.GetComponent<SphereCollider>().enabled = false;
            hChild.tag = "neutral";
        }

    }

    void Update()
    {
        if (pl.healthCurrent <= 0)
        {
            // This runs on every frame where health is zero or below, each time re-collecting
            // allies and starting another coroutine.
            allys = GameObject.FindGameObjectsWithTag("ally");
            StartCoroutine(death());
        }
    }

    IEnumerator death()
    {
        yield return new WaitForSeconds(1.3f);
        foreach (GameObject go in allys)
            go.transform.position = StartPos.position;
    }
}

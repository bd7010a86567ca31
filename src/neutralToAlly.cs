/*
 * Handles the player's interaction trigger. Touching a neutral wolf, an ally or a misGiver stores
 * that object as the single candidate and shows one shared button, and GetOverHere carries out the
 * action for whichever candidate is set. Recruiting retags the wolf as ally and uses up one
 * allyAmount. Breeding spawns a copy of the hChild template next to the partner and uses up one
 * childAmount. Otherwise a mission is requested. After recruiting or breeding, Update keeps the
 * player's sphere collider off for 0.3 seconds. When a quota is zero, a level hint text appears
 * instead of the button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class neutralToAlly : MonoBehaviour
{
    public GameObject btnGetAlly;

    /// <summary>
    /// ally, allyLover and misObj are the possible candidates; each enter branch that sets one
    /// clears the others, and GetOverHere checks them in that order.
    /// </summary>
    private GameObject ally;
    GameObject allyLover;

    /// <summary>
    /// Seconds left during which the player's sphere collider stays off.
    /// </summary>
    float timer;

    GameObject misObj;
    public GameObject plGm;

    /// <summary>
    /// Prefab template that GetOverHere temporarily switches into the cub state before Instantiate
    /// and restores afterwards.
    /// </summary>
    public GameObject hChild;

    public FadeRed fadeToSex;

    public GameObject textLvl;

    public Transform parent;

    public StatisticBox box;


    void Start ()
    {
	
	}
	
	void Update ()
    {
        if(timer > 0)
        {
            timer -= Time.deltaTime;
            GetComponent<SphereCollider>().enabled = false;
        }
        else
        {
            // Re-enables only when the collider is off, so the setter isn't called every frame.
            if(GetComponent<SphereCollider>().enabled == false)
                GetComponent<SphereCollider>().enabled = true;
        }
	}

    void OnTriggerEnter(Collider coll)
    {
        if(coll.CompareTag("neutral"))
        {
            // allyAmount is the count of recruits still available; at zero no button is offered
            // and a level message is chosen instead.
            if (plGm.GetComponent<GameManager>().playerInfo.allyAmount >= 1)
            {
                misObj = null;
                allyLover = null;
                ally = coll.gameObject;
                btnGetAlly.GetComponentInChildren<Text>().text = "Add to Flock";
                btnGetAlly.SetActive(true);
            }
            else
            {
                // Thresholds: a level below 5 asks for 5, and levels 5 to 14 ask for 15, for
                // example level 10 asks for 15. Each lower bound is inclusive, so only a level of
                // 50 or more matches no branch, and the text keeps its earlier value.
                if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 5)
                {
                   textLvl.GetComponent<Text>().text = "You must be at least 5 level to to recruit new wolf to your flock";
                }
                if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 15 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >= 5)
                {
                    textLvl.GetComponent<Text>().text = "You must be at least 15 level to to recruit new wolf to your flock";
                }
                if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 25 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >= 15)
                {
                    textLvl.GetComponent<Text>().text = "You must be at least 25 level to to recruit new wolf to your flock";
                }
                if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 30 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >= 25)
                {
                    textLvl.GetComponent<Text>().text = "You must be at least 30 level to to recruit new wolf to your flock";
                }
                if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 35 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >= 30)
                {
                    textLvl.GetComponent<Text>().text = "You must be at least 35 level to to recruit new wolf to your flock";
                }
                if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 50 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >= 35)
                {
                    textLvl.GetComponent<Text>().text = "You must be at least 50 level to to recruit new wolf to your flock";
                }

                // The hint is shown whether or not a branch set new text.
                textLvl.SetActive(true);
            }

        }
        if(coll.CompareTag("ally"))
        {
            if (plGm.GetComponent<GameManager>().playerInfo.childAmount >= 1)
            {
                ally = null;
                misObj = null;
                // Allies that were already bred with, including cubs, get no button.
                if (coll.gameObject.GetComponent<allyScript>().iFuckedWithYou == false)
                {

                    allyLover = coll.gameObject;
                    btnGetAlly.GetComponentInChildren<Text>().text = "Make baby";
                    btnGetAlly.SetActive(true);
                }
            }
            else
            {
                if (coll.GetComponent<allyScript>().iFuckedWithYou == false)
                {
                    // Breeding hints: a level below 10 asks for 10, and 10 to 19 ask for 20; any
                    // other level leaves the earlier text.
                    if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 10)
                    {
                        textLvl.GetComponent<Text>().text = "Get 10 level to breed";
                    }
                    if (plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 20 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >= 10)
                    {
                        textLvl.GetComponent<Text>().text = "Get 20 level to breed";
                    }
                    textLvl.SetActive(true);
                }

            }
        }
        if(coll.CompareTag("misGiver"))
        {
            ally = null;
            allyLover = null;
            misObj = coll.gameObject;
            // The label is not set here, so the button keeps whatever text it was last given.
            btnGetAlly.SetActive(true);
        }
    }

    void OnTriggerExit(Collider coll)
    {
        // Leaving any of the three tagged types clears every candidate and hides the button, even
        // if another candidate is still inside the trigger.
        if (coll.CompareTag("neutral"))
        {
            ally = null;
            misObj = null;
            allyLover = null;
            btnGetAlly.SetActive(false);
        }
        if (coll.CompareTag("ally"))
        {
            ally = null;
            misObj = null;
            allyLover = null;
            btnGetAlly.SetActive(false);
        }
        if (coll.CompareTag("misGiver"))
        {
            ally = null;
            misObj = null;
            allyLover = null;
            btnGetAlly.SetActive(false);
        }
    }

    public void GetOverHere()
    {
        if (ally != null)
        {
            // The quota is checked again because it may have dropped since the button appeared.
            if (plGm.GetComponent<GameManager>().playerInfo.allyAmount >= 1)
            {
                plGm.GetComponent<PlayerController>().currentHorse++;
                GetComponent<SphereCollider>().enabled = false;
                btnGetAlly.SetActive(false);
                timer = 0.3f;
                ally.GetComponent<SphereCollider>().enabled = true;
                // With the "ally" tag, later trigger entries take the breeding branch, and
                // allyScript's collision push-off applies to this wolf.
                ally.tag = "ally";
                ally.GetComponent<allyScript>().isAlly = true;
                plGm.GetComponent<GameManager>().playerInfo.MyAlly++;
                plGm.GetComponent<GameManager>().playerInfo.allyAmount--;

                box.AddToHerd();
            }

        }
        else if (allyLover != null)
        {
            if (!allyLover.GetComponent<allyScript>().iFuckedWithYou)
            {
                if (plGm.GetComponent<GameManager>().playerInfo.childAmount >= 1)
                {
                    plGm.GetComponent<PlayerController>().currentChild++;
                    plGm.GetComponent<GameManager>().playerInfo.MyChildren++;

                    box.AddToBreed();

                    // The overlay Image is shown here and hidden by the fade coroutine 2 seconds
                    // later, while FadeRed.StartFade runs.
                    fadeToSex.GetComponent<Image>().enabled = true;
                    StartCoroutine(fade());
                    fadeToSex.StartFade();

                    allyLover.GetComponent<allyScript>().iFuckedWithYou = true;
                    // The template is set to child, ally, tag "ally" and collider on so that the
                    // Instantiate copy inherits these; the lines after it restore the template to
                    // neutral. The order set, instantiate, reset must be kept.
                    hChild.GetComponent<allyScript>().iAmYourChild = true;
                    hChild.GetComponent<allyScript>().isAlly = true;

                    GetComponent<SphereCollider>().enabled = false;
                    btnGetAlly.SetActive(false);
                    timer = 0.3f;
                    hChild.GetComponent<SphereCollider>().enabled = true;
                    hChild.tag = "ally";

                    // The cub appears 2 units over on x and z from the partner, with the partner's
                    // rotation.
                    Instantiate(hChild, new Vector3(allyLover.transform.position.x + 2f, allyLover.transform.position.y, allyLover.transform.position.z + 2), allyLover.transform.rotation);
                    hChild.GetComponent<allyScript>().iAmYourChild = false;
                    hChild.GetComponent<SphereCollider>().enabled = false;
                    hChild.GetComponent<allyScript>().isAlly = false;
                    hChild.tag = "neutral";
                    plGm.GetComponent<GameManager>().playerInfo.childAmount--;
                }
            }
        }
        else
        {
            // Runs whenever neither ally nor allyLover is set, even if misObj is null; on ints,
            // Random.Range(1, 3) passes 1 or 2.
            plGm.GetComponent<MissionManager>().GetMission(Random.Range(1, 3), "susla");
        }

       

    }

    IEnumerator fade()
    {
        yield return new WaitForSeconds(2.0f);
        fadeToSex.GetComponent<Image>().enabled = false;
    }
}

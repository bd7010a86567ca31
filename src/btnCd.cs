/*
 * Cooldown overlay for a button: a filled Image shrinks as the timer runs down, and the parent
 * Button stays disabled during the cooldown and afterwards whenever PlayerController's current
 * energy or water is below the set amounts.
 */
using UnityEngine;
using UnityEngine.UI;

public class btnCd : MonoBehaviour
{
    public float timer;
    public float startTimer;

    public int water;
    public int energy;

    public PlayerController pl;

	void Start ()
    {
        pl = GameObject.Find("GameManager").GetComponent<PlayerController>();
	}
	
	void Update ()
    {
        if(timer > 0f)
        {
            GetComponent<Image>().enabled = true;
            timer -= Time.deltaTime;
            transform.parent.GetComponent<Button>().interactable = false;
        }
        else
        {
            if(pl.energyCurrent >= energy && pl.waterCurrent >= water)
                transform.parent.GetComponent<Button>().interactable = true;
            else
                transform.parent.GetComponent<Button>().interactable = false;
        }

        // The fill is the remaining fraction, running from 1 to 0; for example, SetTimer(5)
        // followed by 2 seconds gives 3 / 5 = 0.6.
        GetComponent<Image>().fillAmount = timer / startTimer;
	}

    public void SetTimer(int xTime)
    {
        startTimer = xTime;
        timer = startTimer;
    }
}

/*
 * Copies GameManager's CurrencyText string into this object's Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class imurroryou : MonoBehaviour
{
    public GameManager gm;

    void Start ()
    {
	
	}
	
	void Update ()
    {
        GetComponent<Text>().text = gm.CurrencyText.text;
	}
}

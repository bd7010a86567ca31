/*
 * Profile panel. Show fills the level and the four current stats from GameManager and
 * PlayerController. AddToHerd and AddToBreed reveal the icon for the newest ally or child and hide
 * the placeholder message.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticBox : MonoBehaviour 
{

    public Text level, health, energy, hunger, water;
	public GameObject[] herd;
	public GameObject[] breed;
    public RectTransform herd_parent;

    public Text message_herd;
    public Text message_breed;

	public float herd_width_base = 100;

	void Start()
	{
		Show();
	}

    public void Show()
    {
        gameObject.SetActive(true);
        level.text=GameManager.Instance.playerInfo.PLEVEL.ToString();
        health.text=PlayerController.Instance.healthCurrent.ToString();
        energy.text=PlayerController.Instance.energyCurrent.ToString();
        hunger.text = PlayerController.Instance.foodCurrent.ToString();
        water.text = PlayerController.Instance.waterCurrent.ToString();
    }


	public void AddToHerd()
	{
        message_herd.gameObject.SetActive(false);
		// Each added ally widens the herd container by herd_width_base. For example, three calls
		// with the default 100 add 300 in total.
		herd_parent.sizeDelta+= new Vector2(herd_width_base,0);
		// MyAlly is read as a 1-based count, so ally n shows herd[n − 1]. The count must already
		// include the new ally.
		herd[GameManager.Instance.playerInfo.MyAlly-1].SetActive(true);
	}

	public void AddToBreed()
	{
        message_breed.gameObject.SetActive(false);
		// MyChildren works the same way: child n shows breed[n − 1].
		breed[GameManager.Instance.playerInfo.MyChildren-1].SetActive(true);
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one upgrade row: slider fill, next price, and a buy button that is hidden once the
/// fraction reaches exactly 1.
/// </summary>
public class UpgradeItem : MonoBehaviour {

	public Slider slider;
	public Text price_label;
	public GameObject button;

	public void SetValue( float percentage, int price )
	{
		if(percentage == 1)
		{
			button.SetActive(false);
		}
		else
		{
			button.SetActive(true);
		}
		slider.value = percentage;
		price_label.text = price.ToString();
	}
}

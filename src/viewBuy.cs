/*
 * Shop tile for one skin, with id indexing parallel arrays of sprites, textures, prices and bought
 * flags. The first successful buy takes textureCount[id] from xpCurrency and puts the texture on
 * the shared horseView material; later presses apply it again for free. With too little currency,
 * nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class viewBuy : MonoBehaviour
{
    public Sprite[] spArray;
    public Texture[] textureArray;
    public Material horseView;
    public int[] textureCount;
    public bool[] bought;
    public int id;

    public Image colorPicker;
    public int colorCount;

    public GameManager gm;

	// Use this for initialization
	void Start ()
    {
        GetComponent<Image>().sprite = spArray[id];
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void buyTexture()
    {
        if(!bought[id])
        {
            if(gm.playerInfo.xpCurrency >= textureCount[id])
            {
                gm.playerInfo.xpCurrency -= textureCount[id];
                horseView.mainTexture = textureArray[id];
                bought[id] = true;
                gm.GetComponent<PlayerController>().currentHair++;
            }
        }
        else
        {
            horseView.mainTexture = textureArray[id];
        }
    }
}

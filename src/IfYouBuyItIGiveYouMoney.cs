using UnityEngine;

public class IfYouBuyItIGiveYouMoney : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void getMoney()
    {
        GameObject.Find("GameManager").GetComponent<GameManager>().playerInfo.xpCurrency += 100000;

        Sounder.Instance.Play("get_goins");
        PlayerPrefs.SetInt("money", 100);
    }
}

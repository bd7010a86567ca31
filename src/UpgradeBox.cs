/*
 * Runs the stat upgrade panel. Each of four stats has a row showing its level out of 10 and the
 * price of the next level, paid from the player's xpCurrency. Init builds the map from stat to row
 * and then calls Show, and IncreaseType relies on that map. A successful purchase raises the
 * level, refreshes that row and the gold label, and saves player data. The crit section unlocks at
 * player level 21.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeBox : MonoBehaviour {

	public UpgradeItem health;
	public UpgradeItem energy;
	public UpgradeItem hunger;
	public UpgradeItem o2;
	[Space( 5 )]
	public Text gold;
	public Text crit;
	public Image imageLock;
	public GameObject critEnabled;
	public GameObject critDisabled;

	private Dictionary<StatType, UpgradeItem> items;

	void Awake () {
		Init();
	}

	public void Init()
	{
		// A fresh dictionary is built on each call, so calling Init again does not hit duplicate
		// keys.
		items = new Dictionary<StatType, UpgradeItem>();
		items.Add( StatType.health, health );
		items.Add( StatType.energy, energy );
		items.Add( StatType.hunger, hunger );
		// The water stat is shown in the o2 row.
		items.Add( StatType.water, o2 );

		Show();
	}

	public void Show () {
		gameObject.SetActive(true);

		gold.text = GameManager.Instance.playerInfo.xpCurrency.ToString();

		foreach (KeyValuePair<StatType, UpgradeItem> item in items )
		{
			// Levels run from 0 to 10, so level 10 gives exactly 1 and UpgradeItem hides the buy
			// button.
			float percentage = GetLevelOfStat(item.Key) / 10.0f;
			item.Value.SetValue( percentage, calk_price(GetLevelOfStat(item.Key))  );
		}

		if( GameManager.Instance.playerInfo.PLEVEL >= 21 )
		{
			imageLock.enabled = false;
			critEnabled.SetActive( true );
			critDisabled.SetActive( false );
		}
		else 
		{
			imageLock.enabled = true;
			critEnabled.SetActive( false );
			critDisabled.SetActive( true );
		}
	}

	private int calk_price(int lvl)
	{
		// The price is 100 plus 100 times the sum of 0 to lvl, i.e. 100 + 50·lvl·(lvl+1). Level 0
		// costs 100, level 2 costs 400 and level 9 costs 4600.
		int s = 100;
		for(int i =0; i <= lvl; i++)
		{
			s += 100 * i;
		}
		return s;
	}


	private int GetLevelOfStat(StatType type )
	{
		// Stays 0 for a stat type with no case below.
		int resultLevel = 0;
		switch ( type )
		{
		case StatType.health:
			resultLevel = GameManager.Instance.playerInfo.PHEALTH;
			break;
		case StatType.energy:
			resultLevel = GameManager.Instance.playerInfo.PENERGY;
			break;
		case StatType.hunger:
			resultLevel = GameManager.Instance.playerInfo.PFOOD;
			break;
		case StatType.water:
			resultLevel = GameManager.Instance.playerInfo.PWATER;
			break;
		}

		return resultLevel;
	}

	public void IncreaseType( int type_val )
	{
		// The int comes from a UI call and is cast to StatType; a value that matches no case still
		// reaches the save call.
		StatType type = (StatType)type_val;
		switch ( type )
		{
		case StatType.health:


			int level = GameManager.Instance.playerInfo.PHEALTH;
			int price = calk_price(level);

			// The purchase is refused when currency falls short or the stat is already at 10, and
			// the early return also skips the save.
			if(GameManager.Instance.playerInfo.xpCurrency < price || level == 10)
				return;

			GameManager.Instance.playerInfo.xpCurrency -= price;
			GameManager.Instance.playerInfo.PHEALTH++;

			float percentage = GetLevelOfStat(type) / 10.0f;
			items[type].SetValue( percentage, calk_price(GetLevelOfStat(type)) );

			gold.text = GameManager.Instance.playerInfo.xpCurrency.ToString();
			break;

		case StatType.energy:
			level = GameManager.Instance.playerInfo.PENERGY;
			price = calk_price(level);
			
			if(GameManager.Instance.playerInfo.xpCurrency < price || level == 10)
				return;
			
			GameManager.Instance.playerInfo.xpCurrency -= price;
			GameManager.Instance.playerInfo.PENERGY++;
			
			percentage = GetLevelOfStat(type) / 10.0f;
			items[type].SetValue( percentage, calk_price(GetLevelOfStat(type)) );
			
			gold.text = GameManager.Instance.playerInfo.xpCurrency.ToString();
			break;

		case StatType.hunger:
			level = GameManager.Instance.playerInfo.PFOOD;
			price = calk_price(level);
			
			if(GameManager.Instance.playerInfo.xpCurrency < price || level == 10)
				return;
			
			GameManager.Instance.playerInfo.xpCurrency -= price;
			GameManager.Instance.playerInfo.PFOOD++;
			
			percentage = GetLevelOfStat(type) / 10.0f;
			items[type].SetValue( percentage, calk_price(GetLevelOfStat(type)) );
			
			gold.text = GameManager.Instance.playerInfo.xpCurrency.ToString();
			break;

		case StatType.water:
			level = GameManager.Instance.playerInfo.PWATER;
			price = calk_price(level);
			
			if(GameManager.Instance.playerInfo.xpCurrency < price || level == 10)
				return;
			
			GameManager.Instance.playerInfo.xpCurrency -= price;
			GameManager.Instance.playerInfo.PWATER++;
			
			percentage = GetLevelOfStat(type) / 10.0f;
			items[type].SetValue( percentage, calk_price(GetLevelOfStat(type)) );
			
			gold.text = GameManager.Instance.playerInfo.xpCurrency.ToString();
			break;
		}
		GameManager.Instance.SavePlayerData();
	}
}

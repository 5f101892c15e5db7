/*
 * Describes a consumable store item with its type, price and quantity, and maps each consumable
 * type to a localized name through LocaleManager.
 */
using UnityEngine;

public class ItemConsumable
{
	public enum EItemConsumable
	{
		/// <summary>
		/// IC_UNKNOWN is -1 and IC_2X is 0, so the later values follow as 1 to 4.
		/// </summary>
		IC_UNKNOWN = -1,
		IC_2X = 0,
		IC_PRECISION,
		IC_SPEED,
		IC_LIFE_RESTORE,
		IC_MAX_LIFE
	}

	private EItemConsumable eType;
	private StoreValues.Price iPrice;
	private int iQuantity;
	private string nameKey;


	/// <summary>
	/// Starts as IC_UNKNOWN with a zero hard-coin price and zero quantity; nameKey stays null until
	/// it is set.
	/// </summary>
	public ItemConsumable()
	{
		iPrice = new StoreValues.Price(StoreValues.CoinType.HardCoin, 0);
		eType = EItemConsumable.IC_UNKNOWN;
		iQuantity = 0;
	}

	public ItemConsumable(ItemConsumable.EItemConsumable _eType, string _name, StoreValues.Price _iPrice, int _iQuantity)
	{
		nameKey = _name;
		iPrice = _iPrice;
		eType = _eType;
		iQuantity = _iQuantity;
	}

	public string NameKey
	{
		get { return nameKey; }
		set { nameKey = value; }
	}

	public StoreValues.Price Price
	{
		get { return iPrice; }
		set { iPrice = value; }
	}

	public int Quantity
	{
		get { return iQuantity; }
		set { iQuantity = value; }
	}

	public ItemConsumable.EItemConsumable Type
	{
		get { return eType; }
		set { eType = value; }
	}

	public string GetItemConsumableText()
	{		
		return GetItemConsumableText(Type);
	}

	/// <summary>
	/// Each known type maps to its own locale key; IC_UNKNOWN matches no case.
	/// </summary>
	public static string GetItemConsumableText(ItemConsumable.EItemConsumable item)
	{
		string res = string.Empty;
		switch(item)
		{
			case ItemConsumable.EItemConsumable.IC_2X: 
				{
					res = "consum_x2";
				}break;
			case ItemConsumable.EItemConsumable.IC_LIFE_RESTORE: 
				{
					res = "consum_refill";
				}break;
			case ItemConsumable.EItemConsumable.IC_MAX_LIFE: 
				{
					res = "consum_max_lifes";
				}break;
			case ItemConsumable.EItemConsumable.IC_PRECISION: 
				{
					res = "consum_prec";
				}break;
			case ItemConsumable.EItemConsumable.IC_SPEED: 
				{
					res = "consum_speed";
				}break;
		}
		return LocaleManager.getLiteral(res);
	}
}

/*
 * Static price table. Each Price pairs a coin type with an amount, and some items have an array of
 * prices. SoftToHardConversion turns a soft-coin shortfall into a hard-coin cost through the
 * bucket table; Store calls it when the player lacks soft coins.
 */
using UnityEngine;

public class StoreValues {

	/// <summary>
	/// SoftCoin is 0 and HardCoin is 1.
	/// </summary>
	public enum CoinType { SoftCoin = 0, HardCoin };
	public class Price {
		public CoinType type;
		public int val;
		
		public Price(CoinType t, int v) { type = t; val = v; }
		
		/// <summary>
		/// Declared without override, so it runs only when called through a Price-typed reference;
		/// code that sees the value only as an object gets the default object text.
		/// </summary>
		public string ToString() { return "" + val; }
	}
	
	public StoreValues()
	{
	}
		

	// CONSUMABLE
	public static Price CONSUMABLE_2X = new Price(CoinType.HardCoin, 7);
	public static Price CONSUMABLE_PRECISION = new Price(CoinType.HardCoin, 4);
	public static Price CONSUMABLE_SPEED = new Price(CoinType.HardCoin, 5);
	public static Price CONSUMABLE_LIFE_RESTORE = new Price(CoinType.HardCoin, 10);


	// PURCHASE
	public static Price PURCHASE_GOLD_ROULETTE = new Price(CoinType.HardCoin, 20);
	public static Price PURCHASE_SILVER_ROULETTE = new Price(CoinType.HardCoin, 3);

	public static Price ENTER_MULTIPLAYER_BRONZE = new Price(CoinType.SoftCoin, 100);
	public static Price ENTER_MULTIPLAYER_SILVER = new Price(CoinType.SoftCoin, 250);
	public static Price ENTER_MULTIPLAYER_GOLD = new Price(CoinType.SoftCoin, 500);

	public static Price PURCHASE_LEGENDARY = new Price(CoinType.HardCoin, 3000);
	/// <summary>
	/// Three prices of mixed coin type, two soft and one hard.
	/// </summary>
	public static Price[] PURCHASE_PLAYER = new Price[] {
		new Price(CoinType.SoftCoin, 600),
		new Price(CoinType.SoftCoin, 5000),
		new Price(CoinType.HardCoin, 95)
	};


	// SHUFFLE POWERUP
	public static Price[] SHUFFLE_POWERUP = new Price[] {
		new Price(CoinType.HardCoin, 5),
		new Price(CoinType.HardCoin, 15),
		new Price(CoinType.HardCoin, 30),
		new Price(CoinType.HardCoin, 30)
	};


	// RANK UP
	public static Price RANK_UP_TO_SILVER = new Price(CoinType.SoftCoin, 3000);
	public static Price RANK_UP_TO_GOLD = new Price(CoinType.HardCoin, 60);

	// CUSTOMIZE AVATAR
	public static Price[] CUSTOMIZE_HAIR = new Price[] {
		new Price(CoinType.HardCoin, 10),
		new Price(CoinType.HardCoin, 8),
		new Price(CoinType.HardCoin, 6)
	};
	public static Price[] CUSTOMIZE_MOUTH = new Price[] {
		new Price(CoinType.HardCoin, 10),
		new Price(CoinType.HardCoin, 8),
		new Price(CoinType.HardCoin, 6)
	};
	public static Price[] CUSTOMIZE_EYES = new Price[] {
		new Price(CoinType.HardCoin, 10),
		new Price(CoinType.HardCoin, 8),
		new Price(CoinType.HardCoin, 6)
	};


	// REFILL LIFES
	public static Price REFILL_LIFES = new Price(CoinType.HardCoin, 2);


	// POWERUPS
	// PRECISION
	public static Price[] POWERUP_UPGRADE_PRECISION = new Price[] { 
		new Price(CoinType.SoftCoin, new SecureInteger(500)), 
		new Price(CoinType.SoftCoin, new SecureInteger(2000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(12000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(72000))
	};
	/// <summary>
	/// Each tier amount passes through SecureInteger's implicit conversion to int, which returns
	/// the stored value when its check matches, so the Price holds 500, 2000 and so on.
	/// </summary>
	public static Price[] POWERUP_UPGRADE_FREE_THROWS = new Price[] { 
		new Price(CoinType.SoftCoin, new SecureInteger(500)), 
		new Price(CoinType.SoftCoin, new SecureInteger(2000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(12000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(72000))
	};
	public static Price[] POWERUP_UPGRADE_BONUS_POINTS = new Price[] { 
		new Price(CoinType.SoftCoin, new SecureInteger(500)), 
		new Price(CoinType.SoftCoin, new SecureInteger(2000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(12000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(72000))
	};
	public static Price[] POWERUP_UPGRADE_BULLET_TIME = new Price[] { 
		new Price(CoinType.SoftCoin, new SecureInteger(2000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(8000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(36000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(108000))
	};
	public static Price[] POWERUP_UPGRADE_TELEPORT = new Price[] { 
		new Price(CoinType.SoftCoin, new SecureInteger(2000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(8000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(35000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(105000))
	};
	public static Price[] POWERUP_UPGRADE_RAMPAGE = new Price[] { 
		new Price(CoinType.SoftCoin, new SecureInteger(5000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(20000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(60000)), 
		new Price(CoinType.SoftCoin, new SecureInteger(150000))
	};

	// SOFT TO HARD CONVERSION GAP VALUES - NEW CONVERSION IDEA
	// BUCKETS - conversion factor - acumulated Soft Value - Acumulated Hard coins
	public static float[,] SOFT_TO_HARD_CONVERSION_VALUES = new float[,] 
	{   
		{0.03f, 0f, 0f}, 
		{0.03f, 1000f, 30f}, 
		{0.027f, 5000f, 108f},
		{0.024f, 10000f, 120f},
		{0.021f, 25000f, 315f},
		{0.0195f, 50000f, 487f},
		{0.018f, 100000f, 900f},
		{0.0165f, 500000f, 6600f},
		{0.015f, 600000f, 6600f},
	};
	
	/// <summary>
	/// Each row holds a rate, a soft threshold and a hard-coin amount. For 3010 soft, the search
	/// breaks at row 2 (threshold 5000) and steps back to row 1. The base is 0 + 30 = 30, the
	/// remainder is 3010 - 1000 = 2010, and 2010 × 0.027 = 54.27 rounds up to 55, for 85 in all. A
	/// value of 0 returns 0.
	/// </summary>
	public static int SoftToHardConversion(int soft)
	{
		int x = 1;
		// Finds the first threshold from row 1 on greater than or equal to soft, then steps back
		// one row to the bucket it falls in (row 0 up to 1000, zero included). The search stops at
		// row 8.
		while (x < 8)
		{
			if (SOFT_TO_HARD_CONVERSION_VALUES[x, 1] >= soft) break;
			x++;
		}
		x--;
		
		int hardCoinBase = 0;
		// Adds column 2 for every row up to x, not just row x.
		for (int i = 0; i <= x; i++)
		{
			hardCoinBase += (int)SOFT_TO_HARD_CONVERSION_VALUES[i,2];
		}
		
		soft -= (int)SOFT_TO_HARD_CONVERSION_VALUES[x,1];
		// Takes its rate from row x + 1, which is at most row 8 because x ends at 7 or lower;
		// amounts over 500000 use the 0.015 rate.
		float remainingHardCoin = (soft * SOFT_TO_HARD_CONVERSION_VALUES[x+1,0]);
		
		
		// Mathf.Ceil rounds any fractional hard coin up.
		return hardCoinBase + (int)Mathf.Ceil(remainingHardCoin);
	}
}

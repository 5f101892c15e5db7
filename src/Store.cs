using UnityEngine;

public class Store : MonoBehaviour {

	public delegate void Delegate_SpendCurrencyCallback(bool ok);

	/// <summary>
	/// Key appended to coin amounts before MD5 hashing.
	/// </summary>
	const string CoinsKey = "<coins-hash-key>";
	
	private string softCurrencyHash = string.Empty;
	private string hardCurrencyHash = string.Empty;
	private string softCurrencyRecord = string.Empty;
	private string hardCurrencyRecord = string.Empty;
	
	
	
	/// <summary>
	/// Restores the last saved hashes and records so that tampering between sessions can be
	/// detected.
	/// </summary>
	public Store() {
		// get initial states from GameStates
		softCurrencyHash = God.gameStates.LoadState<string>("softCurrencyHash");
		softCurrencyRecord = God.gameStates.LoadState<string>("softCurrencyRecord");
		hardCurrencyHash = God.gameStates.LoadState<string>("hardCurrencyHash");
		hardCurrencyRecord = God.gameStates.LoadState<string>("hardCurrencyRecord");
	}

	/// <summary>
	/// DEPRECATED
	/// </summary>
	public int cashConverters(int spendSoftCur) {

		// quantitat de cash convertida
		int res = -1;

		if(spendSoftCur > God.usuari.SoftCurrency)
		{
		}

		return res;
	}

	public void spendCurrency(StoreValues.Price price, Delegate_SpendCurrencyCallback callback)
	{
		if(price.type == StoreValues.CoinType.SoftCoin)
		{ spendCurrency(false, price.val, callback); }
		else
		{ spendCurrency(true, price.val, callback); }
	}
	
	public void spendCurrency(bool isHardCurrency, int quantity, Delegate_SpendCurrencyCallback callback) {
		if(God.instance.testMode)
		{
			if (callback != null) callback(true);
			return;
		}

		// Restores the last saved balance if the current balance no longer matches its hash. This
		// runs before the balance is compared with the price.
		forceCurrencyLegal(isHardCurrency);	

		bool updateHash = false;
		
		if(isHardCurrency)
		{
			// Gastem monedes HARD
			if (quantity > God.usuari.HardCurrency) 
			{
				// si no tenim suficients monedes mostrem la window
				UIGenericPopup.Instance.ShowShop();

				if (callback != null) callback(false);
			} 
			else 
			{
				God.usuari.changeCurrency(isHardCurrency, -quantity);
				if (callback != null) callback(true);
				updateHash = true;
			}
		}
		else
		{
			// Gastem monedes SOFT
			if (quantity > God.usuari.SoftCurrency) 
			{
				// no tenim suficient SOFT pero tal vegada si que tenim HARD, mostrem popup per convertir en hard
				int quantity_hard = StoreValues.SoftToHardConversion(quantity - God.usuari.SoftCurrency);

				UIGenericPopup.Instance.ShowPopupPurchaseConversion(LocaleManager.getLiteral("_not_enough_soft_currency_title"), God.usuari.SoftCurrency, quantity_hard, delegate(bool ok) {
					UIGenericPopup.Instance.Hide();
					if (ok) {

						// mirem si hi ha prous hards (segons conversio)
						if(quantity_hard > God.usuari.HardCurrency)
						{
							// no tenim hard mostrem finestra de comprar
							UIGenericPopup.Instance.ShowShop();
							if (callback != null) callback(false);
						}
						else
						{
							// The conversion empties all soft coins and pays the gap in hard
							// coins; both currencies change, so both hashes are refreshed.
							God.usuari.changeCurrency(false, -God.usuari.SoftCurrency);
							God.usuari.changeCurrency(true, -quantity_hard);
							if (callback != null) callback(true);
							keepCurrencyState(true);
							updateCurrencyData(isHardCurrency);

							// tract
							Tracker.trackPopUps("CoinConversion", "Confirm-CoinConversion", 1);
						}
					}
					else 
					{
						if (callback != null) callback(false);
					}
				});
			} 
			else 
			{
				// tenim suficients SOFTS
				God.usuari.changeCurrency(isHardCurrency, -quantity);
				if (callback != null) callback(true);
				updateHash = true;
			}
		}

		// The hash is refreshed only after a direct spend. A failed spend leaves it unchanged.
		if (updateHash)
		{
			updateCurrencyData(isHardCurrency);
		}
	}

	
	private void updateCurrencyData(bool isHardCurrency)
	{
		keepCurrencyState(isHardCurrency);
		
		// actualitzem els textos a la interficie
		if(God.UIActual)
		{
			God.UIActual.GetComponent<UIHome>().uiHeader.UpdateData();
		} 
		else if(Game.Instance.uiGame != null && Game.Instance.uiGame.missionComplete != null)
		{
			Game.Instance.uiGame.missionComplete.header.UpdateData();
		}
		
		// gulardem la web
		God.gameStates.saveUser();

		// enviem el nou estat del player al servidor
		ServerData.updateUserData(delegate(string data, bool success) { });
	}
	
	public void awardCurrency(bool isHardCurrency, int quantity)
	{
		// Validates the balance before adding to it. Otherwise the award would also confirm a
		// tampered balance.
		forceCurrencyLegal(isHardCurrency);	
		// sumarem el SOFT o HARD corresponent
		God.usuari.changeCurrency(isHardCurrency, quantity);
		
		// Anem a actualitzar tots els marcadors que hi hagi
		keepCurrencyState(isHardCurrency);
		
		if (God.UIActual != null) {
			God.UIActual.GetComponent<UIHome>().uiHeader.UpdateData();
		}
		
		God.gameStates.saveUser();

		// enviem el nou estat del player al servidor
		ServerData.updateUserData(delegate(string data, bool success) { });
	}
	
	private void keepCurrencyState(bool isHardCurrency)
	{
		if (isHardCurrency)
		{
			hardCurrencyHash = getHashedNumber(God.usuari.HardCurrency);
			hardCurrencyRecord = encodeCurrencyRecord(God.usuari.HardCurrency);
			God.gameStates.SaveState("hardCurrencyHash", hardCurrencyHash);
			God.gameStates.SaveState("hardCurrencyRecord", hardCurrencyRecord);
		}
		else
		{
			softCurrencyHash = getHashedNumber(God.usuari.SoftCurrency);
			softCurrencyRecord = encodeCurrencyRecord(God.usuari.SoftCurrency);
			God.gameStates.SaveState("softCurrencyHash", softCurrencyHash);
			God.gameStates.SaveState("softCurrencyRecord", softCurrencyRecord);
		}
	}
	
	public void forceCurrencyLegal(bool isHardCurrency)
	{
		if (isHardCurrency)
		{
			// si el hash no es igual a la moneda actual que es el valor que hem mirat nosaltres, resetejem a l'ultim valor correcte que tenim
			if (!string.IsNullOrEmpty(hardCurrencyHash) && getHashedNumber(God.usuari.HardCurrency) != hardCurrencyHash)
			{
				resetCoinsToSavedData(isHardCurrency);
			}
		}
		else
		{
			if (!string.IsNullOrEmpty(softCurrencyHash) && getHashedNumber(God.usuari.SoftCurrency) != softCurrencyHash)
			{
				resetCoinsToSavedData(isHardCurrency);
			}
		}
		
		// 	forcem el nou estat legal dels coins
		keepCurrencyState(isHardCurrency);
	}
	
	private void resetCoinsToSavedData(bool isHardCurrency)
	{
		if (isHardCurrency)
		{
			int currency_record = decodeCurrencyRecord(hardCurrencyRecord);
			// Adds the difference so that the balance equals the saved record. For example, 500
			// current and 300 recorded gives -200.
			God.usuari.changeCurrency(isHardCurrency, currency_record - God.usuari.HardCurrency);
		}
		else
		{
			int currency_record = decodeCurrencyRecord(softCurrencyRecord);
			God.usuari.changeCurrency(isHardCurrency, currency_record - God.usuari.SoftCurrency);
		}
	}

	private string getHashedNumber(int num)
	{
		return Connection.Md5Sum(num + CoinsKey);
	}
	
	private int decodeCurrencyRecord(string record)
	{
		int reclenght = record.Length;
		char[] recordArray = record.ToCharArray();
		for (int p = 0; p < reclenght; p++)
    	{
    	    // Each character is shifted down by the length times 13, which reverses the shift in
    	    // encodeCurrencyRecord.
    	    recordArray[p] = (char)(recordArray[p] - (ushort)(reclenght*13));
    	}
		
		string inversed = string.Empty;
		for (int p = 0; p < reclenght; p++)
    	{
    	    inversed = recordArray[p] + inversed;
    	}
		
		return (int)GameStates.parseShitData(inversed, "int");
	}
	
	private string encodeCurrencyRecord(int currency)
	{
		// Reverses the digits, then shifts each character by the length times 13. For example, 120
		// becomes "021", with each character shifted by 39.
		string normal = currency + string.Empty;
		string inversed = string.Empty;
    	foreach (char c in normal)
    	{
        	inversed = c + inversed;
    	}
		
		int reclenght = inversed.Length;
		char[] invertedArray = inversed.ToCharArray();
		for (int p = 0; p < reclenght; p++)
    	{
    	    invertedArray[p] = (char)(invertedArray[p] + (ushort)(reclenght*13));
    	}
		
		return new string(invertedArray);
	}
}

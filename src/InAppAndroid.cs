/*
 * Drives Android in-app billing by calling methods on the current Unity player activity over JNI.
 * Requests are sent without waiting for a result. Update polls about once per real-time second for
 * a response state and a SKU string, then dispatches them to the InAppBase callbacks, and each
 * native callback hook then calls unityMessageReadIAB. The static currentActivity is shared by all
 * instances and fetched lazily. Until it is set, the static helpers other than initInapps do
 * nothing or return defaults.
 */
using UnityEngine;
using System.Collections;
using fastJSON;
using System.Collections.Generic;

public abstract class InAppAndroid : InAppBase {
	public static AndroidJavaObject currentActivity;
	/// <summary>
	/// Values returned by getResponseStateIAB. Update switches on these, and any other value is
	/// ignored, including the -1 that getResponseState returns without an activity.
	/// </summary>
	public const int STATE_COMPLETE_OK = 0;
	public const int STATE_PENDING = 1;
	public const int STATE_COMPLETE_CANCEL = 2;
	public const int STATE_COMPLETE_FAIL = 3;
	public const int STATE_COMPLETE_RESTORE = 4;

	/// <summary>
	/// Whole seconds of realtimeSinceStartup at the last poll. Update polls only when the floored
	/// time has moved past this value.
	/// </summary>
	int previousTime = 0;
	int responseCode = STATE_PENDING;
	string skuCode = string.Empty;

	// Use this for initialization
	protected override void InitNative()
	{
		if (currentActivity == null)
		{
			AndroidJNI.AttachCurrentThread();
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}

	
	}

	// Call to start purchase work flow.
	protected override void RequestPurchaseNative(string name)
	{
		
		startPurchaseInApp (name);
	}

	// When re-installing the application, the user may restore their past purchases that were
	// consumed or are subscriptions. This method would be called when
	// the user taps a button indicating they want to restore their purchases.
	protected override void RequestRestoreNative(bool auto = false)
	{
		restorePurchases ();
	}

	protected override void retrieveInAppPricesNative()
	{
		// Builds two JSON-style string arrays by hand: ents lists every name_id and perms lists
		// only the permanent ones. The Length > 2 test becomes true once the first quoted entry is
		// added, so commas go only between entries. For products a (permanent) and b, this yields
		// ["a","b"] and ["a"].
		string ents = "[";
		string perms = "[";
		string[] ids = new string[productsList.Count];
		for (int i = 0; i < productsList.Count;i++)
		{
			ids[i] = productsList[i].name_id;
			if (ents.Length > 2)
				ents+=',';
			ents+='"'+productsList[i].name_id+'"';
			if (productsList[i].permanent)
			{
                
				if (perms.Length > 2)
					perms+=',';
				perms+='"'+productsList[i].name_id+'"';
			}
		}
		ents+=']';
		perms+=']';
	
		string pricesJSON = initInapps(ents,perms,ids);

		// Expects a JSON object that maps name_id to price. Products absent from it keep their
		// current price, and eventPricesRetrieved is raised whether or not parsing succeeded.
		if (pricesJSON != string.Empty)
		{
				bool parsedJson = false;
				object i_object = fastJSON.JsonParser.JsonDecode(pricesJSON, ref parsedJson);
				if (parsedJson)
				{
					Dictionary<string, System.Object> objectValues= (Dictionary<string, System.Object>)i_object;
					for (int i = 0; i < productsList.Count; i++)
					{
						if (objectValues.ContainsKey(productsList[i].name_id))
							productsList[i].price = objectValues[productsList[i].name_id].ToString();
					}
				}
		}
		eventPricesRetrieved ();
	}

	protected override void purchaseCompleteCallbackNative(string productId)
	{
		unityMessageRead ();
    }

	protected override void purchaseCancelledCallbackNative(string productId)
	{
		unityMessageRead ();
		responseCode = STATE_PENDING;
	}
	protected override void purchaseErrorCallbackNative(string productId)
	{
		unityMessageRead ();
		responseCode = STATE_PENDING;
	}
	
	protected override void purchaseRestoreCallbackNative(string productId)
	{
		unityMessageRead ();
		responseCode = STATE_PENDING;
	}

	void Update()
	{
		// Polls once per whole real-time second. With previousTime 3, a frame at 3.7 s is skipped,
		// while one at 4.1 s polls and sets previousTime to 4.
		if (Mathf.Floor(Time.realtimeSinceStartup) > previousTime) 
		{
			previousTime = Mathf.FloorToInt(Time.realtimeSinceStartup);
			responseCode = getResponseState();
			skuCode = getSKU();
			switch (responseCode)
			{
			case STATE_PENDING:
				break;
			case STATE_COMPLETE_OK:
				purchaseCompleteCallback(skuCode);
				break;
			case STATE_COMPLETE_CANCEL: 
				purchaseCancelledCallback(skuCode);
				break;
			case STATE_COMPLETE_FAIL: 
				purchaseErrorCallback(skuCode);
				break;
			// For a restore, the SKU string is decoded as a JSON array, and each entry is passed
			// to purchaseRestoreCallback separately.
			case STATE_COMPLETE_RESTORE: 
				ArrayList purchases = (ArrayList)fastJSON.JsonParser.JsonDecode(skuCode);
				for (int i =0; i < purchases.Count; i++)
				{
					purchaseRestoreCallback(purchases[i].ToString());
				}
				break;
			}

		}
	}

	/// <summary>
	/// Fetches the activity itself when InitNative has not run yet, then passes both array strings
	/// to setProductsIAB and returns its reply. iphoneIds is not used.
	/// </summary>
	public static string initInapps(string ent, string permanent, string[] iphoneIds)
	{
		if (currentActivity == null)
		{
			AndroidJNI.AttachCurrentThread();
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
		string returnStr = string.Empty;
		
		returnStr = currentActivity.Call<string> ("setProductsIAB", ent,permanent);
		
		return returnStr;
	}

	
	public static void startPurchaseInApp(string name)
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("purchaseIAB", name);
		}

	}
	
	public static int getResponseState()
	{
		int value = -1;
		
		if (currentActivity != null)
		{
			value= currentActivity.Call<int> ("getResponseStateIAB");
		}
		return value;
	}

	public static string getSKU()
	{
		string skuValue = string.Empty;
		if (currentActivity != null)
		{
			skuValue = currentActivity.Call<string> ("getSKU");
		}
		return skuValue;
		
	}

	public static void restorePurchases()
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("restorePurchasesIAB","");
		}
	}
	
	public static void unityMessageRead()
	{
		if (currentActivity != null)
		{
			currentActivity.Call ("unityMessageReadIAB");
		}
	}
}

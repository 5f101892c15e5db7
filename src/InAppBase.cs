/*
 * Holds the platform-independent purchase flow in a singleton MonoBehaviour that survives scene
 * loads. Init stores the product catalogue once, then calls the subclass hooks in order:
 * InitNative, retrieveInAppPricesNative, and an automatic restore. Public requests go to
 * RequestPurchaseNative. Platform results come back through the protected callback methods, each
 * of which runs its native hook and then raises the matching abstract event with the product
 * looked up by name_id. Products priced "0" skip the store and complete at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class InAppBase : MonoBehaviour {
    protected List<InAppProduct> productsList = new List<InAppProduct>();
	private static InAppBase instance;
    private bool initialized = false;
	/// <summary>
	/// A single catalogue entry. id is the key used by getProductByID, name_id is the store
	/// identifier, and price is a display string replaced by the store value once prices arrive.
	/// The constructor leaves the literal fields unset.
	/// </summary>
	public class InAppProduct
	{
		public int id;
		public string name_id;
		public string name_literal;
		public string desc_literal;
		public string price;
		public float price_euros;
		public bool permanent;
		public int purchase_level;
		public InAppProduct(int _id,string _nameId,string _price,bool _permanent,int _level,float euros)
		{
			id = _id;
			name_id = _nameId;
			price = _price;
			permanent = _permanent;
			purchase_level = _level;
			price_euros = euros;
		}
	}
	
	protected abstract void eventPricesRetrieved();
	protected abstract void eventPurchaseCompleted (InAppProduct prod);
	protected abstract void eventPurchaseCancelled (InAppProduct prod);
	protected abstract void eventPurchaseError (InAppProduct prod);
    protected abstract void eventRestoreCompleted(InAppProduct prod);
	protected abstract void InitNative();
	// Call to start purchase work flow.
	protected abstract void RequestPurchaseNative(string name);
	// When re-installing the application, the user may restore their past purchases that were
	// consumed or are subscriptions. This method should be implemented
	// to get the restored purchases on the Apple Store, and should be 
	// called by the user taps a button indicating they want to restore
	// their purchases.
	protected abstract void RequestRestoreNative(bool auto = false);
	protected abstract void retrieveInAppPricesNative();
	protected abstract void purchaseCompleteCallbackNative(string productId);
	protected abstract void purchaseCancelledCallbackNative(string productId);
	protected abstract void purchaseErrorCallbackNative(string productId);
    protected abstract void purchaseRestoreCallbackNative(string productList);
    public static InAppBase GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        // When a second component wakes, it destroys its whole GameObject, so the first InAppBase
        // stays registered as the instance.
        if (InAppBase.instance != null && InAppBase.instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    public virtual void Start()
    {
    }


    public List<InAppProduct> getProductList()
    {
        return productsList;
    }

    /// <summary>
    /// Linear search that returns the first product with an equal name_id, or null when none
    /// matches. getProductByID works the same way on id.
    /// </summary>
    public InAppProduct getProductByNameID(string name_id)
    {
        for (int i = 0; i < productsList.Count; i++)
        {
            if (productsList[i].name_id == name_id)
                return productsList[i];
        }
        return null;
    }

    public InAppProduct getProductByID(int id)
    {
        for (int i = 0; i < productsList.Count; i++)
        {
            if (productsList[i].id == id)
                return productsList[i];
        }
        return null;
    }

    /// <summary>
    /// The flag is set only after the restore request, so later calls are ignored. The entries of
    /// the passed list are copied into productsList, and the list itself is not kept.
    /// </summary>
    public void Init(List<InAppProduct> _products)
    {
        if (initialized)
            return;
        productsList.Clear();
        productsList.AddRange(_products);
        InitNative();
        retrieveInAppPrices();
        RequestRestore(true);
        initialized = true;
    }

    public void RequestPurchase(string name)
    {
        // A price string of exactly "0" is treated as free and completed directly. Any other
        // value, such as "..." or a store price like "$1.99", starts a store purchase.
        if (getProductByNameID(name).price != "0")
            RequestPurchaseNative(name);
        else
        {
            purchaseCompleteCallback(name);
        }

    }
    public void RequestPurchase(int id)
    {
        InAppProduct product = getProductByID(id);
        if (product.price != "0")
        {
            RequestPurchaseNative(product.name_id);
            String connect = "BuyChar";
            if (product.name_id.Contains("coins")) 
            {
                connect = "Coins";
            }
            if (product.name_id.Contains("maxlifes")) 
            {
                connect = "Store";
            }
        }
        else
        {
            purchaseCompleteCallback(product.name_id);
        }
    }
    public void RequestRestore(bool auto=false)
    {
        RequestRestoreNative (auto);
    }

    private void retrieveInAppPrices()
    {
        retrieveInAppPricesNative();
    }

    /// <summary>
    /// The native hook runs before the event. The product handed to the event is null when
    /// productId matches no name_id, so handlers must check it.
    /// </summary>
    protected void purchaseCompleteCallback(string productId)
    {
        purchaseCompleteCallbackNative(productId);
        eventPurchaseCompleted(getProductByNameID(productId));
    }

    protected void purchaseCancelledCallback(string productId)
    {
        purchaseCancelledCallbackNative(productId);
        eventPurchaseCancelled(getProductByNameID(productId));
    }
    protected void purchaseErrorCallback(string productId)
    {
        purchaseErrorCallbackNative(productId);
        eventPurchaseError(getProductByNameID(productId));
    }
    protected void purchaseRestoreCallback(string productId)
    {
        purchaseErrorCallbackNative(productId);
        eventRestoreCompleted(getProductByNameID(productId));
    }
}

/*
 * Defines the game's product catalogue and what each purchase grants, on top of the Android flow
 * through InAppCore. Start builds eleven products and hands them to Init, which starts price
 * retrieval and an automatic restore. Completed purchases and restores both go through
 * AwardProduct. The six coin tiers add currency, the four lifes_limit products raise maximum
 * lives, and the last product adds the player picked in the legendary draft. Two static Action
 * events announce price and currency changes, and outcomes are reported to Tracker using the
 * product id as an index into products_name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Policy;

public class InAppsSwipe : InAppCore
{
    /// <summary>
    /// Product ids, which also serve as indices into products_name, so both must keep the same
    /// order. Start assigns them in this sequence.
    /// </summary>
    public const int i_t1 = 0;
    public const int i_t2 = 1;
    public const int i_t3 = 2;
    public const int i_t4 = 3;
    public const int i_t5 = 4;
    public const int i_t6 = 5;
    public const int i_t7 = 6;
    public const int i_t8 = 7;
    public const int i_t9 = 8;
    public const int i_t10 = 9;
    public const int i_t11 = 10;




    /// <summary>
    /// Coins granted per tier, paired with ids i_t1 to i_t6 in AwardProduct.
    /// </summary>
    public const int n_tier_1_coins = 40;
    public const int n_tier_2_coins = 115;
    public const int n_tier_3_coins = 270;
    public const int n_tier_4_coins = 700;
    public const int n_tier_5_coins = 1450;
    public const int n_tier_6_coins = 2800;

    

    private string[] products_name =
    {
        "coins_tier1",
        "coins_tier2",
        "coins_tier3",
        "coins_tier4",
        "coins_tier5",
        "coins_tier6",
        "lifes_limit",
        "lifes_limit2",
        "lifes_limit3",
        "lifes_limit4",
        "diamond_player"
    };
    public const string iOS_url_inapp_reciept = "http://s2.receipts.example/validate_ios.php?debug=%@&r=%@";

    public InAppsSwipe()
    {
    }

    public static event Action eventPricesShoulUpdate;
    public static event Action eventCurrencyShouldUpdate;
	/// <summary>
	/// Counts lives purchases awarded since launch. It is static and starts at zero, so it resets
	/// on every launch, and it is written over the stored item quantity rather than added to it.
	/// </summary>
	private static int sessionLifesPurchaseAcknoleged = 0;

    // Use this for initialization
    public void Start()
    {
        List<InAppProduct> inappProdutcs = new List<InAppProduct>();
        // The price "..." is shown until store prices arrive. Because it is not "0",
        // RequestPurchase sends these products to the store.
        inappProdutcs.Add(new InAppProduct(i_t1, "com.melrotia.swipebasketball2.coins_tier1", "...", false, 1, 1.99f));
        inappProdutcs.Add(new InAppProduct(i_t2, "com.melrotia.swipebasketball2.coins_tier2", "...", false, 1, 4.99f));
        inappProdutcs.Add(new InAppProduct(i_t3, "com.melrotia.swipebasketball2.coins_tier3", "...", false, 1, 9.99f));
        inappProdutcs.Add(new InAppProduct(i_t4, "com.melrotia.swipebasketball2.coins_tier4", "...", false, 1,24.99f));
        inappProdutcs.Add(new InAppProduct(i_t5, "com.melrotia.swipebasketball2.coins_tier5", "...", false, 1, 49.99f));
        inappProdutcs.Add(new InAppProduct(i_t6, "com.melrotia.swipebasketball2.coins_tier6", "...", false, 1, 89.99f));
        inappProdutcs.Add(new InAppProduct(i_t7, "com.melrotia.swipebasketball2.lifes_limit", "...", true, 1, 1.99f));
        inappProdutcs.Add(new InAppProduct(i_t8, "com.melrotia.swipebasketball2.lifes_limit2", "...", true, 1, 1.99f));
        inappProdutcs.Add(new InAppProduct(i_t9, "com.melrotia.swipebasketball2.lifes_limit3", "...", true, 1, 1.99f));
        inappProdutcs.Add(new InAppProduct(i_t10, "com.melrotia.swipebasketball2.lifes_limit4", "...", true, 1,1.99f));
        inappProdutcs.Add(new InAppProduct(i_t11, "com.melrotia.swipebasketball2.diamond_player", "...", false, 1,4.99f));
        if (inappProdutcs.Count > 0)
            Init(inappProdutcs);
    }

    protected override void RequestPurchaseNative(string name)
    {
        base.RequestPurchaseNative(name);
    }

    protected override void RequestRestoreNative(bool auto = false)
    {
        base.RequestRestoreNative(auto);
    }

    void AwardProduct(InAppProduct product)
    {
        if (product == null) return;
        if (product.id == i_t1 || product.id == i_t2 || product.id == i_t3 || product.id == i_t4 || product.id == i_t5 ||product.id == i_t6)
        {
            UIGenericPopup.Instance.HideShop();
        }
        if (product.id == i_t1)
            God.store.awardCurrency(true, n_tier_1_coins);
        if (product.id == i_t2)
            God.store.awardCurrency(true, n_tier_2_coins);
        if (product.id == i_t3)
            God.store.awardCurrency(true, n_tier_3_coins);
        if (product.id == i_t4)
            God.store.awardCurrency(true, n_tier_4_coins);
        if (product.id == i_t5)
            God.store.awardCurrency(true, n_tier_5_coins);
        if (product.id == i_t6)
            God.store.awardCurrency(true, n_tier_6_coins);

        if (product.id == i_t7 || product.id == i_t8 || product.id == i_t9 || product.id == i_t10)
        {
			// The lives upgrade applies only while item 4's quantity is below 4. maxLifes then
			// becomes startingLifes plus 5 per purchase, plus 5 past world 2 and 5 more past world
			// 5. For example, with startingLifes 5, a second purchase in world 4 gives 5 + 10 + 5
			// = 20.
			if (God.usuari.Items[4].Quantity < 4)
			{
                sessionLifesPurchaseAcknoleged++; 
				God.usuari.Items[4].Quantity = sessionLifesPurchaseAcknoleged;
				God.maxLifes = God.startingLifes + (5 * ((God.usuari.Items[4].Quantity <= 4) ? (int)(God.usuari.Items[4].Quantity) : 4));
				int world = 0, mission = 1;
				God.instance.GetPlayerCurrentWorldAndMission(ref world, ref mission);
				if (world > 2)
					God.maxLifes += 5;
				if (world > 5)
					God.maxLifes += 5;
				Tracker.trackStore("Consumables", "Refill-Lifes",(long)(product.price_euros*100));
			}
        }

        if (product.id == i_t11)
        {
            // Places the drafted player in the first empty slot of the five team positions, then
            // raises teamLevel by one when it is not above that slot index.
            int freeSlot = -1;
            for (int i=0;i<5;i++)
            {
                if (God.usuari.userTeam.players[i] == null)
                {
                    freeSlot = i;
                    break;
                }
            }
            God.usuari.userTeam.players[freeSlot] = UILegendaryDraft.chosenPlayer;
            if (God.usuari.userTeam.teamLevel <= freeSlot)
                God.usuari.userTeam.teamLevel++;
            God.gameStates.saveUser();
            God.UIActual.GetComponent<UIHome>().uiLegendaryDraft.hidePossibleBuys();
            God.UIActual.GetComponent<UIHome>().animBody.SetTrigger("FromLegendaryDraft");
            God.UIActual.GetComponent<UIHome>().animFooter.SetTrigger("FromLegendaryDraft");
            God.UIActual.GetComponent<UIHome>().uiTeamManager.showMyTeam();
            God.logros.CompletarLogro(Logros.TheLegend);
            // DreamTeam is granted when the team count reaches five after this addition.
            if (God.GetNumPlayers() == 5)
            {
                God.logros.CompletarLogro(Logros.DreamTeam);    
            }
            Tracker.trackTeamManager("BuyChar", "Legendary", StoreValues.PURCHASE_LEGENDARY.val);
            Tracker.trackTeamManager("BuyLegendary", UILegendaryDraft.chosenPlayer.avatar.name, StoreValues.PURCHASE_LEGENDARY.val);
            Tracker.trackTeamManager("Char-" + God.usuari.userTeam.countPlayers(), "Legendary", StoreValues.PURCHASE_LEGENDARY.val);
        }
		else 
		{
			// Every product other than the legendary player notifies currency listeners and saves
			// cloud state, including the lives products.
			if (eventCurrencyShouldUpdate != null)
			eventCurrencyShouldUpdate();
		Keys.SaveCloudState();
		}
    }

    protected override void eventPricesRetrieved()
    {
        if (eventPricesShoulUpdate != null)
            eventPricesShoulUpdate();
    }

    protected override void eventPurchaseCompleted(InAppProduct product)
    {
        AwardProduct(product);
        String connect = "BuyChar";
        if (product.name_id.Contains("coins")) 
        {
            connect = "Coins";
        }
        if (product.name_id.Contains("maxlifes"))
        {
            connect = "Store";
        }
        // Logs the short name found at products_name[product.id] and the price in euros scaled by
        // 100 and truncated to a whole number.
        Tracker.trackIAPs("Complete", products_name[product.id], (long)(product.price_euros * 100));
    }


    /// <summary>
    /// Restores ignore products that match no name_id and otherwise grant the same rewards as a new
    /// purchase.
    /// </summary>
    protected override void eventRestoreCompleted(InAppProduct product)
    {
        if (product == null)
            return;
        AwardProduct(product);
    }

    protected override void eventPurchaseCancelled(InAppProduct prod)
    {
        if (prod != null)
            Tracker.trackIAPs("Cancel", products_name[prod.id],0);
    }

    protected override void eventPurchaseError(InAppProduct prod)
    {
        if (prod != null)
            Tracker.trackIAPs("Error", products_name[prod.id], 0);
    }
}

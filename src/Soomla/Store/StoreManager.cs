/*
 * Keeps a single persistent instance that subscribes to Soomla store events and initializes the
 * store with the StoreCthulhuAssets catalog. Buy and restore requests go through StoreInventory
 * and SoomlaStore, and each result is shown by finding the object named "UIManager" at that
 * moment. When the store finishes initializing, and after any item purchase,
 * GameData.instance.removeAdsWasPurchased is refreshed from the no-ads item's inventory balance.
 */
using UnityEngine;
using Soomla;
using UnityEngine.UI;
using Soomla.Store;
using System.Collections.Generic;

namespace Soomla.Store
{
public class StoreManager : MonoBehaviour {

    public static StoreManager instance = null;

    void Awake()
    {
        // The first instance survives scene loads; a later duplicate removes only its own
        // component and leaves its GameObject in place.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(this);
        }
    }

    void Start()
    {
    	// Create event handler
		StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
		// The handlers are attached before Initialize, so the store-initialized event is caught
		// when initialization raises it.
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnMarketPurchase += onMarketPurchase;	
		StoreEvents.OnItemPurchased += onItemPurchased;
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
		
		// Initialize SOOMLA/Unity Store
		SoomlaStore.Initialize(new StoreCthulhuAssets());
    }

    public void PurchaseProduct()
    {
        try
        {
            StoreInventory.BuyItem(StoreCthulhuAssets.NO_ADS_LIFETIME_PRODUCT_ID);
            // The waiting panel appears only when BuyItem returns without throwing; an exception
            // shows the failure panel instead.
            GameObject.Find("UIManager").GetComponent <UIManager>().ShowWaitingForConnectionPanel();
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.Log("SOOMLA/UNITY " + e.Message);
            GameObject.Find("UIManager").GetComponent<UIManager>().ShowPurchaseFailedPanel();
        }
	}

    public bool CheckIfProductWasPurchased(string producId)
    {       
        // A balance of at least one unit counts as owned; zero means not purchased.
        if (StoreInventory.GetItemBalance(producId) >= 1)
        {
            Debug.Log(producId + " is purchased");
            return true;
        }else
        {
            Debug.Log(producId + " is not purchased");
            return false;
        }
    }

    public void RestorePurchasedProducts()
    {
        try
        {
            UnityEngine.Debug.Log("transaction successful");
            SoomlaStore.RestoreTransactions();

            // The thanks panel appears whenever RestoreTransactions returns without throwing,
            // whether or not anything was restored.
            GameObject.Find("UIManager").GetComponent<UIManager>().ShowThanksForPurchasePanel();
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.Log("SOOMLA/UNITY " + e.Message);
        }
    }

    /** Event Handler **/
    public void onItemPurchaseStarted(PurchasableVirtualItem pvi) {
    }
    
    public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
    }
    
    public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
        GameObject.Find("UIManager").GetComponent<UIManager>().ShowPurchaseFailedPanel();
    }
    
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)  {

    }
    
    public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
        // Any purchased item triggers a recheck of the no-ads balance specifically; the thanks
        // panel is held back during a first run.
        GameData.instance.removeAdsWasPurchased = CheckIfProductWasPurchased(StoreCthulhuAssets.NO_ADS_LIFETIME_PRODUCT_ID);

        if (!GameData.instance.isFirstTime)
        {
            GameObject.Find("UIManager").GetComponent<UIManager>().ShowThanksForPurchasePanel();
        }
    }
    
    public void onSoomlaStoreInitialized() {
        GameData.instance.removeAdsWasPurchased = CheckIfProductWasPurchased(StoreCthulhuAssets.NO_ADS_LIFETIME_PRODUCT_ID);
    }
    
    public void onUnexpectedStoreError(int errorCode)  {
        // Only logs the numeric error code; no panel is shown.
        SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
    }
}
}

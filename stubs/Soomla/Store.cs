// Stand-in for the billing store (Soomla, Soomla.Store). Nothing can be paid here: the store keeps
// the assets given to Initialize; buying a known item fires the purchase-started events and, a
// moment later on the game's clock, answers unpaid (OnMarketPurchaseCancelled); buying an unknown
// one throws. An item's balance is 0 unless a test gives it; there is nothing to restore.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
    public static class SoomlaUtils
    {
        public static void LogError(string tag, string message)
        {
            Console.WriteLine("[store] " + tag + ": " + message);
        }
    }
}

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public class PurchasableVirtualItem
    {
        public readonly string ItemId;

        public PurchasableVirtualItem(string itemId)
        {
            ItemId = itemId;
        }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string itemId) : base(itemId)
        {
        }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(itemId)
        {
        }
    }

    public class PurchaseWithMarket
    {
        public PurchaseWithMarket(string productId, double price)
        {
        }
    }

    public class VirtualCurrency
    {
    }

    public class VirtualCurrencyPack
    {
    }

    public class VirtualCategory
    {
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action OnSoomlaStoreInitialized;
        public static Action<int> OnUnexpectedStoreError;
    }

    public static class SoomlaStore
    {
        internal static IStoreAssets assets;

        public static void Initialize(IStoreAssets storeAssets)
        {
            assets = storeAssets;
            Console.WriteLine("[store] initialized");
            if (StoreEvents.OnSoomlaStoreInitialized != null) StoreEvents.OnSoomlaStoreInitialized();
        }

        public static void RestoreTransactions()
        {
            Console.WriteLine("[store] restore: nothing to restore");
        }

        // A new start of the game: no assets, no handlers, no items.
        internal static void Reset()
        {
            assets = null;
            StoreInventory.balances.Clear();
            StoreEvents.OnItemPurchaseStarted = StoreEvents.OnMarketPurchaseStarted = StoreEvents.OnMarketPurchaseCancelled = null;
            StoreEvents.OnMarketPurchase = null;
            StoreEvents.OnItemPurchased = null;
            StoreEvents.OnSoomlaStoreInitialized = null;
            StoreEvents.OnUnexpectedStoreError = null;
        }
    }

    public static class StoreInventory
    {
        internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = null;
            if (SoomlaStore.assets != null)
            {
                foreach (VirtualGood good in SoomlaStore.assets.GetGoods())
                {
                    if (good.ItemId == itemId) item = good;
                }
            }
            // An unknown id throws ArgumentException in this stub, whereas Soomla's StoreInventory
            // throws its own VirtualItemNotFoundException.
            if (item == null) throw new ArgumentException("no item " + itemId + " in the store");
            Console.WriteLine("[store] buy " + itemId);
            if (StoreEvents.OnItemPurchaseStarted != null) StoreEvents.OnItemPurchaseStarted(item);
            if (StoreEvents.OnMarketPurchaseStarted != null) StoreEvents.OnMarketPurchaseStarted(item);
            Engine.StartRoutine(AnswerUnpaid(item));
        }

        static IEnumerator AnswerUnpaid(PurchasableVirtualItem item)
        {
            yield return new WaitForSeconds(1);
            Console.WriteLine("[store] " + item.ItemId + ": not paid");
            if (StoreEvents.OnMarketPurchaseCancelled != null) StoreEvents.OnMarketPurchaseCancelled(item);
        }

        public static int GetItemBalance(string itemId)
        {
            int balance;
            return balances.TryGetValue(itemId, out balance) ? balance : 0;
        }

        // Only tests call this: the game never gives itself an item.
        public static void GiveItem(string itemId, int amount)
        {
            balances[itemId] = GetItemBalance(itemId) + amount;
        }
    }
}

// Stand-in for the Unibill in-app store plugin. No store is reached and the store answers unpaid:
// every purchase is refused, unless a test's own call lets the next one through.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Unibill
{
    public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

    public class PurchasableItem
    {
        public string Id { get; set; }
        public string name { get; set; }
        public override string ToString() { return Id; }
    }

    public class PurchaseEvent
    {
        public PurchasableItem PurchasedItem { get; internal set; }
        public string Receipt { get; internal set; }
    }

    public static class Unibiller
    {
        static readonly Dictionary<string, int> counts = new Dictionary<string, int>();
        /// <summary>For a test's own call: the next purchase goes through.</summary>
        public static bool AllowNextPurchase;

        public static event Action<UnibillState> onBillerReady;
        public static event Action<bool> onTransactionsRestored;
        public static event Action<PurchasableItem> onPurchaseCancelled;
        public static event Action<PurchasableItem> onPurchaseFailed;
        public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
        public static event Action<PurchasableItem> onPurchaseDeferred;
        public static event Action<PurchasableItem, int> onDownloadProgressedEvent;
        public static event Action<PurchasableItem, string> onDownloadFailedEvent;
        public static event Action<PurchasableItem, string> onDownloadCompletedEventString;

        public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

        static Unibiller()
        {
            Host.Resetting += () =>
            {
                counts.Clear();
                AllowNextPurchase = false;
                onBillerReady = null; onTransactionsRestored = null; onPurchaseCancelled = null;
                onPurchaseFailed = null; onPurchaseCompleteEvent = null; onPurchaseDeferred = null;
                onDownloadProgressedEvent = null; onDownloadFailedEvent = null; onDownloadCompletedEventString = null;
            };
        }

        /// <summary>Reads the inventory from Resources/unibillInventory.json, in file order.</summary>
        public static void Initialise(object unusedConfig)
        {
            var inventory = (TextAsset)Resources.Load("unibillInventory.json");
            AllPurchasableItems = JsonSerializer.Deserialize<PurchasableItem[]>(inventory.text,
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            // The biller is reported ready at once and always as SUCCESS here; the Unibill plugin
            // raises onBillerReady only after the platform store answers, possibly with errors.
            onBillerReady?.Invoke(UnibillState.SUCCESS);
        }

        public static int GetPurchaseCount(PurchasableItem item)
        {
            return counts.TryGetValue(item.Id, out int n) ? n : 0;
        }

        public static void initiatePurchase(PurchasableItem item, string payload)
        {
            if (!AllowNextPurchase)
            {
                Debug.Log("Store: purchase of " + item.Id + " refused (unpaid)");
                onPurchaseFailed?.Invoke(item);
                return;
            }
            AllowNextPurchase = false;
            counts[item.Id] = GetPurchaseCount(item) + 1;
            // The receipt is built from the item id here; the Unibill plugin passes on the receipt
            // the store issued.
            onPurchaseCompleteEvent?.Invoke(new PurchaseEvent { PurchasedItem = item, Receipt = "receipt-" + item.Id });
        }

        /// <summary>Raises the purchase event again for each item bought in this run.</summary>
        public static void restoreTransactions()
        {
            foreach (var item in AllPurchasableItems.Where(i => GetPurchaseCount(i) > 0))
                onPurchaseCompleteEvent?.Invoke(new PurchaseEvent { PurchasedItem = item, Receipt = "receipt-" + item.Id });
            onTransactionsRestored?.Invoke(true);
        }
    }
}

namespace Unibill.Impl
{
    public static class Util
    {
        public static string ReadAllText(string path) { return System.IO.File.ReadAllText(path); }
    }
}

// Stand-in for the app store's billing (the level offers and the daily offer): nothing is paid, so the
// store answers "unpaid" for every sku; only a test's own MarkPaid makes a sku paid on this device.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Billing
    {
        private class Device
        {
            public readonly HashSet<string> paid = new HashSet<string>();
        }

        public static bool IsPaid(string sku)
        {
            return StandinDevice.State<Device>().paid.Contains(sku);
        }

        /// <summary>Asks the store to buy the sku; onResult gets on the next frame whether it is paid.</summary>
        public static void Buy(string sku, Action<bool> onResult)
        {
            bool paid = IsPaid(sku);
            Debug.Log("Billing: buy " + sku + (paid ? ": paid" : ": not paid"));
            Engine.RunOnMainThread(() => onResult(paid));
        }

        /// <summary>Stand-in only, for tests: the player has paid for the sku on this device.</summary>
        public static void MarkPaid(string sku)
        {
            StandinDevice.State<Device>().paid.Add(sku);
        }

        /// <summary>The store's catalog: the price it shows for each sku it sells (the daily offer's packs).</summary>
        private static readonly Dictionary<string, string> prices = new Dictionary<string, string>
        {
            { "daily_offer_1", "$0.99" },
            { "daily_offer_2", "$1.99" },
            { "daily_offer_3", "$2.99" },
            { "daily_offer_unlock_all", "$9.99" }
        };

        /// <summary>The sku's price as the store shows it; empty for a sku the store does not sell.</summary>
        public static string Price(string sku)
        {
            string price;
            return prices.TryGetValue(sku, out price) ? price : string.Empty;
        }
    }
}

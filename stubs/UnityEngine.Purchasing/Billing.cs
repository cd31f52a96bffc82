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
    }
}

// Stand-in for the app store's billing: every purchase is declined unless a test made it pay.
using System;

namespace UnityEngine.Purchasing
{
    public static class BillingStore
    {
        private static bool s_PaysForTests;

        public static void Purchase(string productId, Action<bool, string> onResult)
        {
            Debug.Log("BillingStore: purchase " + productId + (s_PaysForTests ? " paid" : " declined"));
            if (s_PaysForTests)
            {
                onResult(true, null);
            }
            else
            {
                onResult(false, "PaymentDeclined");
            }
        }

        // Only tests call this.
        public static void SetPaysForTests(bool pays)
        {
            s_PaysForTests = pays;
        }
    }
}

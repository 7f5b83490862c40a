// Stand-in for Unity Analytics (UnityEngine.Analytics): each event is printed as one line `Analytics: Name {k=v, ...}`.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Returns nothing and sends nothing, whereas Unity's CustomEvent returns an
        /// AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var parts = new List<string>();
            foreach (var pair in eventData) parts.Add(pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            Console.WriteLine("Analytics: " + customEventName + " {" + string.Join(", ", parts) + "}");
        }

        public static void Transaction(string productId, decimal amount, string currency)
        {
            Console.WriteLine("Analytics: Transaction {productId=" + productId + ", amount="
                + amount.ToString(CultureInfo.InvariantCulture) + ", currency=" + currency + "}");
        }
    }
}

// Stand-in for the Tapjoy SDK (offerwall). There is no Tapjoy server: Connect always succeeds, and
// the offerwall's content and the currency it pays come from remote-settings.json through
// UnityEngine.RemoteSettings:
//   TapjoyOfferwallReady  (bool, default false)  a requested placement has content to show
//   TapjoyOfferwallReward (int, default 0)       currency the player earns when the content is shown
using System;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        private static bool s_Connected;

        // The amount of currency the player earned.
        public static event Action<int> OnEarnedCurrency;

        public static bool IsConnected { get { return s_Connected; } }

        public static void Connect()
        {
            s_Connected = true;
            Debug.Log("Tapjoy: connected");
        }

        internal static void EarnCurrency(int amount)
        {
            if (amount > 0 && OnEarnedCurrency != null)
            {
                OnEarnedCurrency(amount);
            }
        }
    }

    public class TJPlacement
    {
        private readonly string mName;
        private bool mContentRequested;

        private TJPlacement(string name)
        {
            mName = name;
        }

        public static TJPlacement CreatePlacement(string name)
        {
            return new TJPlacement(name);
        }

        public void RequestContent()
        {
            mContentRequested = Tapjoy.IsConnected;
        }

        public bool IsContentReady()
        {
            return mContentRequested && RemoteSettings.GetBool("TapjoyOfferwallReady", false);
        }

        public void ShowContent()
        {
            Debug.Log("Tapjoy: placement " + mName + " shown");
            Tapjoy.EarnCurrency(RemoteSettings.GetInt("TapjoyOfferwallReward", 0));
        }
    }
}

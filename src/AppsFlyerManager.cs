/*
    description: Communicates analytics to appsflyer
*/
using UnityEngine;
using System.Collections.Generic;

public class AppsFlyerManager : PersistentSingleton<AppsFlyerManager>
{
    /// <summary>
    /// Sets the key and app ID first, then calls init, which takes the key again along with the
    /// name string "AppsFlyerTrackerCallbacks".
    /// </summary>
    private void Start()
    {
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APPSFLYER_APP_ID");

        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY",
            "AppsFlyerTrackerCallbacks");
    }

    /// <summary>
    /// Sends the revenue and currency strings through unchanged and always reports a quantity of
    /// "1", so each call records one purchased item.
    /// </summary>
    public void TrackInAppPurchase(
        DefCashStoreItem cashStoreItemDef,
        string revenue,
        string currencyCode)
    {
        string content_type = string.Empty;
        // The flags are checked in order, so the first true one wins. An item with both
        // isDiamondPack and isTimeWarp set reports "diamond_pack", and an item with no flag set
        // falls through to "pack_or_bundle".
        if (cashStoreItemDef.isDiamondPack)
        {
            content_type = "diamond_pack";
        }
        else if (cashStoreItemDef.isPlayerStatMod)
        {
            content_type = "player_stat_mod";
        }
        else if (cashStoreItemDef.isTimeWarp)
        {
            content_type = "time_warp";
        }
        else
        {
            content_type = "pack_or_bundle";
        }

        AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string> {
            {"af_content_id", cashStoreItemDef.itemId},
            {"af_content_type", content_type},
            {"af_revenue", revenue},
            {"af_currency", currencyCode },
            {"af_quantity", "1"}
        });
    }

    /// <summary>
    /// The event carries one parameter, the provider name, under the key "ad_provider".
    /// </summary>
    public void TrackAdWatched(string adProviderName)
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("ad_provider", adProviderName);

        AppsFlyer.trackRichEvent("ad_watched", eventValue);
    }
}

/*
 * Turns game events into Unity Analytics custom events, each built from a dictionary that is
 * created once in InitDictionaries and refilled on every call. Most Log methods write prefixed
 * definition ids, caller values or snapshots of player totals from the PlayerDataManager singleton
 * into their own dictionary. They then pass it to Analytics.CustomEvent under a fixed or
 * per-planet event name, and LogInAppPurchase also records a transaction. Awake must run
 * InitDictionaries before any Log call, since the dictionaries are null until then. On start-up it
 * may also replay the ads-watched funnel in steps of ten when a player-data flag asks for it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsManager : PersistentSingleton<AnalyticsManager>
{
    /// <summary>
    /// One reusable payload per event type. InitDictionaries fills each with string.Empty
    /// placeholders, and each Log method overwrites every key its dictionary holds before sending,
    /// so no placeholder is ever sent. Values from the last call stay in the dictionary until the
    /// next call replaces them.
    /// </summary>
    Dictionary<string, object>  mRewardedAdBeginDictionary;
    Dictionary<string, object>  mRewardedAdReasonDictionary;
    Dictionary<string, object>  mSpecialAdOfferDictionary;
    Dictionary<string, object>  mAchievementCompleteDictionary;
    Dictionary<string, object>  mInAppPurchaseDictionary;
    Dictionary<string, object>  mDiamondBoostPurchaseDictionary;
    Dictionary<string, object>  mPrestigeStatsDictionary;
    Dictionary<string, object>  mPrestigeUnlockedStatsDictionary;
    Dictionary<string, object>  mPlanetCompletedDictionary;
    Dictionary<string, object>  mPlanetCompletedFirstTimeDictionary;
    Dictionary<string, object>  mPlanetProgressFunnelDictionary;
    Dictionary<string, object>  mBuildingSkippedDictionary;
    Dictionary<string, object>  mAdRewardSkippedDictionary;
    Dictionary<string, object>  mPayForDoubleFossilsOnBigBangDictionary;
    Dictionary<string, object>  mDiggerFunnelDictionary;
    Dictionary<string, object>  mAdsWatchedFunnelDictionary;
    Dictionary<string, object>  mBossFunnelDictionary;
    Dictionary<string, object>  mBossCompletedStatsDictionary;
    Dictionary<string, object>  mBossFailedStatsDictionary;
    Dictionary<string, object>  mHeroSkinPurchaseDictionary;
    Dictionary<string, object>  mRandomIapDialogPurchaseDictionary;
    Dictionary<string, object>  mRandomIapDialogPurchaseYesNoDictionary;

    public override void Awake()
    {
        base.Awake();
        // InitDictionaries has to run before the bulk replay below, because LogAdsWatchedFunnel
        // writes into mAdsWatchedFunnelDictionary, and indexing a dictionary that is still null
        // would throw.
        InitDictionaries();

        if (Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SUBMIT_BULK_ADS_WATCHED_ANALYTICS))
        {
            // The stored ADS_WATCHED stat is cast to int so it can bound the loop counter.
            int adsWatched = (int)Singleton<PlayerDataManager>.Instance.ReadStat(GameStatType.ADS_WATCHED);
            // Totals above 1000 skip the replay entirely, which caps it at 100 events. The flag is
            // still cleared below either way.
            if (adsWatched <= 1000)//pre-emptive safety precaution
            {
                // Sends one funnel event per full multiple of ten. A total of 35 logs 10, 20 and
                // 30, and a total under 10 logs nothing.
                for (int i = 10; i <= adsWatched; i += 10)
                {
                    LogAdsWatchedFunnel(i);
                }
            }

            // Clearing the flag means a later Awake skips the replay unless something sets the
            // flag again, whether or not any events were sent this time.
            Singleton<PlayerDataManager>.Instance.ClearFlag(FlagType.SUBMIT_BULK_ADS_WATCHED_ANALYTICS);
        }
    }

    /// <summary>
    /// The keys set here define what each event carries. Adding a value to an event means adding
    /// its key here and assigning it in the matching Log method, or the placeholder would stay in
    /// the payload.
    /// </summary>
    void InitDictionaries()
    {
        mRewardedAdBeginDictionary = new Dictionary<string, object>
        {
            { "AdType", string.Empty }
        };

        mRewardedAdReasonDictionary = new Dictionary<string, object>
        {
            { "AdReason", string.Empty }
        };

        mSpecialAdOfferDictionary = new Dictionary<string, object>
        {
            { "PlayerChoice", string.Empty }
        };

        mAchievementCompleteDictionary = new Dictionary<string, object>
        {
            { "AchievementDefId", string.Empty }
        };

        mInAppPurchaseDictionary = new Dictionary<string, object>
        {
            { "IapId", string.Empty }
        };

        mDiamondBoostPurchaseDictionary = new Dictionary<string, object>
        {
            { "DiamondBoostDefId", string.Empty }
        };

        mPrestigeStatsDictionary = new Dictionary<string, object>
        {
            { "NormalGroundLayersDestroyed", string.Empty },
            { "ObsidianLayersDestroyed", string.Empty },
            { "NumTaps", string.Empty }
        };

        mPrestigeUnlockedStatsDictionary = new Dictionary<string, object>
        {
            { "CurFossils", string.Empty },
            { "TotalTaps", string.Empty },
            { "AdsWatched", string.Empty },
            { "DiamondsEarned", string.Empty },
            { "DiamondsSpent", string.Empty },
            { "PlayTimeMinutes", string.Empty }
        };

        mPlanetCompletedDictionary = new Dictionary<string, object>
        {
            { "PlanetDefId", string.Empty }
        };

        mPlanetCompletedFirstTimeDictionary = new Dictionary<string, object>
        {
            { "PlanetDefId", string.Empty },
            { "CurFossils", string.Empty },
            { "FossilsSpent", string.Empty },
            { "DiamondsSpent", string.Empty },
            { "CurDiamonds", string.Empty },
            { "TotalTaps", string.Empty },
            { "LayersDestroyed", string.Empty },
            { "BigBangs", string.Empty },
            { "AdsWatched", string.Empty },
            { "PlayTimeMinutes", string.Empty }
        };

        mPlanetProgressFunnelDictionary = new Dictionary<string, object>
        {
            { "PercentComplete", string.Empty }
        };

        mBuildingSkippedDictionary = new Dictionary<string, object>
        {
            { "BuildingDefId", string.Empty },
            { "DiamondsPaid", string.Empty },
            { "LevelSkipped", string.Empty },
            { "AdsWatched", string.Empty }
        };

        mAdRewardSkippedDictionary = new Dictionary<string, object>
        {
            { "AdRewardDefId", string.Empty },
            { "DiamondsPaid", string.Empty },
            { "AdsWatched", string.Empty }
        };

        mPayForDoubleFossilsOnBigBangDictionary = new Dictionary<string, object>
        {
            { "DiamondsPaid", string.Empty },
            { "BaseFossils", string.Empty }
        };

        mDiggerFunnelDictionary = new Dictionary<string, object>
        {
            { "DiggerDefId", string.Empty }
        };

        mAdsWatchedFunnelDictionary = new Dictionary<string, object>
        {
            { "AdsWatched", string.Empty }
        };

        mBossFunnelDictionary = new Dictionary<string, object>
        {
            { "BossDefId", string.Empty }
        };

        mBossCompletedStatsDictionary = new Dictionary<string, object>
        {
            { "BossDefId", string.Empty },
            { "Rubies", string.Empty },
            { "CurFossils", string.Empty },
            { "FossilsSpent", string.Empty },
            { "DiamondsSpent", string.Empty },
            { "CurDiamonds", string.Empty },
            { "LayersDestroyed", string.Empty },
            { "BigBangs", string.Empty },
            { "AdsWatched", string.Empty },
            { "DurationHours", string.Empty }
        };

        mBossFailedStatsDictionary = new Dictionary<string, object>
        {
            { "BossDefId", string.Empty },
            { "Rubies", string.Empty },
            { "CurFossils", string.Empty },
            { "FossilsSpent", string.Empty },
            { "DiamondsSpent", string.Empty },
            { "CurDiamonds", string.Empty },
            { "LayersDestroyed", string.Empty },
            { "BigBangs", string.Empty },
            { "AdsWatched", string.Empty },
            { "PlayTimeMinutes", string.Empty }
        };

        mHeroSkinPurchaseDictionary = new Dictionary<string, object>
        {
            { "HeroSkinDefId", string.Empty }
        };

        mRandomIapDialogPurchaseDictionary = new Dictionary<string, object>
        {
            { "CashStoreItemDefId", string.Empty },
            { "PackName", string.Empty }
        };

        mRandomIapDialogPurchaseYesNoDictionary = new Dictionary<string, object>
        {
            { "WasPurchased", string.Empty },
            { "WasPurchasedByItem", string.Empty }
        };
    }

    public void LogRewardedAdBegin(RewardedAdType rewardedAdType)
    {
        // The enum's ToString gives the member name, so the event carries readable text rather
        // than a number.
        mRewardedAdBeginDictionary[ "AdType" ] = rewardedAdType.ToString();
        Analytics.CustomEvent( "RewardedAdBegin", mRewardedAdBeginDictionary );
    }

    public void LogRewardedAdReason(RewardedAdReason rewardedAdReason)
    {
        mRewardedAdReasonDictionary[ "AdReason" ] = rewardedAdReason.ToString();
        Analytics.CustomEvent( "RewardedAdReason", mRewardedAdReasonDictionary );
    }

    public void LogSpecialAdOffer(DefAdOffer adOfferDef, bool playerAccepted)
    {
        // Joins the offer id with the bool, whose ToString is True or False. Offer 5 accepted
        // gives 5_True.
        mSpecialAdOfferDictionary[ "PlayerChoice" ] = adOfferDef.defId + "_" + playerAccepted;
        Analytics.CustomEvent( "SpecialAdOffer", mSpecialAdOfferDictionary );
    }

    public void LogAchievementComplete(DefAchievement achievementDef)
    {
        // Adding a char to the id string concatenates rather than adding numerically, because the
        // right operand is already a string. defId 7 gives A7. The same pattern produces the P, B
        // and L prefixes further down.
        mAchievementCompleteDictionary[ "AchievementDefId" ] = 'A' + achievementDef.defId.ToString();
        Analytics.CustomEvent( "AchievementComplete", mAchievementCompleteDictionary );
    }

    public void LogInAppPurchase(DefCashStoreItem cashStoreItemDef, string storeItemId, decimal amount, string currencyCode)
    {
        // The same one-key payload is sent under two event names. A separate transaction is then
        // recorded with the store product id, price and currency code, passed through unchanged.
        mInAppPurchaseDictionary[ "IapId" ] = "ID" + cashStoreItemDef.defId.ToString();
        Analytics.CustomEvent( "InAppPurchaseAll", mInAppPurchaseDictionary );
        Analytics.CustomEvent( "InAppPurchaseGooglePlay", mInAppPurchaseDictionary );
        Analytics.Transaction( storeItemId, amount, currencyCode );
    }

    public void LogDiamondBoostPurchaseComplete(DefDiamondBoost diamondBoostDef)
    {
        // Uses a two-letter DB prefix, so diamond boost 3 is sent as DB3.
        mDiamondBoostPurchaseDictionary[ "DiamondBoostDefId" ] = "DB" + diamondBoostDef.defId.ToString();
        Analytics.CustomEvent( "DiamondBoostPurchase", mDiamondBoostPurchaseDictionary );
    }

    public void LogPlayerPrestiged()
    {
        // Snapshots the three current-game counters at the moment of prestiging. The values are
        // stored as ReadStat returns them, not converted to strings.
        PlayerDataManager playerDataManager = Singleton<PlayerDataManager>.Instance;

        mPrestigeStatsDictionary[ "NormalGroundLayersDestroyed" ] = playerDataManager.ReadStat( GameStatType.CUR_GAME_NORMAL_GROUND_LAYERS_DESTROYED );
        mPrestigeStatsDictionary[ "ObsidianLayersDestroyed" ] = playerDataManager.ReadStat( GameStatType.CUR_GAME_OBSIDIAN_LAYERS_DESTROYED );
        mPrestigeStatsDictionary[ "NumTaps" ] = playerDataManager.ReadStat( GameStatType.CUR_GAME_TAPS );

        Analytics.CustomEvent( "PrestigeStats", mPrestigeStatsDictionary );
    }

    public void LogPrestigeUnlocked()
    {
        // Reads lifetime totals plus the current fossil balance at the moment prestige unlocks.
        mPrestigeUnlockedStatsDictionary[ "CurFossils" ] = Singleton<PlayerDataManager>.Instance.curFossils;
        mPrestigeUnlockedStatsDictionary[ "TotalTaps" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.TAPS );
        mPrestigeUnlockedStatsDictionary[ "AdsWatched" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.ADS_WATCHED );
        mPrestigeUnlockedStatsDictionary[ "DiamondsEarned" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.DIAMONDS_EARNED );
        mPrestigeUnlockedStatsDictionary[ "DiamondsSpent" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.DIAMONDS_SPENT );
        // Play time is divided by 60 and rounded with Math.Round's default to-even rule. 5430
        // becomes 90.5 and rounds to 90, while 5490 gives 91.5 and rounds to 92.
        mPrestigeUnlockedStatsDictionary[ "PlayTimeMinutes" ] = System.Math.Round( Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.PLAY_TIME ) / 60.0 );

        Analytics.CustomEvent( "PrestigeUnlocked", mPrestigeUnlockedStatsDictionary );
    }

    public void LogPlanetComplete(DefPlanet planetDef)
    {
        mPlanetCompletedDictionary[ "PlanetDefId" ] = 'P' + planetDef.defId.ToString();
        Analytics.CustomEvent( "PlanetComplete", mPlanetCompletedDictionary );
    }

    public void LogPlanetCompleteFirstTime(DefPlanet planetDef)
    {
        // Fills a ten-value snapshot of balances and lifetime stats, then picks the event name
        // from the planet id.
        mPlanetCompletedFirstTimeDictionary[ "PlanetDefId" ] = 'P' + planetDef.defId.ToString();
        mPlanetCompletedFirstTimeDictionary[ "CurFossils" ] = Singleton<PlayerDataManager>.Instance.curFossils;
        mPlanetCompletedFirstTimeDictionary[ "FossilsSpent" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.FOSSILS_SPENT );
        mPlanetCompletedFirstTimeDictionary[ "DiamondsSpent" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.DIAMONDS_SPENT );
        mPlanetCompletedFirstTimeDictionary[ "CurDiamonds" ] = Singleton<PlayerDataManager>.Instance.curDiamonds;
        mPlanetCompletedFirstTimeDictionary[ "TotalTaps" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.TAPS );
        mPlanetCompletedFirstTimeDictionary[ "LayersDestroyed" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.TOTAL_GROUND_LAYERS_DESTROYED );
        mPlanetCompletedFirstTimeDictionary[ "BigBangs" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.NUM_TIMES_PRESTIGED );
        mPlanetCompletedFirstTimeDictionary[ "AdsWatched" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.ADS_WATCHED );
        mPlanetCompletedFirstTimeDictionary[ "PlayTimeMinutes" ] = System.Math.Round( Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.PLAY_TIME ) / 60.0 );

        // Planet 0 keeps the plain PlanetCompleteFirstTime name. Any other id is placed in the
        // name, so planet 3 sends Planet3CompleteFirstTime with the same payload.
        if (planetDef.defId == 0)
        {
            Analytics.CustomEvent( "PlanetCompleteFirstTime", mPlanetCompletedFirstTimeDictionary );
        }
        else
        {
            string analyticsKey = string.Format( "Planet{0}CompleteFirstTime", planetDef.defId );
            Analytics.CustomEvent( analyticsKey, mPlanetCompletedFirstTimeDictionary );
        }
    }

    public void LogPlanetPercentCompleteFunnel(DefPlanet planetDef, int percentComplete)
    {
        // The percentage is sent as the int given, with no range check. Planet 2 at 50 sends
        // Planet2PercentComplete with PercentComplete 50.
        mPlanetProgressFunnelDictionary[ "PercentComplete" ] = percentComplete;

        string analyticsKey = string.Format( "Planet{0}PercentComplete", planetDef.defId );
        Analytics.CustomEvent( analyticsKey, mPlanetProgressFunnelDictionary );
    }

    public void LogBuildingPaidToSkip(DefBuilding buildingDef, int diamondsPaid, int levelSkipped)
    {
        // Records what the player paid to skip a building level, along with their lifetime ad
        // count at that moment.
        mBuildingSkippedDictionary[ "BuildingDefId" ] = 'B' + buildingDef.defId.ToString();
        mBuildingSkippedDictionary[ "DiamondsPaid" ] = diamondsPaid;
        mBuildingSkippedDictionary[ "LevelSkipped" ] = levelSkipped;
        mBuildingSkippedDictionary[ "AdsWatched" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.ADS_WATCHED );

        Analytics.CustomEvent( "BuildingSkipped", mBuildingSkippedDictionary );
    }

    public void LogAdRewardPaidToSkip(DefAdReward adRewardDef, int diamondsPaid)
    {
        // The AR prefix turns ad reward 4 into AR4.
        mAdRewardSkippedDictionary[ "AdRewardDefId" ] = "AR" + adRewardDef.defId.ToString();
        mAdRewardSkippedDictionary[ "DiamondsPaid" ] = diamondsPaid;
        mAdRewardSkippedDictionary[ "AdsWatched" ] = Singleton<PlayerDataManager>.Instance.ReadStat( GameStatType.ADS_WATCHED );

        Analytics.CustomEvent( "AdRewardSkipped", mAdRewardSkippedDictionary );
    }

    public void LogPayForDoubleFossilsOnBigBang(int diamondsPaid, double baseFossils)
    {
        // The diamonds paid and baseFossils go in as passed, the fossils as an unrounded double.
        mPayForDoubleFossilsOnBigBangDictionary[ "DiamondsPaid" ] = diamondsPaid;
        mPayForDoubleFossilsOnBigBangDictionary[ "BaseFossils" ] = baseFossils;

        Analytics.CustomEvent( "DoubleFossilsBigBang", mPayForDoubleFossilsOnBigBangDictionary );
    }

    public void LogDiggerPurchaseFunnel(DefDigger diggerDef)
    {
        // Unlike the other id fields, the digger id goes in without a prefix or string conversion.
        mDiggerFunnelDictionary[ "DiggerDefId" ] = diggerDef.defId;

        Analytics.CustomEvent( "DiggerPurchased", mDiggerFunnelDictionary );
    }

    public void LogAdsWatchedFunnel(int adsWatched)
    {
        // Also called from Awake during the bulk replay, so it must keep relying only on what
        // InitDictionaries sets up.
        mAdsWatchedFunnelDictionary[ "AdsWatched" ] = adsWatched;
        Analytics.CustomEvent( "AdWatchedFunnel", mAdsWatchedFunnelDictionary );
    }

    public void LogBossFunnel(DefBoss bossDef, int valueToSubmit)
    {
        // The value sent under the BossDefId key is valueToSubmit exactly as the caller gives it,
        // not a value read from bossDef.
        mBossFunnelDictionary[ "BossDefId" ] = valueToSubmit;
        Analytics.CustomEvent( "BossFunnel", mBossFunnelDictionary );
    }

    public void LogBossCompleted(DefBoss bossDef, float durationHours)
    {
        // Sends the caller's durationHours where LogBossFailed sends rounded play minutes. The
        // other nine keys are filled the same way in both events.
        PlayerDataManager playerDataManager = Singleton<PlayerDataManager>.Instance;

        mBossCompletedStatsDictionary[ "BossDefId" ] = 'L' + bossDef.defId.ToString();
        mBossCompletedStatsDictionary[ "Rubies" ] = playerDataManager.curRubies;
        mBossCompletedStatsDictionary[ "CurFossils" ] = playerDataManager.curFossils;
        mBossCompletedStatsDictionary[ "FossilsSpent" ] = playerDataManager.ReadStat( GameStatType.FOSSILS_SPENT );
        mBossCompletedStatsDictionary[ "DiamondsSpent" ] = playerDataManager.ReadStat( GameStatType.DIAMONDS_SPENT );
        mBossCompletedStatsDictionary[ "CurDiamonds" ] = playerDataManager.curDiamonds;
        mBossCompletedStatsDictionary[ "LayersDestroyed" ] = playerDataManager.ReadStat( GameStatType.TOTAL_GROUND_LAYERS_DESTROYED );
        mBossCompletedStatsDictionary[ "BigBangs" ] = playerDataManager.ReadStat( GameStatType.NUM_TIMES_PRESTIGED );
        mBossCompletedStatsDictionary[ "AdsWatched" ] = playerDataManager.ReadStat( GameStatType.ADS_WATCHED );
        mBossCompletedStatsDictionary[ "DurationHours" ] = durationHours;

        Analytics.CustomEvent( "BossCompletedStatsNew", mBossCompletedStatsDictionary );
    }

    public void LogBossFailed(DefBoss bossDef)
    {
        PlayerDataManager playerDataManager = Singleton<PlayerDataManager>.Instance;

        // Same snapshot as LogBossCompleted, except PlayTimeMinutes is derived from total play
        // time exactly as in LogPrestigeUnlocked.
        mBossFailedStatsDictionary[ "BossDefId" ] = 'L' + bossDef.defId.ToString();
        mBossFailedStatsDictionary[ "Rubies" ] = playerDataManager.curRubies;
        mBossFailedStatsDictionary[ "CurFossils" ] = playerDataManager.curFossils;
        mBossFailedStatsDictionary[ "FossilsSpent" ] = playerDataManager.ReadStat( GameStatType.FOSSILS_SPENT );
        mBossFailedStatsDictionary[ "DiamondsSpent" ] = playerDataManager.ReadStat( GameStatType.DIAMONDS_SPENT );
        mBossFailedStatsDictionary[ "CurDiamonds" ] = playerDataManager.curDiamonds;
        mBossFailedStatsDictionary[ "LayersDestroyed" ] = playerDataManager.ReadStat( GameStatType.TOTAL_GROUND_LAYERS_DESTROYED );
        mBossFailedStatsDictionary[ "BigBangs" ] = playerDataManager.ReadStat( GameStatType.NUM_TIMES_PRESTIGED );
        mBossFailedStatsDictionary[ "AdsWatched" ] = playerDataManager.ReadStat( GameStatType.ADS_WATCHED );
        mBossFailedStatsDictionary[ "PlayTimeMinutes" ] = System.Math.Round( playerDataManager.ReadStat( GameStatType.PLAY_TIME ) / 60.0 );

        Analytics.CustomEvent( "BossFailedStats", mBossFailedStatsDictionary );
    }

    public void LogHeroSkinPurchaseComplete(DefHeroSkin heroSkinDef)
    {
        // The HS prefix turns skin 2 into HS2.
        mHeroSkinPurchaseDictionary[ "HeroSkinDefId" ] = "HS" + heroSkinDef.defId.ToString();
        Analytics.CustomEvent( "HeroSkinPurchase", mHeroSkinPurchaseDictionary );
    }

    public void LogRandomIapDialogPurchase(DefCashStoreItem cashStoreItemDef)
    {
        // The id gets a CS prefix, and PackName comes straight from the item's analyticsName.
        mRandomIapDialogPurchaseDictionary[ "CashStoreItemDefId" ] = "CS" + cashStoreItemDef.defId.ToString();
        mRandomIapDialogPurchaseDictionary[ "PackName" ] = cashStoreItemDef.analyticsName;

        Analytics.CustomEvent( "RandomIapDialogPurchase", mRandomIapDialogPurchaseDictionary );
    }

    public void LogRandomIapDialogPurchaseYesNo(DefCashStoreItem cashStoreItemDef)
    {
        // Purchase state comes from the item's stored purchase count, so any earlier purchase of
        // the item counts as Yes. WasPurchasedByItem joins the pack name with the answer: a pack
        // named Starter that was already bought gives Starter_Yes.
        bool wasPurchased = cashStoreItemDef.cashStoreItemData.numPurchased > 0;
        mRandomIapDialogPurchaseYesNoDictionary[ "WasPurchased" ] = wasPurchased ? "Yes" : "No";
        mRandomIapDialogPurchaseYesNoDictionary[ "WasPurchasedByItem" ] = cashStoreItemDef.analyticsName + '_' + (wasPurchased ? "Yes" : "No");

        Analytics.CustomEvent( "RandomIapDialogShown", mRandomIapDialogPurchaseYesNoDictionary );
    }
}//end of class

/*
 * Chooses and plays rewarded video ads from Unity Ads or AdGem and applies the outcome. Init
 * starts the SDKs and builds priority tiers of weighted ad types. PlayIncentivizedVideo walks the
 * tiers in order, draws types by weight and plays the first one that is ready. Audio is paused
 * while an ad shows. The SDK result handlers and the manual and no-ads paths all end in
 * AdFinished, which on reward updates stats, analytics and the ad reward track, then calls the
 * stored callback once and clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using AdGemUnity;

public class AdMediationManagerMobile : IAdMediationManager {
    private const string APPSFLYER_AD_PROVIDER_NAME_UNITY   = "unity";
    private const string APPSFLYER_AD_PROVIDER_NAME_ADGEM   = "adgem";

    public delegate void RewardedVideoWatched();
    public static event RewardedVideoWatched OnRewardedVideoWatched;

    /// <summary>
    /// One candidate in a tier; weightedChance is relative to the other entries of the same tier,
    /// not a share of a fixed total.
    /// </summary>
    public class AdTypePriorityPair {
        public RewardedAdType adType;
        public int weightedChance;

        public AdTypePriorityPair(RewardedAdType adType, int weightedChance) {
            this.adType = adType;
            this.weightedChance = weightedChance;
        }
    }


    /// <summary>
    /// The outer list holds tiers tried in order; each inner list holds the weighted candidates of
    /// that tier.
    /// </summary>
    List<List<AdTypePriorityPair>> mAdTypePriorities;
    Dictionary<RewardedAdType, bool> mAdTypeAllowed;

    private string gameId = "1077411";
    private int adGemAppId = 159;

    string mUnityAdsZone = "rewardedVideo";

    /// <summary>
    /// Held from the start of a request until its completion. AdFinished invokes it once and nulls
    /// it, so a later completion with no new request calls nothing.
    /// </summary>
    System.Action<bool> mOnAdFinishedCallback;
    /// <summary>
    /// Reset to false at the start of each weighted request, so an ad that is skipped or fails
    /// reports no reward.
    /// </summary>
    bool mGiveReward;

    public void OnEnable() {
    }
    
    public void OnDisable() {
    }

    void HandleRewardVideoDownloadCompleted() {
    }

    /// <summary>
    /// AdGem completion counts as rewarded and cancellation as not rewarded; both resume audio and
    /// finish with the AdGem provider name.
    /// </summary>
    void HandleRewardVideoFinishedPlaying() {
        mGiveReward = true;
        UnmuteAudio();
        AdFinished(mGiveReward, APPSFLYER_AD_PROVIDER_NAME_ADGEM);
    }

    void HandleRewardVideoCanceled() {
        mGiveReward = false;
        UnmuteAudio();
        AdFinished(mGiveReward, APPSFLYER_AD_PROVIDER_NAME_ADGEM);
    }

    void HandleRemoteSettingsUpdated() {
    }

    /// <summary>
    /// Unity Ads starts only on supported platforms, and the AdGem session starts only when the
    /// Tapjoy offerwall is not in use. The tiers are then built with Unity Ads alone.
    /// </summary>
    public void Init() {
        if (Advertisement.isSupported) { 
            Advertisement.Initialize(gameId);
        }

        if(!Helpers.useTapjoyOfferwall) {
            AdGem.startSession(adGemAppId, false, false, true);
        }

        AssignAdTypePriorities();
    }

    /// <summary>
    /// Default layout is one tier where Unity Ads holds the whole weight of 100, and AdGem is
    /// marked not allowed.
    /// </summary>
    void AssignAdTypePriorities() {
        mAdTypeAllowed = new Dictionary<RewardedAdType, bool>();
        mAdTypeAllowed.Add(RewardedAdType.UnityAds, true);
        mAdTypeAllowed.Add(RewardedAdType.AdGem, false);

        mAdTypePriorities = new List<List<AdTypePriorityPair>>();

        // A single tier.
        mAdTypePriorities.Add(new List<AdTypePriorityPair>() {
            new AdTypePriorityPair(RewardedAdType.UnityAds, 100)
        });
    }

    /// <summary>
    /// Builds the same single-tier layout from remote settings. Negative values clamp to 0, AdGem
    /// is forced to 0 when Tapjoy is in use, and if both weights end at 0, Unity Ads gets 100, so
    /// the tier is never empty. For example, settings 70 and 30 give UnityAds 70 and AdGem 30;
    /// settings -5 and 0 give UnityAds 100 alone.
    /// </summary>
    void InitAdTypesAndPrioritiesIos() {
        // NOTE: if for some reason we get no remote settings at all, we'll revert to showing Unity Ads only.
        int unityAdsWeightedChance = Math.Max(RemoteSettings.GetInt("UnityAdsWeightedChance", 100), 0);
        int adGemWeightedChance = Math.Max(RemoteSettings.GetInt("AdGemWeightedChance", 0), 0);
        if(Helpers.useTapjoyOfferwall) {
            adGemWeightedChance = 0;
        }
        if(unityAdsWeightedChance == 0 && adGemWeightedChance == 0) {
            unityAdsWeightedChance = 100;
        }

        mAdTypeAllowed = new Dictionary<RewardedAdType, bool>();
        mAdTypeAllowed.Add(RewardedAdType.UnityAds, unityAdsWeightedChance > 0);
        mAdTypeAllowed.Add(RewardedAdType.AdGem, adGemWeightedChance > 0);

        mAdTypePriorities = new List<List<AdTypePriorityPair>>();

        // A single tier.
        mAdTypePriorities.Add(new List<AdTypePriorityPair>());
        if(unityAdsWeightedChance > 0) {
            mAdTypePriorities[0].Add(new AdTypePriorityPair(RewardedAdType.UnityAds, unityAdsWeightedChance));
        }
        if(adGemWeightedChance > 0) {
            mAdTypePriorities[0].Add(new AdTypePriorityPair(RewardedAdType.AdGem, adGemWeightedChance));
        }
    }

    /// <summary>
    /// Within each tier, weighted draws are made from a copy of the tier. A type that is not ready
    /// is removed from the copy and the draw repeats, so each type is tried at most once. The first
    /// type that starts playing ends the call; if none starts, AdFinished(false) reports failure to
    /// the callback at once.
    /// </summary>
    public void PlayIncentivizedVideo(System.Action<bool> onAdFinishedCallback) {
        mOnAdFinishedCallback = onAdFinishedCallback;
        mGiveReward = false;

        for(int i = 0; i < mAdTypePriorities.Count; i++) {
            List<AdTypePriorityPair> curAdTypePriorityPairs = new List<AdTypePriorityPair>();
            for(int j = 0; j < mAdTypePriorities[i].Count; j++) {
                curAdTypePriorityPairs.Add(mAdTypePriorities[i][j]);
            }
            while(curAdTypePriorityPairs.Count > 0) {
                AdTypePriorityPair adTypePriorityPair = WeightedChanceSelect(curAdTypePriorityPairs);
                if(PlayIncentivizedVideoInternal(adTypePriorityPair.adType)) {
                    return;
                }
                curAdTypePriorityPairs.Remove(adTypePriorityPair);
            }
        }

        AdFinished(false);
    }

    /// <summary>
    /// Returns true only if the type was ready and playback started; an unknown type logs an error
    /// and counts as not ready.
    /// </summary>
    bool PlayIncentivizedVideoInternal(RewardedAdType adType) {
        switch(adType) {
        case RewardedAdType.UnityAds:
            if(Advertisement.IsReady(mUnityAdsZone)) {
                PlayIncentivizedVideoUnityAds();
                return true;
            }
            break;
        case RewardedAdType.AdGem:
            if(AdGem.rewardVideoReady) {
                PlayIncentivizedVideoAdGem();
                return true;
            }
            break;
        default:
            Debug.LogErrorFormat("AdMediationManagerMobile.PlayIncentivizedVideoInternal encountered unhandled ad type {0} TODO: ADS: add a case for this ad type!", adType);
            break;
        }
        return false;
    }

    /// <summary>
    /// Plays the given type directly, with no weights or fallback; if that type is not ready,
    /// nothing happens and no callback fires.
    /// </summary>
    public void PlayIncentivizedVideo(RewardedAdType adType) {
        switch(adType) {
        case RewardedAdType.UnityAds:
            PlayIncentivizedVideoUnityAds();
            break;
        case RewardedAdType.AdGem:
            PlayIncentivizedVideoAdGem();
            break;
        }
    }
    
    void PlayIncentivizedVideoUnityAds() {
        if(Advertisement.IsReady(mUnityAdsZone)) {
            //we reset prev time so there is no glitch with time reward the second our app recieves focus
            Singleton<PlayerDataManager>.Instance.ResetPrevDateTime();
            MuteAudio();
            if(Constants.LOG_ANALYTICS) {
                Singleton<AnalyticsManager>.Instance.LogRewardedAdBegin(RewardedAdType.UnityAds);
            }
            // This result callback is the only route back from Unity Ads; it resumes audio and
            // finishes the request.
            var options = new ShowOptions { resultCallback = UnityAdsHandleShowResult };
            Advertisement.Show(mUnityAdsZone, options);
        }
    }

    /// <summary>
    /// Only Finished grants the reward; Skipped and Failed leave mGiveReward unchanged.
    /// </summary>
    void UnityAdsHandleShowResult(ShowResult result) {
        switch (result) {
        case ShowResult.Finished:
            mGiveReward = true;
            break;
        case ShowResult.Skipped:
            break;
        case ShowResult.Failed:
            break;
        }
        UnmuteAudio();
        AdFinished(mGiveReward, APPSFLYER_AD_PROVIDER_NAME_UNITY);
    }

    void PlayIncentivizedVideoAdGem() {
        if(AdGem.rewardVideoReady) {
            //we reset prev time so there is no glitch with time reward the second our app recieves focus
            Singleton<PlayerDataManager>.Instance.ResetPrevDateTime();
            MuteAudio();
            if(Constants.LOG_ANALYTICS) {
                Singleton<AnalyticsManager>.Instance.LogRewardedAdBegin(RewardedAdType.AdGem);
            }
            AdGem.playVideoAd(true);
        }
    }

    /// <summary>
    /// True when the no-ads pack is owned, so a reward can be offered without a real ad. Otherwise
    /// it depends only on the Unity Ads placement being ready, not on AdGem.
    /// </summary>
    public bool isAdAvailable {
        get {
            if(Singleton<PlayerDataManager>.Instance.noAdsPackPurchased) {
                return true;
            } else if(Advertisement.IsReady(mUnityAdsZone)) {
                return true;
            } else {
                return false;
            }
        }
    }

    public void ManualTriggerAdWatched() {
        AdFinished(true);
    }

    /// <summary>
    /// Stores the callback and completes at once with a reward. This runs the same stat and
    /// reward-track updates as a watched ad, but with no provider to track.
    /// </summary>
    public void NoAdsPackFakeAdFinished(System.Action<bool> onAdFinishedCallback) {
        mOnAdFinishedCallback = onAdFinishedCallback;
        AdFinished(true);
    }

    /// <summary>
    /// Provider tracking runs only for a non-empty provider name, so the manual and no-ads paths
    /// skip it. The callback runs whether or not a reward was given.
    /// </summary>
    void AdFinished(bool giveReward, string adProviderName = "") {
        if(giveReward) {
            if(Singleton<AppsFlyerManager>.exists && adProviderName != null && adProviderName.Length > 0) {
                Singleton<AppsFlyerManager>.Instance.TrackAdWatched(adProviderName);
            }

            Singleton<PlayerDataManager>.Instance.ModifyStat(GameStatType.ADS_WATCHED, 1);
            int adsWatched = (int) Singleton<PlayerDataManager>.Instance.ReadStat(GameStatType.ADS_WATCHED);
            // The stat is read back after the increment, so the funnel is logged at 10, 20, 30 and
            // so on.
            if(adsWatched % 10 == 0) {
                if(Constants.LOG_ANALYTICS) {
                    Singleton<AnalyticsManager>.Instance.LogAdsWatchedFunnel(adsWatched);
                }
            }
            // Advances only the first entry that is unlocked and not yet claimable, then stops. If
            // that increment makes it claimable and it is not the last entry, the first
            // player-data entry that is neither unlocked nor claimable is unlocked.
            List<DefAdReward> defs = Singleton<DefDataManager>.Instance.GetAdRewardDefs();
            for(int i = 0; i < defs.Count; i++) {
                DefAdReward def = defs[i];
                DataAdReward data = def.adRewardData;

                if(data.unlocked && !data.availableToClaim) {
                    data.numAdsWatched++;
                    if(data.availableToClaim && i < defs.Count - 1) {
                        for(int j = 0; j < defs.Count; j++) {
                            DataAdReward innerData = Singleton<PlayerDataManager>.Instance.GetAdRewardData(j);

                            if(!innerData.unlocked && !innerData.availableToClaim) {
                                innerData.unlocked = true;
                                break;
                            }
                        }
                    }
                    break;
                }
            }

            if(OnRewardedVideoWatched != null) {
                OnRewardedVideoWatched();
            }
        }

        if(mOnAdFinishedCallback != null) {
            mOnAdFinishedCallback(giveReward);
            mOnAdFinishedCallback = null;
        }
    }

    void MuteAudio() {
        AudioListener.pause = true;
    }

    void UnmuteAudio() {
        AudioListener.pause = false;
    }

    public void SetGdprCompliance() {
        MetaData gdprMetaData = new MetaData("gdpr");
        gdprMetaData.Set("consent", "true");
        Advertisement.SetMetaData(gdprMetaData);
        Session.Log("GDPR consent set");
    }

    /// <summary>
    /// Draws a number from 1 to the weight total, then subtracts each positive weight in turn until
    /// the number fits. For example, UnityAds 70 and AdGem 30 give a total of 100. A draw of 85
    /// exceeds 70, drops to 15 and selects AdGem, while a draw of 40 selects UnityAds.
    /// </summary>
    AdTypePriorityPair WeightedChanceSelect(List<AdTypePriorityPair> adTypePriorityPairs) {
        // Get total of all weighted chances.
        int weightedChancesTotal = 0;
        for(int i = 0; i < adTypePriorityPairs.Count; i++) {
            weightedChancesTotal += adTypePriorityPairs[i].weightedChance;
        }

        // Get randomly weighted value and select associated ad type.
        AdTypePriorityPair selectedAdTypePriorityPair = adTypePriorityPairs[0];
        int selectionNum = Helpers.RandomIntFromRangeInclusive(1,  weightedChancesTotal);
        for(int i = 0; i < adTypePriorityPairs.Count; i++) {
            selectedAdTypePriorityPair = adTypePriorityPairs[i];
            if(adTypePriorityPairs[i].weightedChance > 0 && selectionNum <= adTypePriorityPairs[i].weightedChance) {
                break;
            }
            else if(adTypePriorityPairs[i].weightedChance > 0) {
                selectionNum -= adTypePriorityPairs[i].weightedChance;
            }
        }
        return selectedAdTypePriorityPair;
    }
}

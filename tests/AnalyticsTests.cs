/*
 * Drives gameplay through clicks on named UI paths and checks the analytics lines in the captured
 * output. Unity Analytics lines appear right after boot. AppsFlyer lines and the AppsFlyerManager
 * appear only after the privacy popup is accepted. A save flagged for the bulk submit sends its
 * ad-watched milestones on one restart only.
 */
using Xunit;

public class AnalyticsTests : GameTest
{
    // Events go out through Unity Analytics as the Log methods build them; AppsFlyer only
    // once the privacy policy is accepted.
    [Fact]
    public void EventsGoOutAsBuiltAndAttributionWaitsForConsent()
    {
        GameHost.Boot();
        // The first ad is watched before any privacy choice, so at this point only Analytics lines
        // may appear.
        string output = CaptureOutput(() => GameHost.Click("GameHud/adRewardsList/AdRewardListItem#0/watchAdButtonUiItem"));
        Assert.Contains("Analytics: RewardedAdBegin {AdType=UnityAds}", output);
        Assert.DoesNotContain("AppsFlyer:", output);
        Assert.False(AppsFlyerManager.exists);

        // The accept box is toggled before yes is clicked, and only after both is the manager
        // expected to exist.
        GameHost.Toggle("PopupPrivacyConfirmation/acceptButton");
        GameHost.Click("PopupPrivacyConfirmation/yesButton");
        Assert.True(AppsFlyerManager.exists);
        // Diamonds are awarded so the paid skip and the skin purchase below both go through.
        data.AwardDiamonds(300);
        output = CaptureOutput(() =>
        {
            GameHost.Click("GameHud/adRewardsList/AdRewardListItem#1/watchAdButtonUiItem");
            GameHost.Click("GameHud/adRewardsList/AdRewardListItem#1/skipButtonUiItem");
            GameHost.Click("GameHud/diamondStoreButton");
            GameHost.Click("PopupDiamondStore/BuyHeroSkinListItem#1/purchaseButtonUiItem");
            GameHost.Click("ModalDialogManager/DialogYesNoCurrency/yesButton");
        });
        Assert.Contains("AppsFlyer: ad_watched {ad_provider=unity}", output);
        // AdsWatched=2 matches the two watch clicks made so far, one on item #0 and one on item
        // #1.
        Assert.Contains("Analytics: AdRewardSkipped {AdRewardDefId=AR1, DiamondsPaid=5, AdsWatched=2}", output);
        Assert.Contains("Analytics: HeroSkinPurchase {HeroSkinDefId=HS3}", output);
    }

    // AnalyticsManager at start: a save flagged for the bulk submit sends one funnel event per ten
    // ads watched, once.
    [Fact]
    public void BulkAdsWatchedMilestonesAreSentOnce()
    {
        StartPlaying();
        data.SetFlag(FlagType.SUBMIT_BULK_ADS_WATCHED_ANALYTICS);
        // 37 ads passes the milestones 10, 20 and 30 but not 40, so three funnel events are
        // expected.
        data.ModifyStat(GameStatType.ADS_WATCHED, 37);
        string output = CaptureOutput(SaveAndRestart);
        Assert.Contains("Analytics: AdWatchedFunnel {AdsWatched=10}", output);
        Assert.Contains("Analytics: AdWatchedFunnel {AdsWatched=30}", output);
        Assert.DoesNotContain("AdsWatched=40", output);
        // Splitting on the event name gives one more piece than there are occurrences, so 4 pieces
        // minus 1 means 3 events.
        Assert.Equal(3, output.Split("AdWatchedFunnel").Length - 1);
        Assert.False(data.FlagIsSet(FlagType.SUBMIT_BULK_ADS_WATCHED_ANALYTICS));

        // The restart above cleared the flag, so this restart sends no funnel events.
        output = CaptureOutput(SaveAndRestart);
        Assert.DoesNotContain("AdWatchedFunnel", output);
    }
}

using System;
using Xunit;

public class AdRewardTests : GameTest
{
    private const string ROW = "GameHud/adRewardsList/AdRewardListItem#";

    private static DataAdReward Reward(int defId)
    {
        return data.GetAdRewardData(defId);
    }

    // A watched ad counts (ADS_WATCHED, progress), unlocks the next reward and refreshes the
    // list; a full reward is claimed; the next one is skipped with diamonds.
    [Fact]
    public void WatchedAdFillsTheRewardWhichIsClaimedThenTheNextIsSkipped()
    {
        StartPlaying();
        data.AwardDiamonds(100);
        GameHost.Click(ROW + "0/watchAdButtonUiItem");
        Assert.Equal(1, data.ReadStatInt(GameStatType.ADS_WATCHED));
        Assert.Equal("1/1", Text(ROW + "0/progressLabel"));
        Assert.True(Reward(1).unlocked);
        Assert.NotNull(GameHost.TryFind(ROW + "1/watchAdButtonUiItem"));

        GameHost.Click(ROW + "0/claimButtonUiItem");
        Assert.Equal(100 + DefDataManager.Instance.GetAdRewardDefs()[0].numDiamonds, data.curDiamonds);
        Assert.NotNull(GameHost.TryFind(ROW + "0/claimedCheckmark"));

        int diamonds = data.curDiamonds;
        Assert.Equal("10", Text(ROW + "1/skipCostLabel"));
        GameHost.Click(ROW + "1/skipButtonUiItem");
        Assert.Equal(diamonds - 10, data.curDiamonds);
        Assert.Equal("2/2", Text(ROW + "1/progressLabel"));
        Assert.NotNull(GameHost.TryFind(ROW + "1/claimButtonUiItem"));
        Assert.True(Reward(2).unlocked);
    }

    // AdMediationManagerMobile.AdFinished: an ad not shown counts for nothing; each finished ad goes
    // to the first unlocked reward not yet full, even while a full one waits for its claim; a reward
    // filled unlocks the first locked one; every tenth ad is logged; the no-ads pack counts without
    // showing an ad; the last reward unlocks nothing further.
    [Fact]
    public void FinishedAdsFillRewardsInOrderAndUnlockTheNext()
    {
        StartPlaying();
        Environment.SetEnvironmentVariable("GAME_ADS_READY", "0");
        GameHost.Click(ROW + "0/watchAdButtonUiItem");
        Assert.Equal(0, data.ReadStatInt(GameStatType.ADS_WATCHED));
        Assert.Equal(0, Reward(0).numAdsWatched);
        Assert.False(UnityEngine.AudioListener.pause);

        Environment.SetEnvironmentVariable("GAME_ADS_READY", null);
        GameHost.Click(ROW + "0/watchAdButtonUiItem");
        GameHost.Click(ROW + "1/watchAdButtonUiItem");
        Assert.Equal(1, Reward(0).numAdsWatched);
        Assert.Equal(1, Reward(1).numAdsWatched);
        Assert.False(Reward(2).unlocked);
        Assert.Equal("1/2", Text(ROW + "1/progressLabel"));

        data.ModifyStat(GameStatType.ADS_WATCHED, 7);
        string output = CaptureOutput(() => GameHost.Click(ROW + "1/watchAdButtonUiItem"));
        Assert.Contains("Analytics: AdWatchedFunnel {AdsWatched=10}", output);
        Assert.True(Reward(1).availableToClaim && Reward(2).unlocked && !Reward(3).unlocked);

        data.noAdsPackPurchased = true;
        output = CaptureOutput(() => GameHost.Click(ROW + "2/watchAdButtonUiItem"));
        Assert.DoesNotContain("RewardedAdBegin", output);
        Assert.Equal(1, Reward(2).numAdsWatched);

        int last = DefDataManager.Instance.GetAdRewardDefs().Count - 1;
        for (int i = 0; i < last; i++)
        {
            Reward(i).unlocked = true;
            Reward(i).numAdsWatched = DefDataManager.Instance.GetAdRewardDefs()[i].numAdsRequired;
        }
        Reward(last).unlocked = true;
        Reward(last).numAdsWatched = DefDataManager.Instance.GetAdRewardDefs()[last].numAdsRequired - 1;
        AdMediationManagerBase.manager.NoAdsPackFakeAdFinished(null);
        Assert.True(Reward(last).availableToClaim);
        Assert.False(UnityEngine.AudioListener.pause);
    }
}

using System;
using Xunit;

public class ArtifactBuildingTests : GameTest
{
    private const string ARTIFACT_ROW = "GameHud/artifactsList/ArtifactListItem#";
    private const string BUILDING_ROW = "GameHud/buildingsList/BuildingListItem#";

    private void StartWithArtifacts(double fossils, params int[] unlockedInOrder)
    {
        StartPlaying();
        for (int i = 0; i < unlockedInOrder.Length; i++)
        {
            data.GetArtifactData(unlockedInOrder[i]).unlocked = true;
            data.GetArtifactData(unlockedInOrder[i]).unlockOrder = i;
        }
        data.AwardFossils(fossils);
        SaveAndRestart();
    }

    private static string ArtifactName(int row)
    {
        return Text(ARTIFACT_ROW + row + "/nameLabel");
    }

    // The unlocked artifacts by unlock order; the buy entry sells the next one for fossils;
    // it joins the list and its effect is applied.
    [Fact]
    public void ArtifactsAreListedByUnlockOrderAndOneIsBoughtWithFossils()
    {
        StartWithArtifacts(100, 3, 1);
        Assert.Equal(DefDataManager.Instance.GetArtifactDef(3).name, ArtifactName(0));
        Assert.Equal(DefDataManager.Instance.GetArtifactDef(1).name, ArtifactName(1));
        double critical = game.player.ReadStat(PlayerStatType.CriticalChance);

        GameHost.Click("GameHud/artifactsList/BuyArtifactsTutorialListItem/buyButtonUiItem");
        DefArtifact next = DefDataManager.Instance.GetArtifactDef(0);
        Assert.Equal(next.name, Text("PopupBuyArtifacts/nameLabel"));
        GameHost.Click("PopupBuyArtifacts/buyButton");
        Assert.Equal(100 - next.fossilCost, data.curFossils);
        Assert.True(next.artifactData.unlocked);
        Assert.Equal(2, next.artifactData.unlockOrder);
        Assert.Equal(next.name, ArtifactName(2));
        Assert.Equal(critical + next.amount / 100d, game.player.ReadStat(PlayerStatType.CriticalChance), 9);
        Assert.Null(GameHost.TryFind("PopupBuyArtifacts"));
    }

    // A bought artifact is applied once, as a start applies it; too few fossils buy nothing; with
    // every artifact owned the popup has nothing to sell; a restart keeps the unlock order.
    [Fact]
    public void ArtifactPurchaseNeedsTheFossilsAndKeepsItsOrder()
    {
        StartWithArtifacts(5 + 9, 2);
        GameHost.Click("GameHud/artifactsList/BuyArtifactsTutorialListItem/buyButtonUiItem");
        GameHost.Click("PopupBuyArtifacts/buyButton");
        GameHost.Click("GameHud/artifactsList/BuyArtifactsTutorialListItem/buyButtonUiItem");
        GameHost.Click("PopupBuyArtifacts/buyButton");
        Assert.Equal(9, data.curFossils);
        Assert.False(data.GetArtifactData(1).unlocked);
        GameHost.Click("PopupBuyArtifacts/closeButton");

        AssertStatsAsLoaded();

        SaveAndRestart();
        Assert.Equal(DefDataManager.Instance.GetArtifactDef(2).name, ArtifactName(0));
        Assert.Equal(DefDataManager.Instance.GetArtifactDef(0).name, ArtifactName(1));

        foreach (DefArtifact artifactDef in DefDataManager.Instance.GetArtifactDefs())
        {
            artifactDef.artifactData.unlocked = true;
        }
        GameHost.Click("GameHud/artifactsList/BuyArtifactsTutorialListItem/buyButtonUiItem");
        Assert.Equal(L.Get("ArtifactsAllPurchased"), Text("PopupBuyArtifacts/nameLabel"));
        Assert.Null(GameHost.TryFind("PopupBuyArtifacts/buyButton"));
    }

    // With the flag set the buildings are listed, their timers tick each second, a finished
    // timer levels the building up, and a skip with diamonds does at once.
    [Fact]
    public void BuildingTimersTickAndASkipWithDiamondsLevelsUp()
    {
        StartPlaying();
        data.SetFlag(FlagType.SHOW_BUILDING_LIST_ITEMS);
        data.AwardDiamonds(100);
        data.GetBuildingData(1).timeBuildStarted = DateTime.UtcNow.AddSeconds(-3600 + 1.5);
        SaveAndRestart();
        Assert.Equal("0/10", Text(BUILDING_ROW + "0/levelLabel"));
        TimeSpan left = TimeSpan.Parse(Text(BUILDING_ROW + "0/buildTimeLabel"));
        Assert.True(left > TimeSpan.FromMinutes(59));
        GameHost.Wait(2);
        // Two ticks; a third second shows when the start fell just past a whole second.
        Assert.InRange((left - TimeSpan.Parse(Text(BUILDING_ROW + "0/buildTimeLabel"))).TotalSeconds, 2, 3);
        Assert.Equal(1, data.GetBuildingData(1).level);
        Assert.Equal("1/10", Text(BUILDING_ROW + "1/levelLabel"));

        double reduction = game.player.ReadStat(PlayerStatType.AllDiggersLevelUpCostReduction);
        GameHost.Click(BUILDING_ROW + "0/skipButtonUiItem");
        Assert.Equal(90, data.curDiamonds);
        Assert.Equal("1/10", Text(BUILDING_ROW + "0/levelLabel"));
        Assert.Equal("1:30:00", Text(BUILDING_ROW + "0/buildTimeLabel"));
        Assert.Equal(reduction + 1, game.player.ReadStat(PlayerStatType.AllDiggersLevelUpCostReduction), 9);
    }
}

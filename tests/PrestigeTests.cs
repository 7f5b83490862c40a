using System;
using Newtonsoft.Json.Linq;
using Xunit;

public class PrestigeTests : GameTest
{
    // The HUD's Big Bang button and Yes bank the pending fossils, reset the run, save the
    // result locally and to the cloud, and build the scene again.
    [Fact]
    public void BigBangBanksFossilsResetsTheRunAndSaves()
    {
        Environment.SetEnvironmentVariable("GAME_SIGNED_IN_USER", "u1:Ann");
        StartPlaying();
        data.AwardFossils(3);
        data.AwardPendingPrestigeFossils(20);
        data.GetPlanetData(0).curLayerId = 30;
        ClickGame before = game;

        GameHost.Click("GameHud/prestigeButton");
        GameHost.Click("PopupPrestigeDetails/yesButton");
        GameHost.Wait(3f);
        Assert.NotSame(before, game);
        Assert.Equal(23, data.curFossils);
        Assert.Equal(0, data.curPendingPrestigeFossils);
        Assert.Equal(0, game.curLayerId);
        Assert.Equal(1, data.ReadStat(GameStatType.NUM_TIMES_PRESTIGED));
        JObject saved = ReadSave("gamesave.json");
        Assert.Equal(23, (double)saved["fossils"]);
        Assert.Equal(0, (int)saved["planetData"][0]["curLayerId"]);
        Assert.Equal(23, ReadCloudInfo().fossils);
    }

    // Double fossils costs the 50 diamonds of diamond boost 0: with too few, the not-enough dialog
    // offers the diamond store (no Big Bang); with enough, the confirmation's Yes pays and doubles.
    [Fact]
    public void DoubleFossilsCostsDiamondsOrOffersTheDiamondStore()
    {
        StartPlaying();
        data.AwardPendingPrestigeFossils(10);
        data.AwardDiamonds(49);
        GameHost.Click("GameHud/prestigeButton");
        GameHost.Click("PopupPrestigeDetails/yesButtonDoubleFossils");
        Assert.NotNull(GameHost.TryFind("ModalDialogManager/Not enough diamonds"));
        GameHost.Click("ModalDialogManager/yesButton");
        GameHost.Frames(2);
        Assert.False(Singleton<ModalDialogManager>.Instance.dialogIsShowing);
        Assert.NotNull(GameHost.TryFind("PopupManager/PopupDiamondStore"));
        Assert.Null(GameHost.TryFind("PopupManager/PopupPrestigeDetails"));
        Assert.False(game.isChangingScenes);

        GameHost.Click("PopupDiamondStore/closeButton");
        data.AwardDiamonds(11);
        GameHost.Click("GameHud/prestigeButton");
        GameHost.Click("PopupPrestigeDetails/yesButtonDoubleFossils");
        Assert.Equal("50", Text("ModalDialogManager/costLabel"));
        GameHost.Click("ModalDialogManager/yesButton");
        GameHost.Wait(3f);
        Assert.Equal(20, data.curFossils);
        Assert.Equal(10, data.curDiamonds);
        Assert.Equal(50, data.ReadStat(GameStatType.DIAMONDS_SPENT));
    }

    // A Big Bang resets money, away coins, this run's stats, heroes, hero skills, diggers, digger
    // upgrades, the planets' runs and the buy quantity; it keeps the other currencies, lifetime
    // stats, artifacts, buildings, upgrades, planet unlocks and counts, and shows the player's best.
    [Fact]
    public void BigBangKeepsWhatIsBankedAndResetsTheRun()
    {
        StartPlaying();
        data.AwardMoney(500);
        data.AddPendingAwayCoins(50);
        data.AwardDiamonds(9);
        data.AwardRubies(2);
        data.AwardMoonstones(3);
        data.AwardMarsbars(4);
        data.ModifyStat(GameStatType.TAPS, 100);
        data.ModifyStat(GameStatType.CUR_GAME_TAPS, 100);
        data.GetHeroData(0).level = 10;
        data.gameSave.heroSkillData[0].level = 3;
        data.GetDiggerData(1).unlocked = true;
        data.GetDiggerData(1).level = 4;
        data.GetDiggerUpgradeData(0).purchased = true;
        data.GetArtifactData(0).unlocked = true;
        data.GetBuildingData(0).level = 2;
        data.GetLunarUpgradeData(0).level = 1;
        DataPlanet planet = data.GetPlanetData(0);
        planet.furthestPercentComplete = 60;
        planet.numTimesCompleted = 1;
        data.GetPlanetData(1).isUnlocked = true;
        game.IncrementBuyQuantityType();
        planet.curLayerId = 120;
        planet.currentlyComplete = true;

        game.Prestige();
        GameHost.Wait(3f);
        Assert.Equal(0, data.curMoney + data.pendingAwayCoins + data.ReadStat(GameStatType.CUR_GAME_TAPS));
        Assert.Equal(new double[] { 9, 2, 3, 4, 100 }, new double[] { data.curDiamonds, data.curRubies, data.curMoonstones, data.curMarsbars, data.ReadStat(GameStatType.TAPS) });
        Assert.Equal(1, data.GetHeroData(0).level);
        Assert.Equal(0, data.gameSave.heroSkillData[0].level);
        Assert.False(data.GetDiggerData(1).unlocked);
        Assert.Equal(0, data.GetDiggerData(1).level);
        Assert.False(data.GetDiggerUpgradeData(0).purchased);
        Assert.True(data.GetArtifactData(0).unlocked);
        Assert.Equal(2, data.GetBuildingData(0).level);
        Assert.Equal(1, data.GetLunarUpgradeData(0).level);
        Assert.Equal(0, planet.curLayerId);
        Assert.False(planet.currentlyComplete);
        Assert.Equal(1, planet.numTimesCompleted);
        Assert.True(planet.showYourBest);
        Assert.False(data.GetPlanetData(1).showYourBest);
        Assert.True(data.GetPlanetData(1).isUnlocked);
        Assert.True(data.FlagIsSet(FlagType.HAS_PRESTIGED_AT_LEAST_ONCE));
        Assert.Equal(1, game.buyQuantityAmount);
        Assert.True(game.earthwormManager.allowEarthworms);
    }
}

using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class PersistenceTests : GameTest
{
    // Progress is written every 120 s (not before) and on quit, and read back on the next
    // start.
    [Fact]
    public void ProgressIsSavedEvery120SecondsAndOnQuit()
    {
        StartPlaying();
        data.GetDiggerData(0).level = 20;
        GameHost.Wait(100f);
        Assert.Equal(0, (int)ReadSave("gamesave.json")["planetData"][0]["curLayerId"]);
        GameHost.Wait(25f);
        JObject saved = ReadSave("gamesave.json");
        Assert.True((int)saved["planetData"][0]["curLayerId"] > 5);
        Assert.True((double)saved["money"] > 0);
        Assert.Equal(20, (int)saved["diggerData"][0]["level"]);

        data.AwardDiamonds(7);
        data.SetFlag(FlagType.SHOW_LUNAR_STORE);
        data.GetHeroSkinData(1).unlocked = true;
        data.GetHeroSkinData(1).Equip();
        double money = data.curMoney;
        UnityEngine.EngineHost.Quit();

        Restart();
        Assert.Equal(money, data.curMoney);
        Assert.Equal(7, data.curDiamonds);
        Assert.True(data.FlagIsSet(FlagType.SHOW_LUNAR_STORE));
        Assert.Equal(1, data.GetEquippedHeroSkin().defId);
        Assert.NotNull(GameHost.TryFind("GameHud/lunarStoreButton"));
    }

    // A new save: one entry per def in each list, planet 0 the only one unlocked, skin and pickaxe 0
    // unlocked and equipped, only ad reward 0 unlocked, every stat at 0, only the ad reward list
    // flag set, and the ad offer times backdated by their minimum gaps.
    [Fact]
    public void NewSaveStartsWithTheDefaults()
    {
        GameHost.Boot();
        DateTime now = DateTime.UtcNow;
        Restart();
        GameSave save = data.gameSave;
        DefDataManager defs = Singleton<DefDataManager>.Instance;
        Assert.Equal(defs.GetPlanetDefs().Count, save.planetData.Count);
        Assert.Equal(new[] { true, false, false }, save.planetData.Select(p => p.isUnlocked));
        Assert.Equal(defs.GetHeroSkinDefs().Count, save.heroSkinData.Count);
        Assert.Equal(new[] { 0 }, save.heroSkinData.Where(s => s.unlocked && s.equipped).Select(s => s.defId));
        Assert.Equal(new[] { 0 }, save.heroPickaxeData.Where(p => p.unlocked && p.equipped).Select(p => p.defId));
        Assert.Equal(38, save.adRewardData.Count);
        Assert.Equal(new[] { 0 }, save.adRewardData.Where(a => a.unlocked).Select(a => a.defId));
        Assert.Equal(Enum.GetValues(typeof(GameStatType)).Length, save.statsData.Data.Count);
        Assert.All(save.statsData.Data, v => Assert.Equal(0, v));
        Assert.Equal(26, save.flags.Count);
        Assert.Equal(new[] { (int)FlagType.SHOW_AD_REWARD_LIST_ITEMS }, Enumerable.Range(0, 26).Where(i => save.flags[i]));
        Assert.Equal(0, save.activePlanetDefId);
        Assert.Equal(-1, save.previousAdOfferDefId);
        Assert.InRange((now - save.timeDoubleAwayCoinsAdOffered).TotalSeconds, Constants.MIN_SECONDS_BETWEEN_DOUBLE_AWAY_COIN_AD_OFFERS - 5, Constants.MIN_SECONDS_BETWEEN_DOUBLE_AWAY_COIN_AD_OFFERS + 5);
        Assert.InRange((now - save.timeGameInstalled).TotalSeconds, -5, 5);
        Assert.Equal(0, data.secondsElapsedWhileGameClosed, 0);
        Assert.Equal(0, game.curLayerId);
        Assert.Equal(0, data.curMoney + data.curDiamonds + data.curFossils + data.curMoonstones);
    }
}

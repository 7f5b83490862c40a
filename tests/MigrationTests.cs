using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class MigrationTests : GameTest
{
    private string mNewAccount;
    private string mNewSave;

    private static void Trim(JToken list, int count)
    {
        while (((JArray)list).Count > count)
        {
            ((JArray)list).RemoveAt(count);
        }
    }

    // Writes a save as the game of that version wrote it: a new save less what later versions
    // added (lists, entries, stat slots), changed by edit; then starts the game on it and returns
    // what it printed.
    private string StartOnSave(int version, Action<JObject, JObject> edit)
    {
        if (mNewSave == null)
        {
            GameHost.Boot();
            mNewAccount = File.ReadAllText(Path.Combine(mDataDir, "account.json"));
            mNewSave = File.ReadAllText(Path.Combine(mDataDir, "gamesave.json"));
        }
        JObject account = JObject.Parse(mNewAccount);
        JObject save = JObject.Parse(mNewSave);
        account["saveFileVersion"] = version;
        JToken stats = save["statsData"]["Data"];
        int[] since = { 11, 10, 9, 6, 5, 3, 2 };
        foreach (int v in since.Where(v => version < v))
        {
            switch (v)
            {
                case 11: save.Remove("martianUpgradeData"); save.Remove("marsbarDropData"); Trim(save["planetData"], 2); Trim(save["achievementData"], 16); Trim(save["adRewardData"], 33); Trim(save["cashStoreItemData"], 19); Trim(stats, 27); break;
                case 10: save.Remove("heroSkinData"); save.Remove("heroPickaxeData"); break;
                case 9: save.Remove("lunarUpgradeData"); save.Remove("moonstoneDropData"); Trim(save["planetData"], 1); Trim(save["achievementData"], 15); Trim(save["adRewardData"], 28); Trim(save["cashStoreItemData"], 18); Trim(stats, 23); break;
                case 6: save.Remove("bossData"); Trim(save["achievementData"], 14); Trim(save["cashStoreItemData"], 17); Trim(stats, 21); break;
                case 5: Trim(stats, 20); break;
                case 3: Trim(save["cashStoreItemData"], 14); break;
                case 2: Trim(save["adRewardData"], 16); Trim(save["cashStoreItemData"], 13); Trim(save["flags"], 13); break;
            }
        }
        edit(account, save);
        File.WriteAllText(Path.Combine(mDataDir, "account.json"), account.ToString());
        File.WriteAllText(Path.Combine(mDataDir, "gamesave.json"), save.ToString());
        return CaptureOutput(GameHost.Boot);
    }

    // The 16 ad rewards of a version 1 save, each with the given ads watched.
    private static JArray OldAdRewards(params int[] watched)
    {
        return new JArray(Enumerable.Range(0, 16).Select(i => new JObject {
            ["defId"] = i, ["unlocked"] = i < watched.Length, ["numAdsWatched"] = i < watched.Length ? watched[i] : 0, ["claimed"] = false }));
    }

    // A version 1 save is stepped to 12 on load, saved at 12, and the game plays on it.
    [Fact]
    public void Version1SaveIsSteppedTo12()
    {
        StartOnSave(1, (account, save) => {
            account["turboTapperPackPurchased"] = true;
            save["money"] = 12.5;
            save["statsData"]["Data"][(int)GameStatType.NUM_TIMES_PRESTIGED] = 1;
            save["cashStoreItemData"][0]["numPurchased"] = 1;
        });
        GameSave save12 = data.gameSave;
        Assert.Equal(12, data.dataAccount.saveFileVersion);
        Assert.Equal(12, (int)ReadSave("account.json")["saveFileVersion"]);
        Assert.Equal(38, save12.adRewardData.Count);
        Assert.Equal(31, save12.statsData.Data.Count);
        Assert.Equal(new[] { 0, 1, 2 }, save12.planetData.Select(p => p.defId));
        Assert.Equal(17, save12.achievementData.Count);
        Assert.Equal(20, save12.cashStoreItemData.Count);
        Assert.Equal(new[] { 3, 8, 8, 8, 10 }, new[] { save12.bossData.Count, save12.lunarUpgradeData.Count, save12.martianUpgradeData.Count, save12.heroSkinData.Count, save12.heroPickaxeData.Count });
        Assert.NotNull(save12.moonstoneDropData);
        Assert.NotNull(save12.marsbarDropData);
        Assert.Equal((int)FlagType._COUNT, save12.flags.Count);
        Assert.True(data.FlagIsSet(FlagType.HAS_PRESTIGED_AT_LEAST_ONCE));
        Assert.True(data.FlagIsSet(FlagType.IS_MOON_FORCED_INTO_VIEW_WATCHED_DIALOG));
        Assert.True(data.FlagIsSet(FlagType.IAP_PURCHASED));
        Assert.False(data.turboTapperPackPurchased);
        Assert.False(data.dataAccount.turboTapperGrandfathered);
        Assert.Equal(12, data.curMoney);
        Assert.Equal(1, data.GetEquippedHeroPickaxe().defId);
        Assert.Equal(0, data.GetEquippedHeroSkin().defId);

        GameHost.Toggle("PopupPrivacyConfirmation/acceptButton");
        GameHost.Click("PopupPrivacyConfirmation/yesButton");
        GameHost.Wait(6f);
        GameHost.Tap(1);
        Assert.True(game.dirtLayerLogic.currentHp < game.dirtLayerLogic.maxHp);
    }

    // Version 2 puts 12 new ad rewards between the old ones (old 4 becomes 5, old 15 becomes 27).
    // With no reward in progress the first locked one is unlocked; ads past the 272 the old ones
    // needed fill the unlocked rewards in order, each full one unlocking the next; 10 or more ads
    // send the bulk analytics. A reward in progress is left as it is.
    [Fact]
    public void Version2InsertsAdRewardsAndSpendsSurplusAds()
    {
        string output = StartOnSave(1, (account, save) => {
            save["adRewardData"] = OldAdRewards(Enumerable.Repeat(100, 16).ToArray());
            save["statsData"]["Data"][(int)GameStatType.ADS_WATCHED] = 300;
        });
        Assert.Equal(Enumerable.Range(0, 38), data.gameSave.adRewardData.Select(a => a.defId));
        Assert.Equal(new[] { 100, 5, 100, 6, 100, 8, 100, 9, 100 }, data.gameSave.adRewardData.Skip(3).Take(9).Select(a => a.numAdsWatched));
        Assert.True(data.GetAdRewardData(10).unlocked);
        Assert.False(data.GetAdRewardData(12).unlocked);
        Assert.True(data.GetAdRewardData(28).unlocked);
        Assert.Contains("AdWatchedFunnel {AdsWatched=300}", output);

        output = StartOnSave(1, (account, save) => {
            save["adRewardData"] = OldAdRewards(1, 2, 3, 3);
            save["statsData"]["Data"][(int)GameStatType.ADS_WATCHED] = 9;
        });
        Assert.Equal(3, data.GetAdRewardData(3).numAdsWatched);
        Assert.Equal(0, data.GetAdRewardData(4).numAdsWatched);
        Assert.Equal(new[] { 0, 1, 2, 3 }, data.gameSave.adRewardData.Where(a => a.unlocked).Select(a => a.defId));
        Assert.DoesNotContain("AdWatchedFunnel", output);
    }

    // Versions 9 and 11 unlock the moon and mars for players who had dug far enough on the planet
    // before (half of the first, all of the moon).
    [Fact]
    public void NewPlanetsAreUnlockedForPlayersFarEnough()
    {
        StartOnSave(1, (account, save) => save["planetData"][0]["furthestPercentComplete"] = 49);
        Assert.Equal(new[] { true, false, false }, data.gameSave.planetData.Select(p => p.isUnlocked));

        StartOnSave(10, (account, save) => {
            save["planetData"][0]["furthestPercentComplete"] = 50;
            save["planetData"][1]["isUnlocked"] = true;
            save["planetData"][1]["furthestPercentComplete"] = 100;
        });
        Assert.Equal(new[] { true, true, true }, data.gameSave.planetData.Select(p => p.isUnlocked));
    }

    // Version 10 gives the hero skins and pickaxes of packs bought before: the ruby pack's pickaxe
    // 2, the lunar pack's skin 1 and pickaxe 3 (equipped, as the last one given).
    [Fact]
    public void Version10GivesTheSkinsAndPickaxesOfPacksBought()
    {
        StartOnSave(9, (account, save) => {
            save["cashStoreItemData"][(int)CashStoreItemType.RUBY_PACK]["numPurchased"] = 1;
            save["cashStoreItemData"][(int)CashStoreItemType.LUNAR_PACK]["numPurchased"] = 1;
        });
        Assert.Equal(new[] { 0, 2, 3 }, data.gameSave.heroPickaxeData.Where(p => p.unlocked).Select(p => p.defId));
        Assert.Equal(new[] { 0, 1 }, data.gameSave.heroSkinData.Where(s => s.unlocked).Select(s => s.defId));
        Assert.Equal(3, data.GetEquippedHeroPickaxe().defId);
        Assert.Equal(1, data.GetEquippedHeroSkin().defId);
        Assert.Equal(1, data.gameSave.heroSkinData.Count(s => s.equipped));
        Assert.Equal(1, data.gameSave.heroPickaxeData.Count(p => p.equipped));
    }
}

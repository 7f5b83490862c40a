/*
 * Covers the lunar and martian stores: buying upgrade levels with moonstones or marsbars, the stat
 * each level applies, and the pack buttons. It also covers how upgrade defs turn comma-separated
 * reward and cost strings into levels and totals. StartWithStores sets both store flags and the
 * balances, then saves and restarts, so the game starts with them. MakeDef fills a def by
 * reflection and calls CacheValues, where the strings are parsed. The last test buys levels
 * through the rows and checks the player's stats against those a loaded save gives.
 */
using System.Globalization;
using Xunit;

public class LunarMartianStoreTests : GameTest
{
    private const string LUNAR_ROW = "PopupLunarStore/LunarUpgradeListItem#";
    private const string MARTIAN_ROW = "PopupMartianStore/MartianUpgradeListItem#";

    private void StartWithStores(int moonstones, int marsbars)
    {
        StartPlaying();
        data.SetFlag(FlagType.SHOW_LUNAR_STORE);
        data.SetFlag(FlagType.SHOW_MARTIAN_STORE);
        data.AwardMoonstones(moonstones);
        data.AwardMarsbars(marsbars);
        // The restart makes the game start from a save that already holds the flags and balances.
        SaveAndRestart();
    }

    // A level bought spends moonstones and applies its stat; the lunar pack goes to the purchase dialog.
    [Fact]
    public void LunarStoreLevelUpSpendsMoonstonesAndOffersThePack()
    {
        StartWithStores(100, 0);
        GameHost.Click("GameHud/lunarStoreButton");
        Assert.Equal("Level 0/10", Text(LUNAR_ROW + "0/levelLabel"));
        // The first level costs 5, so buying it leaves 95 of the 100 moonstones.
        Assert.Equal("5", Text(LUNAR_ROW + "0/costLabel"));

        GameHost.Click(LUNAR_ROW + "0/levelUpButtonUiItem");
        Assert.Equal(95, data.curMoonstones);
        // One level applies a damage multiplier of 1.1, shown on the row as +10%.
        Assert.Equal(1.1, game.player.ReadStat(PlayerStatType.DamageMultiplierLunarUpgrades), 9);
        Assert.Equal("Level 1/10", Text(LUNAR_ROW + "0/levelLabel"));
        Assert.Equal("+10% damage", Text(LUNAR_ROW + "0/effectLabel"));
        Assert.Equal("95", Text("PopupLunarStore/moonstonesLabel"));
        Assert.Equal("Upgrades: 1/50", Text("PopupLunarStore/upgradesPurchasedLabel"));

        GameHost.Click("PopupLunarStore/buyLunarPackButton");
        Assert.Equal("Lunar Pack", Text("ModalDialogManager/DialogBuyIapPack/nameLabel"));
    }

    // The same with marsbars.
    [Fact]
    public void MartianStoreLevelUpSpendsMarsbarsAndOffersThePack()
    {
        StartWithStores(0, 30);
        GameHost.Click("GameHud/martianStoreButton");
        GameHost.Click(MARTIAN_ROW + "1/levelUpButtonUiItem");
        Assert.Equal(25, data.curMarsbars);
        // One level on row 1 costs 5 of the 30 marsbars and applies a 1.1 coin multiplier; the
        // next level is shown at 10.
        Assert.Equal(1.1, game.player.ReadStat(PlayerStatType.MoneyMultiplierMartianUpgrades), 9);
        Assert.Equal("Level 1/10", Text(MARTIAN_ROW + "1/levelLabel"));
        Assert.Equal("+10% coins", Text(MARTIAN_ROW + "1/effectLabel"));
        Assert.Equal("10", Text(MARTIAN_ROW + "1/costLabel"));

        GameHost.Click("PopupMartianStore/buyMartianPackButton");
        Assert.Equal("Martian Pack", Text("ModalDialogManager/DialogBuyIapPack/nameLabel"));
    }

    private static T MakeDef<T>(string rewardValues, string costsName, string costs) where T : DefBase, new()
    {
        T def = new T();
        // Properties are set by name because the cost property is named differently per type
        // (moonstoneCosts or marsbarCosts), so the caller passes it.
        typeof(T).GetProperty("rewardValues").SetValue(def, rewardValues);
        typeof(T).GetProperty(costsName).SetValue(def, costs);
        // CacheValues runs only after both strings are set, since it derives the levels and values
        // from them.
        def.CacheValues();
        return def;
    }

    // Reward strings: whole numbers, values with a dot (through float) and numbers past int, read
    // alike on a device whose culture writes decimals with a comma; the level count follows the
    // costs; the total at a level sums the levels below it.
    [Fact]
    public void UpgradeValuesParseIntoLevelsAndTotals()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so parsing under it shows that "0.5" still reads as
        // one half; the culture is restored right after both defs are built.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // The rewards include a space before 10 and 3000000000, which is beyond int. The four
        // costs give maxLevel 4 although only three rewards are listed.
        DefLunarUpgrade lunar = MakeDef<DefLunarUpgrade>("0.5, 10,3000000000", "moonstoneCosts", "5,10,20,35");
        // The cost "x" cannot be parsed and is read as 0, yet it still counts as a level, giving
        // maxLevel 2.
        DefMartianUpgrade martian = MakeDef<DefMartianUpgrade>("0.1,2", "marsbarCosts", "5,x");
        CultureInfo.CurrentCulture = culture;
        Assert.Equal(4, lunar.maxLevel);
        Assert.Equal(0.5, lunar.GetRewardValue(0));
        Assert.Equal(3000000000d, lunar.GetRewardValue(2));
        Assert.Equal(0d, lunar.GetTotalRewardValueAtLevel(0));
        // The total at a level sums the rewards of the levels below it: level 2 gives 0.5 + 10 =
        // 10.5, and level 3 adds 3000000000 to give 3000000010.5. Level 0 sums nothing.
        Assert.Equal(10.5, lunar.GetTotalRewardValueAtLevel(2));
        Assert.Equal(3000000010.5, lunar.GetTotalRewardValueAtLevel(3));
        Assert.Equal(35, lunar.GetMoonstoneCost(3));

        Assert.Equal(2, martian.maxLevel);
        // Martian rewards go through float, so 0.1 compares equal only to 0.1f widened to double,
        // not to the double 0.1.
        Assert.Equal((double)0.1f, martian.GetRewardValue(0));
        Assert.Equal(0, martian.GetMarsbarCost(1));

        // The tables: every upgrade has as many rewards as costs.
        foreach (DefLunarUpgrade def in DefDataManager.Instance.GetLunarUpgradeDefs())
        {
            // Checks the real tables, where the reward and cost lists must be the same length.
            Assert.Equal(def.rewardValues.Split(',').Length, def.maxLevel);
        }
        foreach (DefMartianUpgrade def in DefDataManager.Instance.GetMartianUpgradeDefs())
        {
            Assert.Equal(def.rewardValues.Split(',').Length, def.maxLevel);
        }
    }

    // What the rows apply for each level bought is what the player applies for the saved levels at
    // the next start; a maxed upgrade is sold out; a level not affordable is not bought.
    [Fact]
    public void BoughtLevelsApplyWhatALoadedSaveApplies()
    {
        // The clicks below spend exactly 190 moonstones and 40 marsbars, which the two
        // zero-balance checks confirm.
        StartWithStores(190, 40);
        GameHost.Click("GameHud/lunarStoreButton");
        for (int i = 0; i < 8; i++)
        {
            GameHost.Click(LUNAR_ROW + i + "/levelUpButtonUiItem");
        }
        GameHost.Click(LUNAR_ROW + "2/levelUpButtonUiItem");
        GameHost.Click(LUNAR_ROW + "2/levelUpButtonUiItem");
        for (int i = 0; i < 4; i++)
        {
            // Row 3 is clicked until it shows sold out: its level-up button is gone and a
            // checkmark takes its place.
            GameHost.Click(LUNAR_ROW + "3/levelUpButtonUiItem");
        }
        Assert.Equal("+20% fossils from obsidian layers", Text(LUNAR_ROW + "2/effectLabel"));
        Assert.NotNull(GameHost.TryFind(LUNAR_ROW + "3/soldOutCheckmark"));
        Assert.Null(GameHost.TryFind(LUNAR_ROW + "3/levelUpButtonUiItem"));
        Assert.Equal(0, data.curMoonstones);

        // With no moonstones left, this click leaves row 0 at level 1 and the balance at 0.
        GameHost.Click(LUNAR_ROW + "0/levelUpButtonUiItem");
        Assert.Equal(1, DefDataManager.Instance.GetLunarUpgradeDef(0).lunarUpgradeData.level);
        Assert.Equal(0, data.curMoonstones);

        GameHost.Click("PopupLunarStore/closeButton");
        GameHost.Click("GameHud/martianStoreButton");
        for (int i = 0; i < 8; i++)
        {
            GameHost.Click(MARTIAN_ROW + i + "/levelUpButtonUiItem");
        }
        Assert.Equal(0, data.curMarsbars);

        // The stats built up through the purchases in this run are checked against those a loaded
        // save gives.
        AssertStatsAsLoaded();
        Assert.Equal(1.25, game.player.ReadStat(PlayerStatType.ObsidianFossilsMultiplier), 9);
        // The martian purchases lower the hero level-up cost by 12, alongside the 1.25 obsidian
        // fossil multiplier from row 2.
        Assert.Equal(12d, game.player.ReadStat(PlayerStatType.HeroLevelUpCostReduction), 9);
    }
}

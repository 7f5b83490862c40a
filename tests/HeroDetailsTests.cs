/*
 * Exercises the hero details and digger details popups through GameHost clicks. Skeleton and
 * Pickaxe read the Spine skeleton on a scene object: its skin name and the attachment in its
 * "pickaxe" slot. The tests compare what is drawn in the popup and in the game with the equip
 * flags in the save. StartWithKnightOwned unlocks skin 2 and pickaxe 4 before the popup opens, so
 * their rows are built with equip buttons. The digger test checks the live labels, an upgrade
 * purchase and the static close event.
 */
using System.Linq;
using Xunit;

public class HeroDetailsTests : GameTest
{
    private const string SKIN_ROW = "PopupHeroDetails/HeroSkinListItem#";
    private const string PICKAXE_ROW = "PopupHeroDetails/HeroPickaxeListItem#";

    private static Spine.Skeleton Skeleton(string path)
    {
        return GameHost.Find(path).GetComponent<Spine.Unity.SkeletonAnimation>().skeleton;
    }

    private static string Pickaxe(string path)
    {
        // The name of the attachment in the "pickaxe" slot is what gets compared with a pickaxe
        // def's spineWeaponSlotName.
        return Skeleton(path).FindSlot("pickaxe").Attachment.Name;
    }

    private void StartWithKnightOwned()
    {
        StartPlaying();
        // Unlocking happens after start but before the popup opens, so the rows it builds already
        // see these as owned.
        data.GetHeroSkinData(2).unlocked = true;
        data.GetHeroPickaxeData(4).unlocked = true;
        GameHost.Click("GameHud/heroDetailsButton");
    }

    // Equipping a skin or a pickaxe changes the hero in the popup and in the game.
    [Fact]
    public void EquipChangesTheHeroInThePopupAndTheGame()
    {
        StartWithKnightOwned();
        Assert.Equal("skin_00", Skeleton("PopupHeroDetails/HeroForDetailsPopup").Skin.Name);

        GameHost.Click(SKIN_ROW + "2/equipButtonUiItem");
        Assert.Equal("skin_02", Skeleton("PopupHeroDetails/HeroForDetailsPopup").Skin.Name);
        Assert.Equal("skin_02", Skeleton("Hero").Skin.Name);

        GameHost.Click(PICKAXE_ROW + "4/equipButtonUiItem");
        string knightPickaxe = DefDataManager.Instance.GetHeroPickaxeDef(4).spineWeaponSlotName;
        Assert.Equal(knightPickaxe, Pickaxe("PopupHeroDetails/HeroForDetailsPopup"));
        Assert.Equal(knightPickaxe, Pickaxe("Hero"));
    }

    // One skin and one pickaxe are equipped at a time: equipping one unequips the others, the rows
    // follow (equip button or checkmark), and the choice is what the next start shows.
    [Fact]
    public void OnlyOneSkinAndOnePickaxeAreEquipped()
    {
        StartWithKnightOwned();
        GameHost.Click(SKIN_ROW + "2/equipButtonUiItem");
        GameHost.Click(PICKAXE_ROW + "4/equipButtonUiItem");
        // Filtering the saved list by the equipped flag proves exactly one skin is equipped, not
        // just that skin 2 is.
        Assert.Equal(new[] { 2 }, data.gameSave.heroSkinData.Where(s => s.equipped).Select(s => s.defId));
        Assert.Equal(new[] { 4 }, data.gameSave.heroPickaxeData.Where(p => p.equipped).Select(p => p.defId));
        Assert.NotNull(GameHost.TryFind(SKIN_ROW + "0/equipButtonUiItem"));
        Assert.Null(GameHost.TryFind(SKIN_ROW + "0/equippedCheckmarkSprite"));
        Assert.NotNull(GameHost.TryFind(SKIN_ROW + "2/equippedCheckmarkSprite"));
        Assert.Null(GameHost.TryFind(PICKAXE_ROW + "0/equippedCheckmarkSprite"));
        Assert.Null(GameHost.TryFind(SKIN_ROW + "3/equipButtonUiItem"));

        GameHost.Click(SKIN_ROW + "0/equipButtonUiItem");
        Assert.Equal(new[] { 0 }, data.gameSave.heroSkinData.Where(s => s.equipped).Select(s => s.defId));
        // Re-equipping skin 0 leaves skin 2 owned, so its row goes back to an equip button.
        Assert.NotNull(GameHost.TryFind(SKIN_ROW + "2/equipButtonUiItem"));

        // After the restart, skin 0 and pickaxe 4 come back from the save. Equipping skin 0 left
        // the pickaxe unchanged.
        SaveAndRestart();
        Assert.Equal("skin_00", Skeleton("Hero").Skin.Name);
        Assert.Equal(DefDataManager.Instance.GetHeroPickaxeDef(4).spineWeaponSlotName, Pickaxe("Hero"));
    }

    // The digger details show the digger's name, level, dps and the money, live; an upgrade
    // bought raises the dps shown; closing raises the closed event with the digger.
    [Fact]
    public void DiggerDetailsFollowDpsAndMoneyAndReportTheClose()
    {
        StartPlaying();
        data.GetDiggerData(0).level = 10;
        // Level 10 gives the 10 damage per second read below, and 5,000 money is shown with a
        // thousands separator.
        data.AwardMoney(5000);
        GameHost.Click("GameHud/diggerDetailsButton");
        Assert.Equal("Mole", Text("PopupDiggerDetails/diggerNameLabel"));
        Assert.Equal("Level 10", Text("PopupDiggerDetails/diggerLevelLabel"));
        Assert.Equal("10 damage per second", Text("PopupDiggerDetails/diggerDpsLabel"));
        Assert.Equal("5,000", Text("PopupDiggerDetails/moneyLabel"));

        // This click on row #1 buys nothing, while the one on row #0 does and doubles the dps from
        // 10 to 20.
        GameHost.Click("PopupDiggerDetails/DiggerUpgradeListItem#1/buyButtonUiItem");
        Assert.False(data.GetDiggerUpgradeData(1).purchased);
        GameHost.Click("PopupDiggerDetails/DiggerUpgradeListItem#0/buyButtonUiItem");
        Assert.Equal("20 damage per second", Text("PopupDiggerDetails/diggerDpsLabel"));
        Assert.Equal(data.curMoney.SpecialFormat(), Text("PopupDiggerDetails/moneyLabel"));
        Assert.True(data.GetDiggerUpgradeData(0).purchased && data.curMoney < 5000);

        // -1 cannot be a digger id, so it stays distinguishable from the expected id 0 if the
        // event never fires.
        int closed = -1;
        PopupDiggerDetails.DiggerDetailsPopupClosed handler = id => closed = id;
        PopupDiggerDetails.OnDiggerDetailsPopupClosed += handler;
        // The handler is on a static event, so it is removed in finally even if the click throws,
        // and it cannot outlive this test.
        try
        {
            GameHost.Click("PopupDiggerDetails/closeButton");
        }
        finally
        {
            PopupDiggerDetails.OnDiggerDetailsPopupClosed -= handler;
        }
        Assert.Equal(0, closed);
        Assert.Null(GameHost.TryFind("PopupDiggerDetails"));
    }
}

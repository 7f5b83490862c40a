/*
 * Drives the diamond store popup through GameHost clicks. Remote settings are written before start
 * to make the AdGem offerwall ready or not. Headers and Count walk the numbered list items (#0,
 * #1, …) until one is missing, so they read the list as it was built. ReopenStore rebuilds the
 * list after flags or save data change. One test buys a hero skin and checks what equipping it
 * changes. The other checks which sections and rows the store shows as flags, packs and offerwall
 * readiness change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DiamondStoreTests : GameTest
{
    /// <summary>
    /// Turns the AdGem offerwall on and marks it ready; the settings written later leave out the
    /// ready key, so the offerwall then reports itself unavailable.
    /// </summary>
    private const string READY = "{\"AdGemEnabled\": true, \"AdGemOfferwallReady\": true}";

    // A hero skin bought with diamonds (after the confirmation) unlocks and equips the skin
    // and its pickaxe and applies its bonus; an offerwall that is no longer ready says so.
    [Fact]
    public void HeroSkinBoughtWithDiamondsIsEquippedWithItsPickaxe()
    {
        WriteRemoteSettings(READY);
        StartPlaying();
        // 249 is one short of the cost of 250 shown later, so the first purchase click opens no
        // dialog; one more diamond makes it affordable.
        data.AwardDiamonds(249);
        GameHost.Click("GameHud/diamondStoreButton");
        GameHost.Click("PopupDiamondStore/BuyHeroSkinListItem#0/purchaseButtonUiItem");
        Assert.False(ModalDialogManager.Instance.dialogIsShowing);
        data.AwardDiamonds(1);
        GameHost.Click("PopupDiamondStore/BuyHeroSkinListItem#0/purchaseButtonUiItem");
        Assert.Equal("250", Text("ModalDialogManager/DialogYesNoCurrency/costLabel"));
        GameHost.Click("ModalDialogManager/DialogYesNoCurrency/yesButton");

        // In this data the skin sold on row #0 is def 2, and buying it also unlocks and equips
        // that skin's own pickaxe.
        DefHeroSkin knight = DefDataManager.Instance.GetHeroSkinDef(2);
        Assert.Equal(0, data.curDiamonds);
        Assert.True(knight.heroSkinData.unlocked && knight.heroSkinData.equipped);
        Assert.False(DefDataManager.Instance.GetHeroSkinDef(0).heroSkinData.equipped);
        Assert.True(knight.GetHeroPickaxeData().unlocked && knight.GetHeroPickaxeData().equipped);
        Assert.False(DefDataManager.Instance.GetHeroPickaxeDef(0).heroPickaxeData.equipped);
        // The bought skin's bonus shows up as a click-damage multiplier of 1.25 on the player.
        Assert.Equal(1.25, game.player.ReadStat(PlayerStatType.DamageMultiplierHeroSkinsClickDamage), 9);
        Assert.Equal("skin_02", GameHost.Find("Hero").GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.Skin.Name);
        // A bought row swaps its purchase button for a checkmark.
        Assert.Null(GameHost.TryFind("PopupDiamondStore/BuyHeroSkinListItem#0/purchaseButtonUiItem"));
        Assert.NotNull(GameHost.TryFind("PopupDiamondStore/BuyHeroSkinListItem#0/claimCheckmark"));

        WriteRemoteSettings("{\"AdGemEnabled\": true}");
        // Forces the new settings to be read now rather than at the next start.
        GameHost.Option("ForceRemoteSettingsUpdate");
        GameHost.Click("PopupDiamondStore/adGemOfferwallButtonUiItem");
        Assert.Equal(L.Get("AdGemOfferwallNotAvailable"), Text("ModalDialogManager/DialogMessageOneButton/messageLabel"));
    }

    private static List<string> Headers()
    {
        List<string> titles = new List<string>();
        string header;
        // The path is built from titles.Count, so the index advances with each title found; the
        // loop stops at the first missing index, so a gap ends the list.
        while (GameHost.TryFind(header = "PopupDiamondStore/ListHeaderListItem#" + titles.Count) != null)
        {
            titles.Add(Text(header + "/titleLabel"));
        }
        return titles;
    }

    private static int Count(string type)
    {
        int count = 0;
        // Counts consecutive rows of one type from #0 until the first missing index.
        while (GameHost.TryFind("PopupDiamondStore/" + type + "#" + count) != null)
        {
            count++;
        }
        return count;
    }

    private static void ReopenStore()
    {
        // Closing an open store first makes the HUD click open a fresh list that reflects flags
        // set since it was built.
        if (GameHost.TryFind("PopupDiamondStore") != null)
        {
            GameHost.Click("PopupDiamondStore/closeButton");
        }
        GameHost.Click("GameHud/diamondStoreButton");
    }

    // DiamondStoreScrollingList: the starter pack once its offer ran out; owned ruby/lunar/martian
    // packs; the free diamonds header only over an entry; social entries until done; the offerwall
    // under free diamonds until TAPJOY_FREE_DIAMONDS_GIVEN, and among the diamond packs while ready;
    // the skins marked for the shop.
    [Fact]
    public void SectionsFollowTheFlagsPacksAndOfferwall()
    {
        StartPlaying();
        ReopenStore();
        // On a fresh save the header order is fixed. The starter pack is still hidden, no ruby,
        // lunar or martian pack is owned, and there are three social entries. The offerwall is not
        // ready.
        Assert.Equal(new[] { "Special Offers", "Free Diamonds", "Power-Ups", "Diamond Boosts", "Time Warps", "Diamonds", "Hero Skins" }, Headers());
        Assert.Equal(0, Count("BuyStarterPackListItem"));
        Assert.Equal(1, Count("BuyNoAdsPackListItem"));
        Assert.Equal(0, Count("BuyRubyPackListItem") + Count("BuyLunarPackListItem") + Count("BuyMartianPackListItem"));
        Assert.Equal(3, Count("FreeDiamondsListItem"));
        Assert.Equal(0, Count("AdGemOfferwallListItem"));
        Assert.Equal(DefDataManager.Instance.GetHeroSkinDefs().Count(d => d.showInDiamondShop), Count("BuyHeroSkinListItem"));
        Assert.Equal(3, Count("CashStorePlayerStatModListItem"));

        // Moving the offer time 30 days back makes the starter pack's offer run out, which is when
        // the store shows it.
        data.gameSave.timeStarterPackOffered = DateTime.UtcNow.AddDays(-30);
        data.rubyPackPurchased = true;
        data.lunarPackPurchased = true;
        data.SetFlag(FlagType.FOLLOWED_ON_TWITTER);
        data.SetFlag(FlagType.LIKED_ON_FACEBOOK);
        data.SetFlag(FlagType.MORE_GAMES_CLICKED);
        WriteRemoteSettings(READY);
        SaveAndRestart();
        ReopenStore();
        Assert.Equal(1, Count("BuyStarterPackListItem"));
        Assert.Equal(2, Count("BuyRubyPackListItem") + Count("BuyLunarPackListItem"));
        Assert.Equal(0, Count("BuyMartianPackListItem"));
        Assert.Contains("Free Diamonds", Headers());
        // Three social flags are set, so only one free-diamonds entry of the three remains, and
        // the ready offerwall sits under this section.
        Assert.Equal(1, Count("FreeDiamondsListItem"));
        Assert.Equal(1, Count("AdGemOfferwallListItem"));

        // After this flag the Free Diamonds section disappears, but the ready offerwall stays
        // listed among the diamond packs.
        data.SetFlag(FlagType.TAPJOY_FREE_DIAMONDS_GIVEN);
        ReopenStore();
        Assert.DoesNotContain("Free Diamonds", Headers());
        Assert.Equal(0, Count("FreeDiamondsListItem"));
        Assert.Equal(1, Count("AdGemOfferwallListItem"));
    }
}

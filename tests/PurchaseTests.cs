using System;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : GameTest
{
    private const string PACK_DIALOG = "ModalDialogManager/DialogBuyIapPack";

    private void RestartAfterOfferInterval()
    {
        data.gameSave.timeRandomIapDialogShown = DateTime.UtcNow.AddSeconds(-Constants.SECONDS_BEFORE_CAN_SHOW_RANDOM_IAP_DIALOG - 60);
        SaveAndRestart();
    }

    // The random offer (any of the three dialogs) at start; the billing answers unpaid, the
    // failure dialog shows; buying and closing both log the yes/no event.
    [Fact]
    public void RandomOfferAtStartIsAnsweredUnpaid()
    {
        StartPlaying();
        RestartAfterOfferInterval();
        string output = CaptureOutput(() => GameHost.Click("ModalDialogManager/purchaseButton"));
        Assert.Contains("Analytics: RandomIapDialogShown {WasPurchased=No", output);
        Assert.Contains("PaymentDeclined", Text("ModalDialogManager/DialogMessageOneButton/messageLabel"));
        GameHost.Click("ModalDialogManager/DialogMessageOneButton/okayButton");
        Assert.False(ModalDialogManager.Instance.dialogIsShowing);
        Assert.DoesNotContain(DefDataManager.Instance.GetCashStoreItemDefs(), d => d.cashStoreItemData.numPurchased > 0);

        RestartAfterOfferInterval();
        output = CaptureOutput(() => GameHost.Click("ModalDialogManager/closeButton"));
        Assert.Contains("Analytics: RandomIapDialogShown {WasPurchased=No", output);
        Assert.False(ModalDialogManager.Instance.dialogIsShowing);

        // The interval restarted: no offer at the next start.
        SaveAndRestart();
        Assert.False(ModalDialogManager.Instance.dialogIsShowing);
    }

    // An unpaid purchase runs the caller's completion callback only once the failure message is
    // closed, and grants nothing; a paid one grants the pack's contents and flags, equips its skin
    // and pickaxe and closes the store.
    [Fact]
    public void FailedPurchaseCompletesAfterItsMessageAndAPaidOneGrantsThePack()
    {
        StartPlaying();
        data.SetFlag(FlagType.SHOW_LUNAR_STORE);
        SaveAndRestart();
        DefCashStoreItem lunarPack = IapManager.Instance.lunarPackCashStoreItemDef;
        bool completed = false;
        ModalDialogManager.Instance.ShowDialog<DialogBuyIapPack>("Buy", new DialogDataBuyIapPack(lunarPack, UiTransitionType.Grow, () => completed = true));
        GameHost.Click(PACK_DIALOG + "/purchaseButton");
        Assert.False(completed);
        GameHost.Click("ModalDialogManager/DialogMessageOneButton/okayButton");
        Assert.True(completed);
        Assert.False(data.lunarPackPurchased || data.FlagIsSet(FlagType.IAP_PURCHASED));
        Assert.Equal(0, data.curMoonstones);

        BillingStore.SetPaysForTests(true);
        GameHost.Click("GameHud/lunarStoreButton");
        GameHost.Click("PopupLunarStore/buyLunarPackButton");
        string output = CaptureOutput(() => GameHost.Click(PACK_DIALOG + "/purchaseButton"));
        Assert.True(data.lunarPackPurchased && data.FlagIsSet(FlagType.IAP_PURCHASED));
        Assert.Equal(lunarPack.numMoonstones, data.curMoonstones);
        Assert.Equal(1, lunarPack.cashStoreItemData.numPurchased);
        Assert.Equal(1, data.GetEquippedHeroSkin().defId);
        Assert.Equal(3, data.GetEquippedHeroPickaxe().defId);
        Assert.Equal("skin_01", GameHost.Find("Hero").GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.Skin.Name);
        Assert.Null(GameHost.TryFind("PopupLunarStore"));
        Assert.False(ModalDialogManager.Instance.dialogIsShowing);
        Assert.Contains("Analytics: Transaction {productId=" + lunarPack.itemId, output);
        Assert.Contains("AppsFlyer: af_purchase", output);
    }
}

using Xunit;

public class PopupStackTests : GameTest
{
    // A beta player's save shows the beta reward popup, then at the next start the review
    // prompt; an offerwall switch drops diamonds and sets its flag; each shows once.
    [Fact]
    public void StartUpPopupsShowOnceForTheirFlags()
    {
        StartPlaying();
        data.SetFlag(FlagType.WAS_BETA_PLAYER);
        SaveAndRestart();
        Assert.Equal("100", Text("PopupBetaPlayerReward/diamondsLabel"));
        GameHost.Click("PopupBetaPlayerReward/claimButton");
        Assert.Equal(100, data.curDiamonds);
        Assert.True(data.FlagIsSet(FlagType.BETA_DIAMONDS_GIVEN));
        Assert.False(PopupManager.Instance.isPopupShowing);

        SaveAndRestart();
        Assert.True(data.FlagIsSet(FlagType.ASK_FOR_REVIEW_SHOWN_BETA_PLAYER));
        string output = CaptureOutput(() => GameHost.Click("ModalDialogManager/DialogYesNo/yesButton"));
        Assert.Contains("OpenURL: ", output);

        data.ClearFlag(FlagType.WAS_BETA_PLAYER);
        data.SetFlag(FlagType.TAPJOY_FREE_DIAMONDS_GIVEN);
        SaveAndRestart();
        Assert.False(ModalDialogManager.Instance.dialogIsShowing);
        GameHost.Click("PopupFreeDiamondsForOfferwallSwitch/okayButton");
        Assert.True(data.FlagIsSet(FlagType.ADGEM_DIAMONDS_GIVEN));
        GameHost.Wait(4);
        Assert.Equal(200, data.curDiamonds);

        SaveAndRestart();
        Assert.False(PopupManager.Instance.isPopupShowing || ModalDialogManager.Instance.dialogIsShowing);
    }

    // PopupManager: only the top popup is active; the back key closes the top one, and the one below
    // comes back a frame later, so one press closes one popup. A dialog over a popup takes the back
    // key alone.
    [Fact]
    public void PopupsStackAndTheBackKeyClosesOneAtATime()
    {
        StartPlaying();
        data.AwardDiamonds(250);
        GameHost.Click("GameHud/diamondStoreButton");
        GameHost.Click("PopupDiamondStore/BuyHeroSkinListItem#0/purchaseButtonUiItem");
        GameHost.KeyEscape();
        Assert.False(ModalDialogManager.Instance.dialogIsShowing);
        Assert.NotNull(GameHost.TryFind("PopupDiamondStore"));
        Assert.Equal(250, data.curDiamonds);

        GameHost.Click("GameHud/heroDetailsButton");
        Assert.Null(GameHost.TryFind("PopupDiamondStore"));
        GameHost.KeyEscape();
        Assert.Null(GameHost.TryFind("PopupHeroDetails"));
        Assert.True(PopupManager.Instance.isPopupShowing);
        GameHost.Frames(1);
        Assert.NotNull(GameHost.TryFind("PopupDiamondStore"));

        GameHost.KeyEscape();
        Assert.False(PopupManager.Instance.isPopupShowing);
        Assert.False(ModalDialogManager.Instance.dialogIsShowing);
    }

    // ModalDialogManager: one dialog at a time; the next waits and shows the frame after the first
    // closes; a back key press answers only the dialog showing.
    [Fact]
    public void DialogsShowOneAtATime()
    {
        StartPlaying();
        int closed = 0;
        ModalDialogManager.Instance.ShowDialog<DialogMessageOneButton>("First", new DialogDataMessageOneButton("one", UiTransitionType.Grow, () => closed++));
        ModalDialogManager.Instance.ShowDialog<DialogMessageOneButton>("Second", new DialogDataMessageOneButton("two", UiTransitionType.Grow, () => closed++));
        GameHost.Frames(1);
        Assert.Equal("one", Text("ModalDialogManager/messageLabel"));
        Assert.Null(GameHost.TryFind("ModalDialogManager/Second"));

        GameHost.KeyEscape();
        Assert.Equal(1, closed);
        Assert.True(ModalDialogManager.Instance.dialogIsShowing);
        GameHost.Frames(1);
        Assert.Equal("two", Text("ModalDialogManager/messageLabel"));

        GameHost.Click("ModalDialogManager/okayButton");
        Assert.Equal(2, closed);
        Assert.False(ModalDialogManager.Instance.dialogIsShowing);
    }
}

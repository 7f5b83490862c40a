using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    // The back key closes the popup; with none open it asks to exit, where the back key
    // again means No and Yes quits. (Popups and dialogs stacked: PopupStackTests.)
    [Fact]
    public void BackKeyClosesThePopupOrAsksToExit()
    {
        StartPlaying();
        GameHost.Click("GameHud/planetProgressButton");
        GameHost.KeyEscape();
        Assert.False(Singleton<PopupManager>.Instance.isPopupShowing);

        GameHost.KeyEscape();
        Assert.NotNull(GameHost.TryFind("ModalDialogManager/Confirm exit game (Android)"));
        GameHost.KeyEscape();
        Assert.False(Singleton<ModalDialogManager>.Instance.dialogIsShowing);
        Assert.False(EngineHost.quitRequested);
        GameHost.KeyEscape();
        GameHost.Click("ModalDialogManager/yesButton");
        Assert.True(EngineHost.quitRequested);
    }

    // The HUD's buy quantity button cycles 1, 10, 25, 100, max and back to 1, raising the
    // event each time; the choice lasts through a scene reload.
    [Fact]
    public void BuyQuantityButtonCyclesAndRaisesItsEvent()
    {
        StartPlaying();
        List<int> raised = new List<int>();
        ClickGame.BuyQuantityModified handler = quantity => raised.Add(quantity);
        ClickGame.OnBuyQuantityModified += handler;
        try
        {
            for (int i = 0; i < 5; i++)
            {
                GameHost.Click("GameHud/buyQuantityButton");
                if (i == 3)
                {
                    Assert.Equal("Max", Text("GameHud/buyQuantityLabel"));
                }
            }
        }
        finally
        {
            ClickGame.OnBuyQuantityModified -= handler;
        }
        Assert.Equal(new[] { 10, 25, 100, -1, 1 }, raised);
        GameHost.Click("GameHud/buyQuantityButton");
        ReloadScene();
        Assert.Equal(10, game.buyQuantityAmount);
        Assert.Equal("x10", Text("GameHud/buyQuantityLabel"));
    }
}

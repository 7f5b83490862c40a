using UnityEngine;
using Xunit;

public class ErrorAndDebugTests : GameTest
{
    // An error in the game (a saved lunar level past the table breaks the store's rows)
    // shows the error box with its message; taps no longer dig; the bug report goes to SRDebug.
    [Fact]
    public void ErrorShowsTheBoxStopsTapsAndSendsABugReport()
    {
        StartPlaying();
        data.SetFlag(FlagType.SHOW_LUNAR_STORE);
        data.GetLunarUpgradeData(0).level = 11;
        SaveAndRestart();
        Assert.False(ErrorHandler.Instance.errorOccurred);

        GameHost.Click("GameHud/lunarStoreButton");
        Assert.True(ErrorHandler.Instance.errorOccurred);
        Assert.StartsWith("ArgumentOutOfRangeException", Text("ErrorHandler/ErrorMessageBox/errorLabel"));
        int layer = game.curLayerId;
        double hp = game.dirtLayerLogic.currentHp;
        GameHost.Tap(5);
        Assert.Equal(layer, game.curLayerId);
        Assert.Equal(hp, game.dirtLayerLogic.currentHp);

        string output = CaptureOutput(() => GameHost.Click("ErrorHandler/ErrorMessageBox/submitBugReportButtonUiItem"));
        Assert.Contains("SRDebug: bug report sheet opened", output);
        Assert.True(GameHost.Find("ErrorHandler/ErrorMessageBox").GetComponent<ErrorMessageBox>().submitBugReportButton.disabled);
    }

    // The debug panel's options: game speed, remote settings, the offerwall, PlayFab sign out
    // and in, and the IAP surfacing test (which only picks a pack).
    [Fact]
    public void DebugOptionsDoWhatTheyName()
    {
        System.Environment.SetEnvironmentVariable("GAME_SIGNED_IN_USER", "u1");
        StartPlaying();
        GameHost.Option("5x");
        Assert.Equal(5f, Time.timeScale);
        GameHost.Option("0.25x");
        Assert.Equal(0.25f, Time.timeScale);
        GameHost.Option("1x");
        Assert.Equal(1f, Time.timeScale);

        Assert.False(AdGemOfferwallManager.Instance.adGemAvailable);
        WriteRemoteSettings("{\"AdGemEnabled\": true, \"AdGemOfferwallReady\": true, \"AdGemOfferwallReward\": 7}");
        GameHost.Option("ForceRemoteSettingsUpdate");
        Assert.True(AdGemOfferwallManager.Instance.adGemAvailable);
        GameHost.Option("Show AdGem Offerwall");
        Assert.Equal(7, data.curDiamonds);

        Assert.True(PlayFabManager.Instance.loggedIn);
        GameHost.Option("PlayFab Sign Out");
        Assert.False(PlayFabManager.Instance.loggedIn);
        GameHost.Option("PlayFab Sign In");
        Assert.True(PlayFabManager.Instance.loggedIn);

        GameHost.Option("IAP Surfacing Test");
        Assert.False(ModalDialogManager.Instance.dialogIsShowing || ErrorHandler.Instance.errorOccurred);
    }
}

using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OfferwallTests : GameTest
{
    // With the remote setting on, the diamond store's offerwall entries show the AdGem
    // offerwall; its reward comes while the audio is paused, and the audio plays again once it closes.
    [Fact]
    public void OfferwallEntriesGrantItsDiamondsWithTheAudioPausedMeanwhile()
    {
        WriteRemoteSettings("{\"AdGemEnabled\": true, \"AdGemOfferwallReady\": true, \"AdGemOfferwallReward\": 50}");
        StartPlaying();
        GameHost.Click("GameHud/diamondStoreButton");
        List<bool> pausedAtReward = new List<bool>();
        int closed = 0;
        PlayerDataManager.DiamondsModified onDiamonds = (total, delta) => pausedAtReward.Add(AudioListener.pause);
        AdGemOfferwallManager.OfferwallClosed onClosed = () => closed++;
        PlayerDataManager.OnDiamondsModified += onDiamonds;
        AdGemOfferwallManager.OnOfferwallClosed += onClosed;
        try
        {
            GameHost.Click("PopupDiamondStore/AdGemOfferwallListItem/actionButtonUiItem");
            Assert.Equal(50, data.curDiamonds);
            Assert.Equal("50", Text("PopupDiamondStore/diamondsLabel"));
            GameHost.Click("PopupDiamondStore/FreeDiamondsListItem#3/actionButtonUiItem");
            Assert.Equal(100, data.curDiamonds);
        }
        finally
        {
            PlayerDataManager.OnDiamondsModified -= onDiamonds;
            AdGemOfferwallManager.OnOfferwallClosed -= onClosed;
        }
        Assert.Equal(new[] { true, true }, pausedAtReward);
        Assert.Equal(2, closed);
        Assert.False(AudioListener.pause);
    }

    // Tapjoy: with UseTapjoyOfferwall on and Tapjoy ready, the store's Tapjoy entry pays the
    // diamonds Tapjoy reports and sets TAPJOY_FREE_DIAMONDS_GIVEN; once not ready, the free diamonds
    // row shows the Tapjoy not-available dialog.
    [Fact]
    public void TapjoyEntryGrantsItsDiamondsAndSetsTheFlagWhileReady()
    {
        WriteRemoteSettings("{\"UseTapjoyOfferwall\": true, \"TapjoyOfferwallReady\": true, \"TapjoyOfferwallReward\": 30}");
        StartPlaying();
        GameHost.Click("GameHud/diamondStoreButton");
        GameHost.Click("PopupDiamondStore/TapjoyOfferwallListItem/actionButtonUiItem");
        Assert.Equal(30, data.curDiamonds);
        Assert.True(data.FlagIsSet(FlagType.TAPJOY_FREE_DIAMONDS_GIVEN));

        WriteRemoteSettings("{\"UseTapjoyOfferwall\": true}");
        GameHost.Option("ForceRemoteSettingsUpdate");
        GameHost.Click("PopupDiamondStore/FreeDiamondsListItem#3/actionButtonUiItem");
        Assert.Equal(30, data.curDiamonds);
        Assert.Equal(L.Get("TapjoyOfferwallNotAvailable"), Text("ModalDialogManager/DialogMessageOneButton/messageLabel"));
    }
}

using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OfferwallTests : GameTest
{
    // Job 20: with the remote setting on, the diamond store's offerwall entries show the AdGem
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
}

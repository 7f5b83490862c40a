using System;
using Xunit;

public class AwayCoinsTests : GameTest
{
    private static void Away(float seconds)
    {
        GameHost.Pause(true);
        GameHost.Wait(seconds);
        GameHost.Pause(false);
    }

    private static bool AwardButtonShown()
    {
        return GameHost.TryFind("GameHud/pendingCoinsAwardButton") != null;
    }

    // A start 600 s after the last save, with 10 dps on a 10 HP / 4 coin layer, makes
    // 600 / (10/10 + 0.8) * 4 = 1333 coins pending; the award button pays them, and the scene built
    // again for a planet change does not pay that time again. (Coming back to the app: below.)
    [Fact]
    public void CoinsEarnedWhileAwayArePaidByTheAwardButton()
    {
        StartPlaying();
        data.GetDiggerData(0).level = 10;
        data.SaveData(false);
        EditSave("gamesave.json", save => save["timeGameClosed"] = DateTime.UtcNow.AddSeconds(-600));
        Restart();
        double elapsed = data.secondsElapsedWhileGameClosed;
        Assert.InRange(elapsed, 600, 630);
        Assert.Equal(Math.Round(elapsed / (10d / 10 + 0.8f) * 4), data.pendingAwayCoins);
        Assert.True(AwardButtonShown());
        double pending = data.pendingAwayCoins;
        GameHost.Click("GameHud/pendingCoinsAwardButton");
        Assert.Equal(pending, data.curMoney);
        Assert.Equal(0, data.pendingAwayCoins);
        Assert.False(AwardButtonShown());
        game.ChangePlanet(0);
        GameHost.Wait(1f);
        Assert.Equal(0, data.pendingAwayCoins);
    }

    // Nothing is offered for less than 120 s away, without dps, or on the core sample layer; once
    // coins are pending, later absences add to them whatever their length (0 coins without dps).
    // Time away counts as idle time, so the hero is asleep on return.
    [Fact]
    public void AwayCoinsNeedTwoMinutesDpsAndALayerToDig()
    {
        StartPlaying();
        data.GetDiggerData(0).level = 10;
        Away(119f);
        Assert.Equal(0, data.pendingAwayCoins);
        data.GetDiggerData(0).level = 0;
        Away(200f);
        Assert.Equal(0, data.pendingAwayCoins);
        Assert.False(AwardButtonShown());
        Assert.True(game.heroSleeping);

        data.GetDiggerData(0).level = 10;
        Away(120f);
        Assert.Equal(267, data.pendingAwayCoins);
        Away(45f);
        Assert.Equal(267 + 100, data.pendingAwayCoins);
        data.GetDiggerData(0).level = 0;
        Away(300f);
        Assert.Equal(367, data.pendingAwayCoins);

        GameHost.Click("GameHud/pendingCoinsAwardButton");
        data.GetDiggerData(0).level = 10;
        data.GetPlanetData(0).curLayerId = 199;
        ReloadScene();
        Away(600f);
        Assert.Equal(0, data.pendingAwayCoins);
    }

    // A start with the clock set back adds nothing to coins already pending.
    [Fact]
    public void ClockSetBackAddsNoAwayCoins()
    {
        StartPlaying();
        data.GetDiggerData(0).level = 10;
        data.AddPendingAwayCoins(50);
        data.SaveData(false);
        EditSave("gamesave.json", save => save["timeGameClosed"] = DateTime.UtcNow.AddSeconds(3600));
        Restart();
        Assert.Equal(50, data.pendingAwayCoins);
    }
}

using System;
using Newtonsoft.Json.Linq;
using Xunit;

public class PlanetTests : GameTest
{
    // The HUD's planet button shows the depth, the part dug (the tunnel drawn) and the
    // player's best; the arrows browse the
    // other planets, a locked one says what unlocks it, and travel to an unlocked one saves and
    // builds the scene there. Each planet keeps its own layer.
    [Fact]
    public void PlanetProgressShowsDepthAndTravelsToUnlockedPlanets()
    {
        StartPlaying();
        data.GetPlanetData(0).curLayerId = 30;
        data.GetPlanetData(0).showYourBest = true;
        data.GetPlanetData(1).isUnlocked = true;
        GameHost.Click("GameHud/planetProgressButton");
        Assert.Equal("You have dug 75 m deep.", Text("PopupPlanetProgress/progressIndicatorLabel"));
        Assert.Equal(1f - 30f / 200f, GameHost.Find("PopupPlanetProgress/tunnelOverlaySprite").GetComponent<tk2dClippedSprite>().clipTopRight.y, 4);
        Assert.NotNull(GameHost.TryFind("PopupPlanetProgress/playerBestLabel"));
        Assert.Equal("Travel to The Moon", Text("PopupPlanetProgress/travelToPlanetButtonLabel"));

        GameHost.Click("PopupPlanetProgress/buttonNextPlanetUiItem");
        Assert.Equal("Reach region 2 of The Moon to unlock Mars", Text("PopupPlanetProgress/travelToPlanetButtonLabel"));
        GameHost.Click("PopupPlanetProgress/buttonTravelToPlanetUiItem");
        Assert.NotNull(GameHost.TryFind("PopupPlanetProgress"));

        GameHost.Click("PopupPlanetProgress/buttonPreviousPlanetUiItem");
        GameHost.Click("PopupPlanetProgress/buttonTravelToPlanetUiItem");
        GameHost.Wait(1f);
        Assert.Equal(1, data.activePlanetDef.defId);
        Assert.Equal(0, game.curLayerId);
        Assert.Equal(100000, game.dirtLayerLogic.maxHp);
        JObject saved = ReadSave("gamesave.json");
        Assert.Equal(1, (int)saved["activePlanetDefId"]);

        GameHost.Click("GameHud/planetProgressButton");
        Assert.Equal("Travel to The Grasslands", Text("PopupPlanetProgress/travelToPlanetButtonLabel"));
        GameHost.Click("PopupPlanetProgress/buttonTravelToPlanetUiItem");
        GameHost.Wait(1f);
        Assert.Equal(30, game.curLayerId);
    }

    // Digging half of the first planet (regions 2 of 4) unlocks the moon; the furthest percent is
    // kept. Travel right after digging an obsidian layer still collects its falling fossil.
    [Fact]
    public void DiggingHalfThePlanetUnlocksTheNextOne()
    {
        StartPlaying();
        data.AwardFossils(1e9);
        data.GetPlanetData(0).curLayerId = 99;
        ReloadScene();
        Assert.Equal(49, data.GetPlanetData(0).furthestPercentComplete);
        Assert.False(data.GetPlanetData(1).isUnlocked);
        GameHost.Tap(1);
        GameHost.Frames(10);
        Assert.Equal(100, game.curLayerId);
        Assert.Equal(50, data.GetPlanetData(0).furthestPercentComplete);
        Assert.True(data.GetPlanetData(1).isUnlocked);

        GameHost.Frames(50);
        data.GetPlanetData(0).curLayerId = 109;
        ReloadScene();
        double pending = data.curPendingPrestigeFossils;
        game.InstantKillLayer();
        game.ChangePlanet(1);
        GameHost.Wait(0.6f);
        Assert.Equal(1, data.activePlanetDef.defId);
        Assert.Equal(pending + Math.Round(Math.Pow(1.25, 10)), data.curPendingPrestigeFossils);
    }
}

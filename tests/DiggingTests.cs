using System;
using UnityEngine;
using Xunit;

public class DiggingTests : GameTest
{
    private const int SEED = 4;

    // Starts on a layer of a planet, with the given fossils banked (1 + fossils/10 damage).
    private void StartAt(int planet, int layer, double fossils = 0, double timesPrestiged = 0)
    {
        if (!ClickGame.exists)
        {
            StartPlaying();
        }
        data.SetActivePlanetBeforeReloadingGameScene(planet);
        data.GetPlanetData(planet).isUnlocked = true;
        data.GetPlanetData(planet).curLayerId = layer;
        data.AwardFossils(fossils - data.curFossils);
        data.ModifyStat(GameStatType.NUM_TIMES_PRESTIGED, timesPrestiged - data.ReadStat(GameStatType.NUM_TIMES_PRESTIGED));
        ReloadScene();
    }

    // Taps until the current layer is destroyed, then lets the next one come up.
    private void DigLayer()
    {
        int layer = game.curLayerId;
        for (int i = 0; i < 200 && game.curLayerId == layer; i++)
        {
            GameHost.Tap(1);
        }
        Assert.Equal(layer + 1, game.curLayerId);
        GameHost.Frames(10);
    }

    // Touches that begin (phase Began) or stay (Stationary) inside the dig area, one a frame.
    private static void Touch(TouchPhase phase, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Vector3 area = game.dirtBlocksClickAreaUiItem.transform.position;
            EngineHost.SetTouches(new Touch { phase = phase, position = new Vector2(area.x + 100f, area.y + 100f) });
            EngineHost.Tick(GameHost.FRAME_SECONDS);
        }
    }

    private static double Taps()
    {
        GameHost.Wait(1.1f);
        return data.ReadStat(GameStatType.TAPS);
    }

    // A tap deals click (or critical) damage and shows it; the destroyed layer counts in the
    // stats, its coins are collected into money, and the next layer comes with more HP.
    [Fact]
    public void TapsDigTheLayerAndItsCoinsAreCollected()
    {
        StartPlaying();
        UnityEngine.Random.InitState(SEED);
        double hp = game.dirtLayerLogic.currentHp;
        GameHost.Tap(1);
        double dealt = hp - game.dirtLayerLogic.currentHp;
        bool crit = dealt == game.player.criticalClickDamage;
        Assert.True(crit || dealt == game.player.clickDamage);
        Assert.Equal(dealt.SpecialFormat() + (crit ? "!" : ""), Text("numberLabelsParent/DamageNumber/label"));

        DigLayer();
        Assert.Equal(1, data.ReadStat(GameStatType.TOTAL_GROUND_LAYERS_DESTROYED));
        Assert.Equal(1, data.ReadStat(GameStatType.CUR_GAME_NORMAL_GROUND_LAYERS_DESTROYED));
        Assert.Equal(11, game.dirtLayerLogic.maxHp);
        Assert.Equal(0, data.curMoney);
        GameHost.Wait(1f);
        Assert.Equal(4, data.curMoney);
    }

    // Obsidian layers (every 10th) take 5x the HP, pay 5x the coins and drop fossils for the next
    // Big Bang: the third one (index 29) drops round(1.25^2) = 2. The player's obsidian stats
    // lower the HP and raise the fossils.
    [Fact]
    public void ObsidianLayerIsToughAndDropsPendingFossils()
    {
        StartAt(0, 29, fossils: 1000);
        DirtLayerLogic layer = game.dirtLayerLogic;
        Assert.True(layer.isObsidian);
        Assert.Equal(Math.Round(10 * Math.Pow(1.1, 29) * 5), layer.maxHp);
        Assert.Equal(Math.Round(4 * Math.Pow(1.1, 29) * 5), layer.money);
        Assert.Equal(2, layer.fossils);

        DigLayer();
        GameHost.Wait(1.1f);
        Assert.Equal(2, data.curPendingPrestigeFossils);
        Assert.Equal(1, data.ReadStat(GameStatType.OBSIDIAN_LAYERS_DESTROYED));
        Assert.Equal(0, data.ReadStat(GameStatType.NORMAL_GROUND_LAYERS_DESTROYED));
        Assert.False(game.dirtLayerLogic.isObsidian);

        // Artifacts 3 (-10% obsidian HP) and 4 (+25% obsidian fossils) on the fifth one.
        data.GetArtifactData(3).unlocked = true;
        data.GetArtifactData(4).unlocked = true;
        StartAt(0, 49, fossils: 1000);
        Assert.Equal(Math.Round(10 * Math.Pow(1.1, 49) * 5 * 10 * 0.9), game.dirtLayerLogic.maxHp);
        Assert.Equal(Math.Round(Math.Pow(1.25, 4) * 1.25), game.dirtLayerLogic.fossils);
    }

    // The core sample layer pays no coins but a core sample, completes
    // the planet (stats, count), shows the comic, and then taps, auto taps and dps dig no more.
    [Fact]
    public void CoreSampleLayerCompletesThePlanetAndShowsTheComic()
    {
        StartAt(0, 199, fossils: 1e12);
        Assert.True(game.dirtLayerLogic.isCoreSample);
        DigLayer();
        GameHost.Wait(1.1f);
        Assert.NotNull(GameHost.TryFind("PopupManager/PopupCoreSampleComic"));
        DataPlanet planet = data.GetPlanetData(0);
        Assert.True(planet.currentlyComplete);
        Assert.Equal(1, planet.numTimesCompleted);
        Assert.Equal(1, data.ReadStat(GameStatType.NUM_TIMES_PLANET_COMPLETED));
        Assert.Equal(1, data.ReadStat(GameStatType.NUM_TIMES_PLANET_0_COMPLETED));
        Assert.Equal(1, data.gameSave.coreSamples);
        Assert.Equal(0, data.curMoney);

        GameHost.Click("PopupCoreSampleComic/closeButton");
        Assert.False(Singleton<PopupManager>.Instance.isPopupShowing);
        data.GetDiggerData(0).level = 100;
        double taps = Taps();
        GameHost.Tap(5);
        game.EnableAutoClick(true);
        Assert.Equal(taps, Taps());
        Assert.Equal(200, game.curLayerId);
    }

    // The dps digs while idle; auto clicking taps 10 times a second; with the turbo tapper pack a
    // touch held in the dig area keeps tapping 10 times a second until it is lifted.
    [Fact]
    public void IdleDamageAutoClicksAndHeldTouchesDig()
    {
        StartPlaying();
        data.GetDiggerData(0).level = 20;
        GameHost.Wait(2f);
        Assert.True(game.curLayerId >= 2);

        double taps = Taps();
        game.EnableAutoClick(true);
        GameHost.Wait(1f);
        game.EnableAutoClick(false);
        Assert.InRange(Taps() - taps, 11, 13);
        taps = Taps();
        Assert.Equal(taps, Taps());

        data.turboTapperPackPurchased = true;
        Touch(TouchPhase.Began, 1);
        Touch(TouchPhase.Stationary, 29);
        Assert.InRange(Taps() - taps, 11, 13);
        taps = Taps();
        Assert.Equal(taps, Taps());
    }

    // Instant kills asked for during a layer's destroy transition wait, then land one at a time
    // once the next layer is up.
    [Fact]
    public void InstantKillsDuringTheTransitionAreQueued()
    {
        StartPlaying();
        for (int i = 0; i < 3; i++)
        {
            game.InstantKillLayer();
        }
        Assert.Equal(1, game.curLayerId);
        Assert.True(game.isoTileHandler.dirtLayerBeingDestroyed);
        int layer = 1;
        for (int frame = 0; frame < 60; frame++)
        {
            GameHost.Frames(1);
            Assert.InRange(game.curLayerId, layer, layer + 1);
            layer = game.curLayerId;
        }
        Assert.Equal(3, layer);
        GameHost.Wait(1f);
        Assert.Equal(4 + 4 + 5, data.curMoney);
    }

    // After 30 s without a tap the hero sleeps (animation, stat); the second tap wakes him,
    // the fifth with the turbo tapper pack.
    [Fact]
    public void HeroSleepsAfter30SecondsAndTapsWakeHim()
    {
        StartPlaying();
        GameHost.Wait(29f);
        Assert.False(game.heroSleeping);
        GameHost.Wait(1.5f);
        Assert.True(game.heroSleeping);
        Assert.Equal("sleep", GameHost.Find("hero").GetComponent<Spine.Unity.SkeletonAnimation>().state.GetCurrent(0).Animation.Name);
        Assert.Equal(1, data.ReadStat(GameStatType.NUM_TIMES_PROSPECTOR_FELL_ASLEEP));
        GameHost.Tap(1);
        Assert.True(game.heroSleeping);
        GameHost.Tap(1);
        Assert.False(game.heroSleeping);
        Assert.Equal("dig", GameHost.Find("hero").GetComponent<Spine.Unity.SkeletonAnimation>().state.GetCurrent(0).Animation.Name);

        // A held touch keeps tapping with the pack; he wakes at the fifth tap.
        data.turboTapperPackPurchased = true;
        GameHost.Wait(31f);
        Assert.True(game.heroSleeping);
        double taps = Taps();
        Touch(TouchPhase.Began, 1);
        for (int i = 0; i < 30 && game.heroSleeping; i++)
        {
            Touch(TouchPhase.Stationary, 1);
        }
        Assert.False(game.heroSleeping);
        Assert.Equal(5, Taps() - taps);
    }

    // Earthworms: a first-time player on the first planet meets them from layer 10 on; after a Big
    // Bang, or on another planet, from the start.
    [Fact]
    public void EarthwormsComeFromLayer10OrAtOnceAfterABigBang()
    {
        StartAt(0, 9, fossils: 1000);
        Assert.False(game.earthwormManager.allowEarthworms);
        DigLayer();
        Assert.True(game.earthwormManager.allowEarthworms);

        StartAt(0, 0, timesPrestiged: 1);
        Assert.True(game.earthwormManager.allowEarthworms);
        StartAt(1, 0);
        Assert.True(game.earthwormManager.allowEarthworms);
    }

    // Digging the moon drops moonstones and mars marsbars (and rubies after a Big Bang); the
    // first drop shows the lunar / martian store button.
    [Fact]
    public void MoonAndMarsDropTheirCurrencyAndShowTheirStore()
    {
        StartAt(1, 0, fossils: 1e14);
        UnityEngine.Random.InitState(SEED);
        Assert.Null(GameHost.TryFind("GameHud/lunarStoreButton"));
        for (int i = 0; i < 150 && data.GetMoonstoneDropData().numDirtLayersDroppedMoonstones == 0; i++)
        {
            DigLayer();
        }
        GameHost.Wait(1f);
        Assert.Equal(1, data.curMoonstones);
        Assert.Equal(0, data.curMarsbars + data.curRubies);
        Assert.True(data.FlagIsSet(FlagType.SHOW_LUNAR_STORE));
        Assert.NotNull(GameHost.TryFind("GameHud/lunarStoreButton"));

        StartAt(2, 0, fossils: 1e17, timesPrestiged: 1);
        UnityEngine.Random.InitState(SEED);
        Assert.Null(GameHost.TryFind("GameHud/martianStoreButton"));
        for (int i = 0; i < 150 && (data.curMarsbars == 0 || data.curRubies == 0); i++)
        {
            DigLayer();
        }
        Assert.True(data.curMarsbars > 0 && data.curRubies > 0);
        Assert.Equal(1, data.curMoonstones);
        Assert.NotNull(GameHost.TryFind("GameHud/martianStoreButton"));
    }
}

using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the game as the host does, from a fresh engine and its own data path.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string mDataDir;

    protected GameTest()
    {
        mDataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(mDataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", mDataDir);
        Environment.SetEnvironmentVariable("PLAYFAB_SERVER_DIR", Path.Combine(mDataDir, "playfab-server"));
        Environment.SetEnvironmentVariable("GAME_SIGNED_IN_USER", null);
        Environment.SetEnvironmentVariable("GAME_ADS_READY", null);
        UnityEngine.Purchasing.BillingStore.SetPaysForTests(false);
        ResetStatics();
    }

    // A new process would start with these statics fresh.
    private static void ResetStatics()
    {
        SetStatic("s_HeroSleeping", false);
        SetStatic("s_BuyQuantityTypeIndex", 0);
        SetStatic("s_FirstTimeClassCreated", true);
    }

    private static void SetStatic(string name, object value)
    {
        typeof(ClickGame).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    protected static ClickGame game => ClickGame.Instance;
    protected static PlayerDataManager data => Singleton<PlayerDataManager>.Instance;

    /// <summary>Starts the game, accepts the privacy policy and closes the first tutorial callout.</summary>
    protected void StartPlaying()
    {
        GameHost.Boot();
        GameHost.Toggle("PopupPrivacyConfirmation/acceptButton");
        GameHost.Click("PopupPrivacyConfirmation/yesButton");
        CloseCallout();
    }

    /// <summary>Writes a remote-settings.json into the data path.</summary>
    protected void WriteRemoteSettings(string json)
    {
        File.WriteAllText(Path.Combine(mDataDir, "remote-settings.json"), json);
    }

    public void Dispose()
    {
        EngineHost.Reset();
        try { Directory.Delete(mDataDir, true); } catch (IOException) { }
    }

    /// <summary>Starts the game again from the saved files, as a new start of the app, and closes the
    /// tutorial callout that comes up.</summary>
    protected void Restart()
    {
        ResetStatics();
        GameHost.Boot();
        CloseCallout();
    }

    /// <summary>Saves the game, then restarts it.</summary>
    protected void SaveAndRestart()
    {
        data.SaveData(false);
        Restart();
    }

    /// <summary>The text of the label at PATH.</summary>
    protected static string Text(string path)
    {
        return GameHost.Find(path).GetComponent<TMPro.TextMeshPro>().text;
    }

    /// <summary>Saves and builds the game scene again from the player data, as a planet change does.</summary>
    protected static void ReloadScene()
    {
        Singleton<PlayerDataManager>.Instance.SaveData(true);
        Singleton<SceneManagerFentatra>.Instance.ChangeScene(SceneType.ClickGame, false);
        CloseCallout();
    }

    private static void CloseCallout()
    {
        GameHost.Frames(2);
        if (Singleton<CalloutManager>.Instance.calloutIsShowing)
        {
            GameHost.Click("CalloutManager/calloutButton");
        }
    }

    /// <summary>A save file (gamesave.json or account.json) in the data path.</summary>
    protected JObject ReadSave(string file)
    {
        return JObject.Parse(File.ReadAllText(Path.Combine(mDataDir, file)));
    }

    /// <summary>Changes a save file in the data path.</summary>
    protected void EditSave(string file, Action<JObject> edit)
    {
        JObject json = ReadSave(file);
        edit(json);
        File.WriteAllText(Path.Combine(mDataDir, file), json.ToString());
    }

    protected CloudDataRetrievedStatus mCloudStatus;

    /// <summary>The cloud save's summary (and, in mCloudStatus, the status) as the debug panel's
    /// "Read info from cloud" gets it.</summary>
    protected GameSaveMinimalInfo ReadCloudInfo()
    {
        GameSaveMinimalInfo cloudInfo = null;
        PlayFabManager.RetrievedCloudDataInfoOnly handler = (status, info, account, save) => { mCloudStatus = status; cloudInfo = info; };
        PlayFabManager.OnRetrievedCloudDataInfoOnly += handler;
        try
        {
            GameHost.Option("Read info from cloud");
        }
        finally
        {
            PlayFabManager.OnRetrievedCloudDataInfoOnly -= handler;
        }
        return cloudInfo;
    }

    /// <summary>Every player stat is what a player loaded from the save now would have.</summary>
    protected static void AssertStatsAsLoaded()
    {
        Player loaded = new Player();
        loaded.InitializeCharacter(false);
        foreach (PlayerStatType stat in Enum.GetValues(typeof(PlayerStatType)))
        {
            Assert.True(Math.Abs(loaded.ReadStat(stat) - game.player.ReadStat(stat)) < 1e-9, stat + " differs");
        }
    }

    /// <summary>Runs the action and returns what it printed.</summary>
    protected static string CaptureOutput(Action run)
    {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { run(); } finally { Console.SetOut(old); }
        return output.ToString();
    }
}

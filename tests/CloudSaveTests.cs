using System;
using System.Collections.Generic;
using System.IO;
using PlayFab;
using PlayFab.ClientModels;
using Xunit;

public class CloudSaveTests : GameTest
{
    // Puts a save in the cloud for the signed-in player, as another device would have.
    private static void PutInCloud(string base64Save)
    {
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = new Dictionary<string, string> { { "savegame", base64Save } } }, result => { }, null);
    }

    // A signed-in player is logged in to PlayFab, the save goes up 5 s after login and then
    // every 2 minutes from the login; another data path downloads it after the confirmation and reloads with it.
    [Fact]
    public void SaveUploadedOnOneDeviceIsDownloadedOnAnother()
    {
        Environment.SetEnvironmentVariable("GAME_SIGNED_IN_USER", "u1:Alice");
        StartPlaying();
        Assert.True(PlayFabManager.Instance.loggedIn);
        data.AwardFossils(50);
        GameHost.Wait(6);
        Assert.Equal(50, ReadCloudInfo().fossils);
        data.AwardFossils(20);
        GameHost.Wait(110);
        Assert.Equal(50, ReadCloudInfo().fossils);
        GameHost.Wait(5);
        Assert.Equal(70, ReadCloudInfo().fossils);

        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(mDataDir, "second-device"));
        StartPlaying();
        Assert.Equal(0, data.curFossils);
        ClickGame before = game;
        GameHost.Option("Download from cloud");
        Assert.Contains("Fossils: 70", Text("ModalDialogManager/DialogLoadSaveCloudConfirmation/cloudGameSaveInfoLabel"));
        GameHost.Click("ModalDialogManager/DialogLoadSaveCloudConfirmation/yesButton");
        GameHost.Frames(1);
        Assert.Equal(70, data.curFossils);
        Assert.NotSame(before, game);

        GameHost.Option("PlayFab Sign Out");
        Assert.False(PlayFabManager.Instance.loggedIn);
        Assert.Null(ReadCloudInfo());
        Assert.Equal(CloudDataRetrievedStatus.Fail, mCloudStatus);
    }

    // A cloud save of a newer game version is refused (info, download, import) and not overwritten
    // by an automatic upload; a cloud save that is further on is kept by an automatic upload and
    // overwritten by a manual one only after the confirmation.
    [Fact]
    public void NewerCloudVersionIsRefusedAndANewerCloudNeedsConfirmation()
    {
        Environment.SetEnvironmentVariable("GAME_SIGNED_IN_USER", "u1");
        StartPlaying();
        data.dataAccount.saveFileVersion = PlayerDataManager.CURRENT_SAVE_FILE_VERSION + 1;
        string newerVersion = data.GetCurrentGameSaveAsBase64Compressed();
        data.dataAccount.saveFileVersion = PlayerDataManager.CURRENT_SAVE_FILE_VERSION;
        PutInCloud(newerVersion);

        Assert.Null(ReadCloudInfo());
        Assert.Equal(CloudDataRetrievedStatus.CloudDataNewerThanLocalGameSaveVersion, mCloudStatus);
        GameHost.Option("Download from cloud");
        Assert.Equal(L.Get("CloudSaveImportDialogVersionMismatch"), Text("ModalDialogManager/DialogMessageOneButton/messageLabel"));
        GameHost.Click("ModalDialogManager/DialogMessageOneButton/okayButton");
        GameHost.Option("Upload to cloud (automatic)");
        ReadCloudInfo();
        Assert.Equal(CloudDataRetrievedStatus.CloudDataNewerThanLocalGameSaveVersion, mCloudStatus);
        ReloadScene();
        Assert.Equal(PlayerDataManager.CURRENT_SAVE_FILE_VERSION, data.dataAccount.saveFileVersion);

        data.ModifyStat(GameStatType.PLAY_TIME, 1000);
        PutInCloud(data.GetCurrentGameSaveAsBase64Compressed());
        data.ModifyStat(GameStatType.PLAY_TIME, -1000);
        GameHost.Option("Upload to cloud (automatic)");
        Assert.False(ModalDialogManager.Instance.dialogIsShowing);
        Assert.InRange(ReadCloudInfo().playTimeS, 1000, 1010);
        GameHost.Option("Upload to cloud (manual)");
        GameHost.Click("ModalDialogManager/DialogLoadSaveCloudConfirmation/noButton");
        Assert.InRange(ReadCloudInfo().playTimeS, 1000, 1010);
        GameHost.Option("Upload to cloud (manual)");
        GameHost.Click("ModalDialogManager/DialogLoadSaveCloudConfirmation/yesButton");
        Assert.True(ReadCloudInfo().playTimeS < 1000);
    }
}

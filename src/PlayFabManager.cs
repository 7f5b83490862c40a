/*
 * Links the signed-in platform account to a PlayFab account by custom ID, then reads, compares and
 * writes one compressed base64 save stored under a single user-data key. A successful sign-in
 * event from GameCenterManagerAndroid starts the login. The login result updates the PlayFab
 * display name and schedules a first autosave, after which Update drives periodic autosaves. The
 * load path and the save path both fetch the cloud blob, extract it, and compare its summary with
 * local progress through CloudIsNewer. Depending on that comparison they either ask the player
 * through modal dialogs or overwrite the cloud copy. Outcomes reach listeners through three static
 * events, and every save attempt shares one rate-limit counter.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

public class PlayFabManager : PersistentSingleton<PlayFabManager>
{
    const string PLAYFAB_EDITOR_CUSTOM_TEST_ID = "PlayFabEditorTest1";
    /// <summary>
    /// The single user-data key under which the whole save blob is both requested and written.
    /// </summary>
    const string CLOUD_SAVE_NAME = "savegame";

    /// <summary>
    /// Delay after a successful login before the first autosave, scheduled with Invoke in
    /// ProcessLoginResultAndSync.
    /// </summary>
    const float SECONDS_BEFORE_INITIAL_CLOUD_SAVE = 5f;
    /// <summary>
    /// 2 × 60 = 120 seconds of unscaled time, counted in Update, so a paused timeScale does not
    /// stop autosaving.
    /// </summary>
    const float SECONDS_BETWEEN_AUTO_CLOUD_SAVES = 2f * 60f; // autosave every x minutes
    /// <summary>
    /// Compared against the integer counter, so the fifth attempt inside one window reports failure
    /// without touching the network.
    /// </summary>
    const float MAX_CLOUD_SAVES_PER_TIME_PERIOD = 4; // max number of times the game can be autosaved to the cloud per time period
    /// <summary>
    /// Length of the rate-limit window; Update resets the counter only while logged in.
    /// </summary>
    const float RESET_CLOUD_SAVES_COUNT_SECONDS = 15; // number of seconds per time period that the max of x cloud autosaves applies

    /// <summary>
    /// Null or empty means logged out, which is what loggedIn checks; it is set only from a
    /// successful login result.
    /// </summary>
    private string mPlayFabId;

    /// <summary>
    /// The optional arguments stay null for Fail and for the newer-version status, and all three
    /// are filled only on Success.
    /// </summary>
    public delegate void RetrievedCloudDataInfoOnly(CloudDataRetrievedStatus cloudDataRetrievedStatus, GameSaveMinimalInfo cloudGameSaveData = null, DataAccount accountData = null, GameSave gameSave = null);
    public static event RetrievedCloudDataInfoOnly OnRetrievedCloudDataInfoOnly;

    public delegate void DataLoadedFromCloud();
    public static event DataLoadedFromCloud OnDataLoadedFromCloud;

    /// <summary>
    /// gameSaved is false with a null summary whenever no write happened, and true with the summary
    /// of the data sent after a successful write.
    /// </summary>
    public delegate void DataSavedToCloud(bool gameSaved, GameSaveMinimalInfo cloudGameSaveData);
    public static event DataSavedToCloud OnDataSavedToCloud;

    /// <summary>
    /// Accumulated unscaled seconds toward the next periodic autosave; cleared on logout and
    /// whenever it reaches the interval.
    /// </summary>
    private float mTimeSinceLastCloudSaveS;

    /// <summary>
    /// Seconds elapsed in the current rate-limit window, paired with the attempt count below.
    /// </summary>
    private float mMaxCloudSavesElapsedS;
    /// <summary>
    /// Incremented by every SyncGameStateWithCloud call that gets past the limit check, whether or
    /// not a save follows.
    /// </summary>
    private int mNumCloudSavesThisPeriod;

    /// <summary>
    /// Subscribes to static events, which hold a reference to this instance until OnDisable removes
    /// the handlers.
    /// </summary>
    void OnEnable()
    {
        GameCenterManagerAndroid.OnPlayerSignedIn += HandlePlayerSignedInGameCenterOrGoogleGames;
        GameCenterManagerAndroid.OnPlayerSignedOut += HandlePlayerSignedOutGoogleGames;
    }

    void OnDisable()
    {
        GameCenterManagerAndroid.OnPlayerSignedIn -= HandlePlayerSignedInGameCenterOrGoogleGames;
        GameCenterManagerAndroid.OnPlayerSignedOut -= HandlePlayerSignedOutGoogleGames;
    }

    /// <summary>
    /// A failed sign-in is ignored, so the player stays logged out of PlayFab.
    /// </summary>
    private void HandlePlayerSignedInGameCenterOrGoogleGames(bool success)
    {
        if (success)
        {
            LoginAndSyncWithPlayFab();
        }
    }


    private void HandlePlayerSignedOutGoogleGames()
    {
        LogOut();
    }

    /// <summary>
    /// Derived from mPlayFabId alone; no session state is checked.
    /// </summary>
    public bool loggedIn
    {
        get { return !string.IsNullOrEmpty(mPlayFabId); }
    }

    /// <summary>
    /// Cancels a pending first autosave and clears the id, which makes every load and save report
    /// failure and stops Update from counting. The rate-limit counters are left as they are.
    /// </summary>
    public void LogOut()
    {
        CancelInvoke("SyncGameStateWithCloudAutoSave");
        mTimeSinceLastCloudSaveS = 0f;

        mPlayFabId = null;
    }

    private void ReLoginAndSyncWithPlayFab()
    {
        // Logging out first is required, because LoginAndSyncWithPlayFab returns early while
        // loggedIn is still true.
        LogOut();
        LoginAndSyncWithPlayFab();
    }

    public void LoginAndSyncWithPlayFab()
    {
        // Repeated calls while logged in do nothing.
        if (loggedIn) return;

        LoginAndSyncWithGoogleAccount();
    }

    /// <summary>
    /// CreateAccount makes the first login with an unknown ID create a PlayFab account. The
    /// requested account info lets ProcessLoginResultAndSync compare display names. On error the
    /// failure is only logged and mPlayFabId stays null.
    /// </summary>
    private void LoginAndSyncWithCustomID(string customId)
    {
        Session.Log("PlayFabManager: logging in with custom ID: {0}", customId);

        var getPlayerCombinedInfoRequestParams = new GetPlayerCombinedInfoRequestParams { GetUserAccountInfo = true};
        var loginRequest = new LoginWithCustomIDRequest
        {
            TitleId = PlayFabSettings.TitleId,
            CreateAccount = true,
            CustomId = customId,
            InfoRequestParameters = getPlayerCombinedInfoRequestParams
        };

        PlayFabClientAPI.LoginWithCustomID(loginRequest, ProcessLoginResultAndSync, (PlayFabError error) => {
            Session.Log("PlayFabManager: error logging in player with custom ID: {0}", error.ErrorMessage);
        });
    }

    /// <summary>
    /// Uses the platform user id as the PlayFab custom ID; when the local user is not authenticated
    /// nothing happens and no event fires.
    /// </summary>
    private void LoginAndSyncWithGoogleAccount()
    {
        if (Social.localUser.authenticated)
        {
            LoginAndSyncWithCustomID(Social.localUser.id);
        }
    }

    private void LoginAndSyncWithGameCenterAccount()
    {
        if (Social.localUser.authenticated)
        {
            LoginAndSyncWithCustomID(Social.localUser.id);
        }
    }

    /// <summary>
    /// Runs only on a successful login. It stores the id that enables all later requests, syncs the
    /// display name, then restarts the autosave schedule.
    /// </summary>
    private void ProcessLoginResultAndSync(LoginResult loginResult)
    {
        mPlayFabId = loginResult.PlayFabId;
        if (loginResult.NewlyCreated)
        {
            Session.Log("PlayFabManager: new PlayFab account created, PlayFabId: {0}", mPlayFabId);
        }
        else
        {
            Session.Log("PlayFabManager: found existing PlayFab account, PlayFabId: {0}", mPlayFabId);
        }

        if (loginResult.InfoResultPayload != null && loginResult.InfoResultPayload.AccountInfo != null)
        {
            Session.Log("PlayFabManager: current display name: {0}", loginResult.InfoResultPayload.AccountInfo.TitleInfo.DisplayName);
            string playerDisplayName = PlayerDisplayName();
            string currentPlayFabDisplayName = loginResult.InfoResultPayload.AccountInfo.TitleInfo.DisplayName;
            // Pushes the platform user name when PlayFab has no display name or a different one;
            // the update is fire-and-forget and only logs its outcome.
            if (currentPlayFabDisplayName == null || currentPlayFabDisplayName.Equals(playerDisplayName) == false)
            {
                Session.Log("currentPlayFabDisplayName: {0}, playerDisplayName: {1}, updating display name in PlayFab...", currentPlayFabDisplayName, playerDisplayName);
                var updateUserTitleDisplayNameRequest = new UpdateUserTitleDisplayNameRequest { DisplayName = playerDisplayName};
                PlayFabClientAPI.UpdateUserTitleDisplayName(updateUserTitleDisplayNameRequest, (UpdateUserTitleDisplayNameResult result) =>
                {
                    Session.Log("PlayFabManager: set player display name to: {0}", playerDisplayName);
                }, (PlayFabError error) =>
                {
                    Session.Log("PlayFabManager: error setting player display name: {0}", error.ErrorMessage);
                });
            }
        }

        // Cancelling first keeps repeated logins from stacking scheduled saves; the first save
        // runs 5 seconds after login, then Update takes over every 120 seconds.
        CancelInvoke("SyncGameStateWithCloudAutoSave");
        Invoke("SyncGameStateWithCloudAutoSave", SECONDS_BEFORE_INITIAL_CLOUD_SAVE);
    }

    private string PlayerDisplayName()
    {
        return Social.localUser.userName;
    }

    /// <summary>
    /// Reads the cloud save and reports only a summary and the extracted objects; nothing local is
    /// changed and no dialog is shown.
    /// </summary>
    public void LoadFromCloudInfoOnly()
    {
        if (!loggedIn)
        {
            if (OnRetrievedCloudDataInfoOnly != null)
            {
                OnRetrievedCloudDataInfoOnly(CloudDataRetrievedStatus.Fail);
            }
            return;
        }

        var getRequest = new GetUserDataRequest
        {
            PlayFabId = mPlayFabId,
            Keys = new List<string> { CLOUD_SAVE_NAME }
        };

        PlayFabClientAPI.GetUserData(getRequest, (result) =>
        {
            // A missing or empty result means there is no cloud save, and it is reported as Fail.
            if (result.Data == null || result.Data.Count == 0)
            {
                if (OnRetrievedCloudDataInfoOnly != null)
                {
                    OnRetrievedCloudDataInfoOnly(CloudDataRetrievedStatus.Fail);
                }
            }
            else
            {
                string cloudSaveStringBase64 = result.Data[CLOUD_SAVE_NAME].Value;

                DataAccount cloudDataAccountData = new DataAccount();
                GameSave cloudGameSave = new GameSave();

                // Fills the two ref objects from the compressed base64 string; the return value
                // tells whether extraction succeeded.
                bool extractionResult = GameSaveManager.ExtractSaveDataFromBase64StringCompressed(cloudSaveStringBase64, ref cloudDataAccountData, ref cloudGameSave);

                // The version check runs before the extraction result is looked at. Data from a
                // newer game version is reported as such even when extraction failed, for example
                // cloud version 5 against local 4.
                if (cloudDataAccountData != null && cloudDataAccountData.saveFileVersion > PlayerDataManager.CURRENT_SAVE_FILE_VERSION)
                {
                    if (OnRetrievedCloudDataInfoOnly != null)
                    {
                        OnRetrievedCloudDataInfoOnly(CloudDataRetrievedStatus.CloudDataNewerThanLocalGameSaveVersion);
                    }
                    return;
                }

                if (extractionResult)
                {
                    // The summary holds play time, fossils rounded down, prestige count and the
                    // cloud save version.
                    GameSaveMinimalInfo cloudGameSaveMinimalInfoData = new GameSaveMinimalInfo(cloudGameSave.statsData.ReadValueInt(GameStatType.PLAY_TIME), System.Math.Floor(cloudGameSave.fossils), cloudGameSave.statsData.ReadValueInt(GameStatType.NUM_TIMES_PRESTIGED), cloudDataAccountData.saveFileVersion);
                    if (OnRetrievedCloudDataInfoOnly != null)
                    {
                        OnRetrievedCloudDataInfoOnly(CloudDataRetrievedStatus.Success, cloudGameSaveMinimalInfoData, cloudDataAccountData, cloudGameSave);
                    }
                }
                else
                {
                    if (OnRetrievedCloudDataInfoOnly != null)
                    {
                        OnRetrievedCloudDataInfoOnly(CloudDataRetrievedStatus.Fail);
                    }
                }
            }
        }, (error) =>
        {
            // After a session error the player is logged out and a new login starts, but this
            // request still reports Fail; callers must retry once login completes.
            switch (error.Error)
            {
                case PlayFabErrorCode.InvalidSessionTicket:
                    ReLoginAndSyncWithPlayFab();
                    goto default;
                case PlayFabErrorCode.NotAuthenticated:
                    ReLoginAndSyncWithPlayFab();
                    goto default;
                default:
                    if (OnRetrievedCloudDataInfoOnly != null)
                    {
                        OnRetrievedCloudDataInfoOnly(CloudDataRetrievedStatus.Fail);
                    }
                    break;
            }
        });
    }

    /// <summary>
    /// Fires OnDataLoadedFromCloud exactly once on every path, so the event means the request
    /// finished, not that data was applied. Importing happens only when the player confirms the
    /// dialog.
    /// </summary>
    public void LoadFromCloud()
    {
        if (!loggedIn)
        {
            if (OnDataLoadedFromCloud != null)
            {
                OnDataLoadedFromCloud();
            }
            return;
        }

        var getRequest = new GetUserDataRequest
        {
            PlayFabId = mPlayFabId,
            Keys = new List<string> { CLOUD_SAVE_NAME }
        };

        PlayFabClientAPI.GetUserData(getRequest, result =>
        {
            if (result.Data == null || result.Data.Count == 0)
            {
                if (OnDataLoadedFromCloud != null)
                {
                    OnDataLoadedFromCloud();
                }
            }
            else
            {
                string cloudSaveStringBase64 = result.Data[CLOUD_SAVE_NAME].Value;

                DataAccount cloudDataAccountData = new DataAccount();
                GameSave cloudGameSave = new GameSave();

                bool extractionResult = GameSaveManager.ExtractSaveDataFromBase64StringCompressed(cloudSaveStringBase64, ref cloudDataAccountData, ref cloudGameSave);

                if (extractionResult)
                {
                    // Unlike the info-only path, the version is checked only after a successful
                    // extraction.
                    if (cloudDataAccountData.saveFileVersion > PlayerDataManager.CURRENT_SAVE_FILE_VERSION)
                    {
                        var messageDataOneBtn = new DialogDataMessageOneButton(L.Get("CloudSaveImportDialogVersionMismatch"), UiTransitionType.Grow);
                        Singleton<ModalDialogManager>.Instance.ShowDialog<DialogMessageOneButton>("Load cloud save - cloud data newer than game version", messageDataOneBtn);
                        if (OnDataLoadedFromCloud != null)
                        {
                            OnDataLoadedFromCloud();
                        }
                    }
                    else
                    {
                        // The local summary always carries the current save version, so
                        // CloudIsNewer sees a version difference whenever the cloud save is older
                        // or newer.
                        GameSaveMinimalInfo localGameSaveMinimalInfo = new GameSaveMinimalInfo(Singleton<PlayerDataManager>.Instance.ReadStatInt(GameStatType.PLAY_TIME), System.Math.Floor(Singleton<PlayerDataManager>.Instance.curFossils), Singleton<PlayerDataManager>.Instance.ReadStatInt(GameStatType.NUM_TIMES_PRESTIGED), PlayerDataManager.CURRENT_SAVE_FILE_VERSION);
                        GameSaveMinimalInfo cloudGameSaveMinimalInfo = new GameSaveMinimalInfo(cloudGameSave.statsData.ReadValueInt(GameStatType.PLAY_TIME), System.Math.Floor(cloudGameSave.fossils), cloudGameSave.statsData.ReadValueInt(GameStatType.NUM_TIMES_PRESTIGED), cloudDataAccountData.saveFileVersion);
                        bool isCloudMoreRecent = CloudIsNewer(localGameSaveMinimalInfo, cloudGameSaveMinimalInfo);

                        // The confirm callback imports the save; the cancel callback is null, so
                        // declining just closes the dialog.
                        var confirmDialogData = new DialogDataLoadSaveCloudConfirmation(true, localGameSaveMinimalInfo, cloudGameSaveMinimalInfo, isCloudMoreRecent, null, () =>
                        {
                            // Queues the original base64 string rather than the extracted objects;
                            // PlayerDataManager applies it when the ClickGame scene reloads.
                            Singleton<PlayerDataManager>.Instance.SetPendingBase64SaveDataToImportCompressed(cloudSaveStringBase64);

                            Singleton<PopupManager>.Instance.DismissPopup();
                            Singleton<SceneManagerFentatra>.Instance.ChangeScene(SceneType.ClickGame, false);
                        }, UiTransitionType.Grow);
                        Singleton<ModalDialogManager>.Instance.ShowDialog<DialogLoadSaveCloudConfirmation>("Confirm cloud save data import", confirmDialogData);
                        // Fires as soon as the dialog is shown, before the player has decided.
                        if (OnDataLoadedFromCloud != null)
                        {
                            OnDataLoadedFromCloud();
                        }
                    }
                }
                else
                {
                    // Covers cloud data that exists but could not be extracted.
                    ShowInvalidImportDataDialog();
                    if (OnDataLoadedFromCloud != null)
                    {
                        OnDataLoadedFromCloud();
                    }
                }
            }
        }, (error) =>
        {
            switch (error.Error)
            {
                case PlayFabErrorCode.InvalidSessionTicket:
                    ReLoginAndSyncWithPlayFab();
                    goto default;
                case PlayFabErrorCode.NotAuthenticated:
                    ReLoginAndSyncWithPlayFab();
                    goto default;
                default:
                    if (OnDataLoadedFromCloud != null)
                    {
                        OnDataLoadedFromCloud();
                    }
                    break;
            }
        });
    }

    public void SaveToCloud(bool autoSave)
    {
        SyncGameStateWithCloud(autoSave);
    }

    /// <summary>
    /// A parameterless wrapper, so Invoke and CancelInvoke can address it by the name string used
    /// in this class; renaming it breaks those calls.
    /// </summary>
    private void SyncGameStateWithCloudAutoSave()
    {
        SyncGameStateWithCloud(true);
    }

    /// <summary>
    /// Fetches the cloud save before writing, so a cloud copy with more progress is never replaced
    /// without a decision. A manual save asks the player; an autosave skips the write.
    /// </summary>
    private void SyncGameStateWithCloud(bool autoSave)
    {
        // With four attempts already counted in the current 15-second window, the call reports
        // false and returns.
        if (mNumCloudSavesThisPeriod >= MAX_CLOUD_SAVES_PER_TIME_PERIOD)
        {
            if (OnDataSavedToCloud != null)
            {
                OnDataSavedToCloud(false, null); // save not executed, returning false
            }
            return;
        }
        // Counted before the remaining checks, so attempts made while logged out also use up the
        // quota.
        mNumCloudSavesThisPeriod += 1;

        // Returns without raising OnDataSavedToCloud.
        if (!Singleton<PlayerDataManager>.exists)
        {
            return;
        }

        if (!loggedIn)
        {
            if (OnDataSavedToCloud != null)
            {
                OnDataSavedToCloud(false, null); // save not executed, returning false
            }
            return;
        }

        var getRequest = new GetUserDataRequest
        {
            PlayFabId = mPlayFabId,
            Keys = new List<string> { CLOUD_SAVE_NAME }
        };

        PlayFabClientAPI.GetUserData(getRequest, result =>
        {
            // With no cloud save yet, the local state is written directly.
            if (result.Data == null || result.Data.Count == 0)
            {
                OverwriteCloudGameState();
            }
            else
            {
                string cloudSaveStringBase64 = result.Data[CLOUD_SAVE_NAME].Value;

                DataAccount cloudDataAccountData = new DataAccount();
                GameSave cloudGameSave = new GameSave();

                bool extractionResult = GameSaveManager.ExtractSaveDataFromBase64StringCompressed(cloudSaveStringBase64, ref cloudDataAccountData, ref cloudGameSave);

                // An autosave stops silently when the cloud save comes from a newer game version.
                // A manual save continues to the comparison.
                if (autoSave && cloudDataAccountData != null && cloudDataAccountData.saveFileVersion > PlayerDataManager.CURRENT_SAVE_FILE_VERSION)
                {
                    return;
                }

                if (extractionResult)
                {
                    GameSaveMinimalInfo localGameSaveData = new GameSaveMinimalInfo(Singleton<PlayerDataManager>.Instance.ReadStatInt(GameStatType.PLAY_TIME), System.Math.Floor(Singleton<PlayerDataManager>.Instance.curFossils), Singleton<PlayerDataManager>.Instance.ReadStatInt(GameStatType.NUM_TIMES_PRESTIGED), PlayerDataManager.CURRENT_SAVE_FILE_VERSION);
                    GameSaveMinimalInfo cloudGameSaveData = new GameSaveMinimalInfo(cloudGameSave.statsData.ReadValueInt(GameStatType.PLAY_TIME), System.Math.Floor(cloudGameSave.fossils), cloudGameSave.statsData.ReadValueInt(GameStatType.NUM_TIMES_PRESTIGED), cloudDataAccountData.saveFileVersion);
                    bool cloudIsMoreRecent = CloudIsNewer(localGameSaveData, cloudGameSaveData);
                    // When the cloud is ahead, an autosave does nothing and raises no event; only
                    // a manual save asks the player.
                    if (cloudIsMoreRecent)
                    {
                        if (!autoSave)
                        {
                            // Cancelling reports false; confirming overwrites the cloud with local
                            // data.
                            var confirmDialogData = new DialogDataLoadSaveCloudConfirmation(false, localGameSaveData, cloudGameSaveData, cloudIsMoreRecent, () => {
                                if (OnDataSavedToCloud != null)
                                {
                                    OnDataSavedToCloud(false, null); // save not executed, returning false
                                }
                            }, () =>
                            {
                            OverwriteCloudGameState();
                            }, UiTransitionType.Grow);
                            Singleton<ModalDialogManager>.Instance.ShowDialog<DialogLoadSaveCloudConfirmation>("Confirm overwrite cloud save with local save data", confirmDialogData);
                        }
                    }
                    else
                    {
                        OverwriteCloudGameState();
                    }
                }
                else
                {
                    // Cloud data that cannot be extracted is replaced with the local save without
                    // asking.
                    OverwriteCloudGameState();
                }
            }
        }, (error) =>
        {
            switch (error.Error)
            {
                case PlayFabErrorCode.InvalidSessionTicket:
                    ReLoginAndSyncWithPlayFab();
                    goto default;
                case PlayFabErrorCode.NotAuthenticated:
                    ReLoginAndSyncWithPlayFab();
                    goto default;
                default:
                    if (OnDataSavedToCloud != null)
                    {
                        OnDataSavedToCloud(false, null); // save not executed, returning false
                    }
                    break;
            }
        });
    }

    /// <summary>
    /// Serializes the current local save and writes it under the save key, then reports the outcome
    /// through OnDataSavedToCloud.
    /// </summary>
    private void OverwriteCloudGameState()
    {
        if (!loggedIn)
        {
            if (OnDataSavedToCloud != null)
            {
                OnDataSavedToCloud(false, null); // save not executed, returning false
            }
            return;
        }

        var serializedData = new Dictionary<string, string>();
        serializedData.Add(CLOUD_SAVE_NAME, Singleton<PlayerDataManager>.Instance.GetCurrentGameSaveAsBase64Compressed());

        // The summary is taken at the same moment as the serialized data, so the success event
        // describes exactly what was sent, even if play continues while the request is in flight.
        GameSaveMinimalInfo cloudGameSaveMinimalInfoTemp = new GameSaveMinimalInfo(Singleton<PlayerDataManager>.Instance.ReadStatInt(GameStatType.PLAY_TIME), System.Math.Floor(Singleton<PlayerDataManager>.Instance.curFossils), Singleton<PlayerDataManager>.Instance.ReadStatInt(GameStatType.NUM_TIMES_PRESTIGED), PlayerDataManager.CURRENT_SAVE_FILE_VERSION);

        // No PlayFabId is given, so the write goes to the logged-in player.
        var updateUserDataRequest = new UpdateUserDataRequest
        {
            Data = serializedData
        };
        PlayFabClientAPI.UpdateUserData(updateUserDataRequest, (result) =>
        {
            if (OnDataSavedToCloud != null)
            {
                OnDataSavedToCloud(true, cloudGameSaveMinimalInfoTemp); // save executed, returning true
            }
        }, (error) =>
        {
            switch (error.Error)
            {
                case PlayFabErrorCode.InvalidSessionTicket:
                    ReLoginAndSyncWithPlayFab();
                    goto default;
                case PlayFabErrorCode.NotAuthenticated:
                    ReLoginAndSyncWithPlayFab();
                    goto default;
                default:
                    if (OnDataSavedToCloud != null)
                    {
                        OnDataSavedToCloud(false, null); // save not executed, returning false
                    }
                    break;
            }
        });
    }

    /// <summary>
    /// Returns true if any one of version, prestige count or play time is higher in the cloud;
    /// fossils are not compared. For example, local at version 3, prestige 2 and 5000 s against
    /// cloud at version 3, prestige 1 and 6000 s gives true through play time alone. Equal values
    /// in all three fields give false.
    /// </summary>
    private bool CloudIsNewer(GameSaveMinimalInfo localGameSaveData, GameSaveMinimalInfo cloudGameSaveData)
    {
        if (localGameSaveData.gameSaveVersion < cloudGameSaveData.gameSaveVersion || localGameSaveData.numTimesPrestiged < cloudGameSaveData.numTimesPrestiged || localGameSaveData.playTimeS < cloudGameSaveData.playTimeS)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Shown when cloud data exists but could not be extracted during a full load.
    /// </summary>
    private void ShowInvalidImportDataDialog()
    {
        var messageDataOneBtn = new DialogDataMessageOneButton(L.Get("CloudSaveImportDialogInvalidData"), UiTransitionType.Grow);
        Singleton<ModalDialogManager>.Instance.ShowDialog<DialogMessageOneButton>("Import cloud save file - import data invalid or not found", messageDataOneBtn);
    }

    /// <summary>
    /// Both timers advance only while logged in and use unscaled time. The window resets every 15
    /// seconds. The autosave timer resets at 120 seconds even when ClickGame is missing or changing
    /// scenes, so a skipped save waits another full interval.
    /// </summary>
    public void Update()
    {
        if (!loggedIn)
        {
            return;
        }

        // Reset/increment tps timers
        mMaxCloudSavesElapsedS += Time.unscaledDeltaTime;
        if (mMaxCloudSavesElapsedS >= RESET_CLOUD_SAVES_COUNT_SECONDS)
        {
            mMaxCloudSavesElapsedS = 0;
            mNumCloudSavesThisPeriod = 0;
        }

        mTimeSinceLastCloudSaveS += Time.unscaledDeltaTime;
        if (mTimeSinceLastCloudSaveS >= SECONDS_BETWEEN_AUTO_CLOUD_SAVES)
        {
            mTimeSinceLastCloudSaveS = 0f;
            if (Singleton<ClickGame>.exists && !Singleton<ClickGame>.Instance.isChangingScenes)
            {
                SyncGameStateWithCloud(true);
            }
        }
    }

}

/*
 * Asks the player to confirm loading a game save from the cloud or saving one to it, showing the
 * local and cloud save details side by side. SetData fills the labels from the dialog data and
 * stores the No and Yes callbacks. The buttons, and Escape acting as No, run at most one of the
 * callbacks through the shared mDisableInput flag, then close the dialog. OnDestroy drops the
 * callbacks from both this object and the data.
 */
#define ENABLE_SESSION_LOG

using System;
using TMPro;
using UnityEngine;

public class DialogLoadSaveCloudConfirmation : DialogBase
{
    public TextMeshPro headingLabel;
    public TextMeshPro localGameSaveInfoLabel;
    public TextMeshPro cloudGameSaveInfoLabel;
    public TextMeshPro confirmationLabel;
    public tk2dUIItem noButton;
    public tk2dUIItem yesButton;

    private Action mOnButtonNoClicked;
    private Action mOnButtonYesClicked;
    private bool mDisableInput;

    private void OnEnable()
    {
        noButton.OnClick += HandleNoClicked;
        yesButton.OnClick += HandleYesClicked;
    }

    private void OnDisable()
    {
        noButton.OnClick -= HandleNoClicked;
        yesButton.OnClick -= HandleYesClicked;
    }

    private void HandleNoClicked()
    {
        DialogDataLoadSaveCloudConfirmation data = (DialogDataLoadSaveCloudConfirmation)dialogData;
        // The data is read before the guard only so the log says whether this is a load or a save.
        Session.Log("Clicked no for DialogLoadSaveCloudConfirmation for {0}", data.handlingLoadFromCloud ? "loading from cloud" : "saving to cloud");

        if (mDisableInput)
            return;

        // Setting this first means a Yes after a No, or a repeated Escape, no longer runs any
        // callback.
        mDisableInput = true;

        // Call the callback (e.g. we clicked No button) if provided
        if (mOnButtonNoClicked != null)
        {
            mOnButtonNoClicked();
        }

        ModalDialogManager.Instance.CloseDialog();
    }

    private void HandleYesClicked()
    {
        DialogDataLoadSaveCloudConfirmation data = (DialogDataLoadSaveCloudConfirmation)dialogData;
        Session.Log("Clicked yes for DialogLoadSaveCloudConfirmation for {0}", data.handlingLoadFromCloud ? "loading from cloud" : "saving to cloud");

        if (mDisableInput)
            return;

        mDisableInput = true;

        // Call the callback (e.g. we clicked Yes button) if provided
        if (mOnButtonYesClicked != null)
        {
            mOnButtonYesClicked();
        }

        ModalDialogManager.Instance.CloseDialog();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !CalloutManager.Instance.calloutIsShowing)
        {
            // Escape counts as No unless a callout is showing.
            HandleNoClicked();
        }
    }

    public override void SetData(IGuiData dialogData)
    {
        base.SetData(dialogData);

        DialogDataLoadSaveCloudConfirmation data = (DialogDataLoadSaveCloudConfirmation)dialogData;

        // Each template token is replaced in turn; fossils are floored before formatting, so
        // 1234.7 is shown from 1234.
        localGameSaveInfoLabel.text = L.Get("CloudSaveImportDialogLocalSaveFileInfo")
            .Replace("[play_time]", Helpers.FormatTimeHoursMinutesAndSeconds(data.localGameSaveInfo.playTimeS, true))
            .Replace("[fossils]", Math.Floor(data.localGameSaveInfo.fossils).SpecialFormat())
            .Replace("[big_bangs]", data.localGameSaveInfo.numTimesPrestiged.ToString())
            .Replace("[version]", data.localGameSaveInfo.gameSaveVersion.ToString());

        cloudGameSaveInfoLabel.text = L.Get("CloudSaveImportDialogCloudSaveFileInfo")
            .Replace("[play_time]", Helpers.FormatTimeHoursMinutesAndSeconds(data.cloudGameSaveInfo.playTimeS, true))
            .Replace("[fossils]", Math.Floor(data.cloudGameSaveInfo.fossils).SpecialFormat())
            .Replace("[big_bangs]", data.cloudGameSaveInfo.numTimesPrestiged.ToString())
            .Replace("[version]", data.cloudGameSaveInfo.gameSaveVersion.ToString());

        // Loading uses the import heading and warns when the cloud save is not the newer one;
        // saving always shows the cloud-newer text, whatever cloudIsNewer holds.
        if (data.handlingLoadFromCloud)
        {
            headingLabel.text = L.Get("CloudSaveImportDialogImportConfirmationHeading");
            if (!data.cloudIsNewer)
            {
                confirmationLabel.text = L.Get("CloudSaveImportDialogImportConfirmationLocalNewer");
            }
            else
            {
                confirmationLabel.text = L.Get("CloudSaveImportDialogImportConfirmation");
            }
        }
        else
        {
            headingLabel.text = L.Get("CloudSaveImportDialogSaveConfirmationHeading");
            confirmationLabel.text = L.Get("CloudSaveImportDialogSaveConfirmationCloudNewer");
        }

        // Either callback may be null; the matching handler then only closes the dialog.
        mOnButtonNoClicked = data.buttonNoClicked;
        mOnButtonYesClicked = data.buttonYesClicked;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Both this object's callbacks and the data's are cleared, so neither keeps the callbacks'
        // targets referenced.
        mOnButtonNoClicked = null;
        mOnButtonYesClicked = null;

        DialogDataLoadSaveCloudConfirmation data = (DialogDataLoadSaveCloudConfirmation)dialogData;
        data.buttonNoClicked = null;
        data.buttonYesClicked = null;
    }
}

using System;
using TMPro;
using UnityEngine;

/// <summary>
/// A yes/no dialog: shows the message and the button texts. Yes runs onYes, No or the back key runs
/// onNo; either then closes the dialog. Only the first answer counts.
/// </summary>
public abstract class DialogYesNoBase : DialogBase
{
    public TextMeshPro messageLabel;
    public TextMeshPro noButtonLabel;
    public TextMeshPro yesButtonLabel;
    public tk2dUIItem noButton;
    public tk2dUIItem yesButton;

    private Action mOnNo;
    private Action mOnYes;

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
        Answer(mOnNo);
    }

    private void HandleYesClicked()
    {
        Answer(mOnYes);
    }

    private void Update()
    {
        // The back key answers No, unless a callout is showing and takes it.
        if (Input.GetKeyDown(KeyCode.Escape) && !Singleton<CalloutManager>.Instance.calloutIsShowing)
        {
            HandleNoClicked();
        }
    }

    public override void SetData(IGuiData data)
    {
        base.SetData(data);

        DialogDataYesNoBase yesNoData = (DialogDataYesNoBase)data;
        messageLabel.text = yesNoData.message;
        noButtonLabel.text = yesNoData.noText;
        yesButtonLabel.text = yesNoData.yesText;
        mOnNo = yesNoData.onNo;
        mOnYes = yesNoData.onYes;
    }
}

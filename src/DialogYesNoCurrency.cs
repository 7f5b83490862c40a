using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Asks whether to pay: the message, the currency's icon and the cost. Yes runs onYes, No or the
/// back key runs onNo; either then closes the dialog. Only the first answer counts. Paying is left
/// to onYes.
/// </summary>
public class DialogYesNoCurrency : DialogBase
{
    public TextMeshPro messageLabel;
    public tk2dSprite currencySprite;
    public TextMeshPro costLabel;
    public TextMeshPro noButtonLabel;
    public TextMeshPro yesButtonLabel;
    public tk2dUIItem noButton;
    public tk2dUIItem yesButton;

    private Action mOnNo;
    private Action mOnYes;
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
        if (mDisableInput)
        {
            return;
        }
        mDisableInput = true;

        if (mOnNo != null)
        {
            mOnNo();
        }
        Singleton<ModalDialogManager>.Instance.CloseDialog();
    }

    private void HandleYesClicked()
    {
        if (mDisableInput)
        {
            return;
        }
        mDisableInput = true;

        if (mOnYes != null)
        {
            mOnYes();
        }
        Singleton<ModalDialogManager>.Instance.CloseDialog();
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

        DialogDataYesNoCurrency currencyData = (DialogDataYesNoCurrency)data;
        messageLabel.text = currencyData.message;
        // Same icon names as the list items use, e.g. "icon_diamond".
        currencySprite.SetSprite("icon_" + currencyData.currencyType.ToString().ToLowerInvariant());
        costLabel.text = currencyData.cost.ToString();
        noButtonLabel.text = currencyData.noText;
        yesButtonLabel.text = currencyData.yesText;
        mOnNo = currencyData.onNo;
        mOnYes = currencyData.onYes;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mOnNo = null;
        mOnYes = null;
    }
}

using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows a message with one button. The button or the back key runs onClosed, then closes the
/// dialog. Only the first press counts.
/// </summary>
public class DialogMessageOneButton : DialogBase
{
    public TextMeshPro messageLabel;
    public tk2dUIItem okayButton;

    private Action mOnClosed;

    private void OnEnable()
    {
        okayButton.OnClick += HandleOkayClicked;
    }

    private void OnDisable()
    {
        okayButton.OnClick -= HandleOkayClicked;
    }

    private void HandleOkayClicked()
    {
        Answer(mOnClosed);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !Singleton<CalloutManager>.Instance.calloutIsShowing)
        {
            HandleOkayClicked();
        }
    }

    public override void SetData(IGuiData data)
    {
        base.SetData(data);

        DialogDataMessageOneButton messageData = (DialogDataMessageOneButton)data;
        messageLabel.text = messageData.message;
        mOnClosed = messageData.onClosed;
    }
}

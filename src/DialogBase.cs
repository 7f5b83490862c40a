using System;
using UnityEngine;

/// <summary>
/// Base of every modal dialog. ModalDialogManager adds the dialog to a new object and calls SetData
/// once; the data stays readable (dialogData) until the dialog is destroyed.
/// </summary>
public class DialogBase : MonoBehaviour
{
    private bool mAnswered;

    protected DialogDataBase dialogData { get; private set; }

    public virtual void SetData(IGuiData data)
    {
        dialogData = data as DialogDataBase;
    }

    /// <summary>
    /// Runs the answer's callback (if any), then closes the dialog. Only the first answer counts.
    /// </summary>
    protected void Answer(Action onAnswer)
    {
        if (mAnswered)
        {
            return;
        }
        mAnswered = true;

        if (onAnswer != null)
        {
            onAnswer();
        }
        Singleton<ModalDialogManager>.Instance.CloseDialog();
    }

    protected virtual void OnDestroy()
    {
    }
}

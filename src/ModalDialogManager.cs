using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one modal dialog at a time. A dialog asked for while another shows waits (made, but
/// inactive) and appears the frame after the current one closes.
/// </summary>
public class ModalDialogManager : Singleton<ModalDialogManager>
{
    private DialogBase mCurrentDialog;
    private readonly Queue<DialogBase> mWaitingDialogs = new Queue<DialogBase>();

    public bool dialogIsShowing
    {
        get { return mCurrentDialog != null || mWaitingDialogs.Count > 0; }
    }

    /// <summary>
    /// Makes an object called name (under this manager) with the dialog T and hands it the data.
    /// isBlocking and alpha describe the darkened backdrop the engine draws behind the dialog;
    /// nothing here draws, so they are not used.
    /// </summary>
    public T ShowDialog<T>(string name, DialogDataBase data, bool isBlocking = true, float alpha = 0.7f) where T : DialogBase
    {
        bool mustWait = dialogIsShowing;

        GameObject dialogObject = new GameObject(name);
        dialogObject.transform.SetParent(transform, false);
        if (mustWait)
        {
            dialogObject.SetActive(false);
        }
        T dialog = dialogObject.AddComponent<T>();

        // Registered before SetData, so a dialog whose SetData fails can still be closed.
        if (mustWait)
        {
            mWaitingDialogs.Enqueue(dialog);
        }
        else
        {
            mCurrentDialog = dialog;
        }
        dialog.SetData(data);
        return dialog;
    }

    /// <summary>
    /// Destroys the showing dialog; does nothing when none is showing.
    /// </summary>
    public void CloseDialog()
    {
        if (mCurrentDialog == null)
        {
            return;
        }

        Destroy(mCurrentDialog.gameObject);
        mCurrentDialog = null;

        if (mWaitingDialogs.Count > 0)
        {
            StartCoroutine(ShowNextDialogNextFrame());
        }
    }

    private IEnumerator ShowNextDialogNextFrame()
    {
        // A frame later, so the back key that closed the dialog does not also answer the next one.
        yield return null;

        mCurrentDialog = mWaitingDialogs.Dequeue();
        mCurrentDialog.gameObject.SetActive(true);
    }
}

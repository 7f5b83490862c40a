using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the stack of open popups. Only the top popup is active, so only it updates (back key) and
/// takes clicks; the one below it comes back when the top one is dismissed.
/// </summary>
public class PopupManager : Singleton<PopupManager>
{
    private readonly List<PopupBase> mPopups = new List<PopupBase>();

    public bool isPopupShowing
    {
        get { return mPopups.Count > 0; }
    }

    /// <summary>
    /// Makes an object named after data.prefabName (under this manager) with the popup T, pushes it
    /// and hands it the data. isBlocking and alpha describe the darkened backdrop the engine draws
    /// behind the popup; nothing here draws, so they are not used.
    /// </summary>
    public T ShowPopupOnStack<T>(PopupDataBase data, bool isBlocking = true, float alpha = 0.7f) where T : PopupBase
    {
        if (mPopups.Count > 0)
        {
            mPopups[mPopups.Count - 1].gameObject.SetActive(false);
        }

        GameObject popupObject = new GameObject(data.prefabName);
        popupObject.transform.SetParent(transform, false);
        T popup = popupObject.AddComponent<T>();
        // Pushed before SetData, so a popup whose SetData fails can still be dismissed.
        mPopups.Add(popup);
        popup.SetData(data);
        return popup;
    }

    /// <summary>
    /// Destroys the top popup; does nothing when none is showing.
    /// </summary>
    public void DismissPopup()
    {
        if (mPopups.Count == 0)
        {
            return;
        }

        PopupBase popup = mPopups[mPopups.Count - 1];
        mPopups.RemoveAt(mPopups.Count - 1);
        Destroy(popup.gameObject);

        if (mPopups.Count > 0)
        {
            StartCoroutine(ShowTopPopupNextFrame());
        }
    }

    private IEnumerator ShowTopPopupNextFrame()
    {
        // A frame later, so the back key that closed the popup above does not close this one too.
        yield return null;

        // The ones below it were made inactive when a popup was pushed over them.
        if (mPopups.Count > 0)
        {
            mPopups[mPopups.Count - 1].gameObject.SetActive(true);
        }
    }
}

using UnityEngine;

/// <summary>
/// Base of every popup. PopupManager adds the popup to a new object, calls SetData once, and keeps
/// it on its stack until DismissPopup.
/// </summary>
public class PopupBase : MonoBehaviour
{
    // Gap kept above and below a popup that fills the screen's height.
    private const float FULL_SCREEN_BORDER = 5f;

    public virtual void SetData(IGuiData data)
    {
    }

    /// <summary>
    /// The height a full-screen popup's layout may use: the screen height less a border at the top
    /// and at the bottom.
    /// </summary>
    protected float CalculateFullScreenPopupHeightToUse()
    {
        return Helpers.ScreenExtentsHeight - FULL_SCREEN_BORDER * 2f;
    }

    protected virtual void OnDestroy()
    {
    }
}

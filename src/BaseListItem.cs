using UnityEngine;

/// <summary>
/// One row of a BaseVerticalScrollingList. The list stacks rows by GetHeight and calls RefreshUi
/// when the shown values may have changed.
/// </summary>
public abstract class BaseListItem : MonoBehaviour
{
    public abstract void RefreshUi();

    public virtual float GetWidth()
    {
        return 0f;
    }

    public virtual float GetHeight()
    {
        return 0f;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A vertical list of BaseListItems, laid out from the top down with itemGapVertical after each.
/// Subclasses fill it in AddInitialItems, which runs once, in Start, so the owner's SetData has
/// set the visible area by then.
/// </summary>
public abstract class BaseVerticalScrollingList : MonoBehaviour
{
    public GameObject listItemPrefab;
    public float itemGapVertical = 5f;

    private readonly List<BaseListItem> mItems = new List<BaseListItem>();
    private float mVisibleAreaLength;
    private float mContentLength;
    private float mScrollOffset;
    private bool mScrollingDisabled;

    public float visibleAreaLength
    {
        get { return mVisibleAreaLength; }
    }

    /// <summary>
    /// The height of all items with their gaps.
    /// </summary>
    public float contentLength
    {
        get { return mContentLength; }
    }

    protected virtual void OnEnable()
    {
    }

    private void Start()
    {
        AddInitialItems();
    }

    protected abstract void AddInitialItems();

    public void SetVisibleAreaLength(float length)
    {
        mVisibleAreaLength = length;
    }

    /// <summary>
    /// Puts an item (already a child of this list) below the last one.
    /// </summary>
    protected void AddItem(BaseListItem item)
    {
        mItems.Add(item);
        PlaceItem(item, mContentLength);
        mContentLength += item.GetHeight() + itemGapVertical;
    }

    public void RefreshUiAllItems()
    {
        for (int i = 0; i < mItems.Count; i++)
        {
            mItems[i].RefreshUi();
        }
    }

    /// <summary>
    /// Scrolls at once to a position from 0 (top) to 1 (bottom).
    /// </summary>
    public void ScrollImmediate(float position)
    {
        float scrollRange = Mathf.Max(0f, mContentLength - mVisibleAreaLength);
        mScrollOffset = mScrollingDisabled ? 0f : Mathf.Clamp01(position) * scrollRange;
        LayoutItems();
    }

    /// <summary>
    /// Keeps the list at the top (used when all items fit in the visible area).
    /// </summary>
    public void DisableScrolling()
    {
        mScrollingDisabled = true;
        mScrollOffset = 0f;
        LayoutItems();
    }

    private void LayoutItems()
    {
        float itemTop = 0f;
        for (int i = 0; i < mItems.Count; i++)
        {
            PlaceItem(mItems[i], itemTop);
            itemTop += mItems[i].GetHeight() + itemGapVertical;
        }
    }

    // An item's origin is its top edge; itemTop is measured down from the list's origin.
    private void PlaceItem(BaseListItem item, float itemTop)
    {
        Vector3 localPosition = item.transform.localPosition;
        item.transform.localPosition = new Vector3(localPosition.x, mScrollOffset - itemTop, localPosition.z);
    }
}

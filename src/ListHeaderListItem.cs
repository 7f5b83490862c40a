using TMPro;
using UnityEngine;

/// <summary>
/// A section heading in a list; it has no data to refresh.
/// </summary>
public class ListHeaderListItem : BaseListItem
{
    public tk2dSlicedSprite bgSprite;
    public TextMeshPro titleLabel;

    public void Initialize(string title)
    {
        titleLabel.text = title;
    }

    public override float GetHeight()
    {
        return bgSprite.dimensions.y * transform.localScale.y;
    }

    public override void RefreshUi()
    {
    }
}

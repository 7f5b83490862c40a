/*
 * Plain text row: Initialize sets its label once, size comes from the scaled background, and
 * RefreshUi has no state to update.
 */
using UnityEngine;

public class InfoListItem : BaseListItem
{
    public tk2dSlicedSprite bgSprite;
    public TMPro.TextMeshPro descriptionLabel;

    public void Initialize(string descriptionText)
    {
        descriptionLabel.text = descriptionText;
    }

    // implement BaseListItem
    public override float GetWidth()
    {
        return bgSprite.dimensions.x * transform.localScale.x;
    }

    public override float GetHeight()
    {
        return bgSprite.dimensions.y * transform.localScale.y;
    }

    public override void RefreshUi()
    {
    }
}

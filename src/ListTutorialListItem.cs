using TMPro;
using UnityEngine;

/// <summary>
/// The explaining entry at the top of a list: an icon, a title and a description.
/// </summary>
public class ListTutorialListItem : BaseListItem
{
    public tk2dSlicedSprite bgSprite;
    public tk2dSprite iconSprite;
    public TextMeshPro titleLabel;
    public TextMeshPro descriptionLabel;

    public void Initialize(string iconSpriteName, string title, string description)
    {
        iconSprite.SetSprite(iconSpriteName);
        titleLabel.text = title;
        descriptionLabel.text = description;
    }

    public override float GetHeight()
    {
        return bgSprite.dimensions.y * transform.localScale.y;
    }

    public override void RefreshUi()
    {
    }
}

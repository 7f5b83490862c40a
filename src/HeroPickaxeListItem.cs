/*
 * List row for one hero pickaxe that lets the player equip it. Initialize keeps the definition and
 * its data object, fills the icon and labels once, then calls RefreshUi to show the equip button
 * or the checkmark. A click, subscribed only while the row is enabled, writes the equip to the
 * data and raises a static event shared by every pickaxe row.
 */
using UnityEngine;

public class HeroPickaxeListItem : BaseListItem
{
    public tk2dSlicedSprite bgSprite;
    public tk2dSprite iconSprite;
    public tk2dUIItem equipButtonUiItem;
    public UpDownDisabledButton equipUpDownDisabledButton;
    public TMPro.TextMeshPro nameLabel;
    public TMPro.TextMeshPro descriptionLabel;
    public tk2dSprite equippedCheckmarkSprite;
    public TMPro.TextMeshPro rarityLabel;

    private DefHeroPickaxe mHeroPickaxeDef;
    private DataHeroPickaxe mHeroPickaxeData;

    /// <summary>
    /// Pairing the subscription with OnDisable keeps one handler attached while enabled, so
    /// re-enabling does not double it.
    /// </summary>
    void OnEnable()
    {
        equipButtonUiItem.OnClick += HandleEquipButtonClicked;
    }

    void OnDisable()
    {
        equipButtonUiItem.OnClick -= HandleEquipButtonClicked;
    }

    public void Initialize(DefHeroPickaxe heroPickaxeDef)
    {
        mHeroPickaxeDef = heroPickaxeDef;
        mHeroPickaxeData = heroPickaxeDef.heroPickaxeData;

        // pickaxe icon
        iconSprite.SetSprite(heroPickaxeDef.iconName);

        // name label
        nameLabel.text = mHeroPickaxeDef.name;

        // description
        descriptionLabel.text = mHeroPickaxeDef.description;

        // rarity
        rarityLabel.text = heroPickaxeDef.rarityString;

        // refresh
        RefreshUi();
    }

    public delegate void HeroPickaxeEquipped(DefHeroPickaxe heroPickaxeDef);
    public static event HeroPickaxeEquipped OnHeroPickaxeEquipped;

    /// <summary>
    /// Needs Initialize first, since mHeroPickaxeData is set there; this row's visuals change only
    /// when RefreshUi runs again.
    /// </summary>
    private void HandleEquipButtonClicked()
    {
        // save equip to hero pickaxe data
        mHeroPickaxeData.Equip();

        // dispatch event
        if (OnHeroPickaxeEquipped != null)
        {
            OnHeroPickaxeEquipped(mHeroPickaxeDef);
        }
    }

    // implement BaseListItem
    public override float GetWidth()
    {
        // Background size times local scale, e.g. width 400 at scale 0.5 gives 200.
        return bgSprite.dimensions.x * transform.localScale.x;
    }

    public override float GetHeight()
    {
        return bgSprite.dimensions.y * transform.localScale.y;
    }

    public override void RefreshUi()
    {
        // Locked pickaxes show neither control; unlocked ones show exactly one, the button when
        // unequipped or the checkmark when equipped.
        if (mHeroPickaxeData.unlocked == true)
        {
            equipButtonUiItem.gameObject.SetActive(!mHeroPickaxeData.equipped);
            equippedCheckmarkSprite.gameObject.SetActive(mHeroPickaxeData.equipped);
        }
        else
        {
            equipButtonUiItem.gameObject.SetActive(false);
            equippedCheckmarkSprite.gameObject.SetActive(false);
        }
    }
}

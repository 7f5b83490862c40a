/*
 * List row for one hero skin that lets the player equip it. Initialize keeps the definition and
 * its data object, sets icon, name, rarity and a description that depends on unlock state, then
 * calls RefreshUi to choose between the equip button and the checkmark. A click, subscribed only
 * while the row is enabled, writes the equip to the data and raises a static event shared by every
 * skin row.
 */
using UnityEngine;

public class HeroSkinListItem : BaseListItem
{
    public tk2dSlicedSprite bgSprite;
    public tk2dSprite iconSprite;
    public tk2dUIItem equipButtonUiItem;
    public UpDownDisabledButton equipUpDownDisabledButton;
    public TMPro.TextMeshPro nameLabel;
    public TMPro.TextMeshPro descriptionLabel;
    public tk2dSprite equippedCheckmarkSprite;
    public TMPro.TextMeshPro rarityLabel;

    private DefHeroSkin mHeroSkinDef;
    private DataHeroSkin mHeroSkinData;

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

    public void Initialize(DefHeroSkin heroSkinDef)
    {
        mHeroSkinDef = heroSkinDef;
        mHeroSkinData = heroSkinDef.heroSkinData;

        // skin icon
        iconSprite.SetSprite(heroSkinDef.equipSkinIconName);

        // name label
        nameLabel.text = mHeroSkinDef.name;

        // description -- lock or unlocked description depending on unlocked state
        if (mHeroSkinData.unlocked == true)
        {
            descriptionLabel.text = mHeroSkinDef.description;
        }
        else
        {
            descriptionLabel.text = mHeroSkinDef.descriptionLocked;
        }

        // rarity
        rarityLabel.text = heroSkinDef.rarityString;

        // refresh
        RefreshUi();
    }

    public delegate void HeroSkinEquipped(DefHeroSkin heroSkinDef);
    public static event HeroSkinEquipped OnHeroSkinEquipped;

    /// <summary>
    /// Needs Initialize first, since mHeroSkinData is set there; this row's visuals change only
    /// when RefreshUi runs again.
    /// </summary>
    private void HandleEquipButtonClicked()
    {
        // save equip to hero skin data
        mHeroSkinData.Equip();

        // dispatch event
        if (OnHeroSkinEquipped != null)
        {
            OnHeroSkinEquipped(mHeroSkinDef);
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
        // Locked skins show neither control; unlocked ones show exactly one, the button when
        // unequipped or the checkmark when equipped.
        if (mHeroSkinData.unlocked == true)
        {
            equipButtonUiItem.gameObject.SetActive(!mHeroSkinData.equipped);
            equippedCheckmarkSprite.gameObject.SetActive(mHeroSkinData.equipped);
        }
        else
        {
            equipButtonUiItem.gameObject.SetActive(false);
            equippedCheckmarkSprite.gameObject.SetActive(false);
        }
    }
}

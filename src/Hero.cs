/*
 * Drives a Spine-animated hero. It registers dig, idle and sleep animations and applies the skin
 * and pickaxe equipped in PlayerDataManager. It keeps exactly one extra sprite visible, chosen by
 * skin defId. While enabled it listens for pack purchases, skin purchases, skin equips and pickaxe
 * equips. Each purchase handler reapplies the equipped skin, and SetSkin reattaches the pickaxe
 * after every skin change.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

public class Hero : SpineCharacterBase
{
    // REFERENCES
    [SpineSlot] public string pickaxeSlot;
    /// <summary>
    /// Indexed by DefHeroSkin.defId, so it needs an entry for every defId that can be equipped;
    /// Awake also relies on index 0.
    /// </summary>
    public List<DiggerExtraSprite> extraSpritesBySkinIndex;

    /// <summary>
    /// The per-skin sprite whose sorting order UpdateExtraSpritesSortingOrder refreshes.
    /// </summary>
    private DiggerExtraSprite mExtraSprite;


    #region """ Event Handling """

    private void OnEnable()
    {
        PlayerDataManager.OnStarterPackPurchased += HandleStarterPackPurchased;
        PlayerDataManager.OnRubyPackPurchased += HandleRubyPackPurchased;
        PlayerDataManager.OnLunarPackPurchased += HandleLunarPackPurchased;
        PlayerDataManager.OnMartianPackPurchased += HandleMartianPackPurchased;
        HeroSkinListItem.OnHeroSkinEquipped += SetSkin;
        HeroPickaxeListItem.OnHeroPickaxeEquipped += SetPickaxe;
        BuyHeroSkinListItem.OnHeroSkinPurchased += HandleHeroSkinPurchased;
    }

    private void OnDisable()
    {
        PlayerDataManager.OnStarterPackPurchased -= HandleStarterPackPurchased;
        PlayerDataManager.OnRubyPackPurchased -= HandleRubyPackPurchased;
        PlayerDataManager.OnLunarPackPurchased -= HandleLunarPackPurchased;
        PlayerDataManager.OnMartianPackPurchased -= HandleMartianPackPurchased;
        HeroSkinListItem.OnHeroSkinEquipped -= SetSkin;
        HeroPickaxeListItem.OnHeroPickaxeEquipped -= SetPickaxe;
        BuyHeroSkinListItem.OnHeroSkinPurchased -= HandleHeroSkinPurchased;
    }

    private void HandleStarterPackPurchased()
    {
		SetCorrectSkinAndPickaxe();
    }

    private void HandleRubyPackPurchased()
    {
		SetCorrectSkinAndPickaxe();
    }

    private void HandleLunarPackPurchased()
    {
		SetCorrectSkinAndPickaxe();
	}

	private void HandleMartianPackPurchased()
    {
		SetCorrectSkinAndPickaxe();
	}

    private void HandleHeroSkinPurchased(DefHeroSkin heroSkinDef)
    {
		SetCorrectSkinAndPickaxe();
	}

    /// <summary>
    /// Reads the currently equipped skin rather than the purchased one; SetSkin then reattaches the
    /// equipped pickaxe.
    /// </summary>
    private void SetCorrectSkinAndPickaxe()
    {
		SetSkin(Singleton<PlayerDataManager>.Instance.GetEquippedHeroSkin());
	}
    #endregion


    protected override void Awake()
    {
        base.Awake();

        // dig names idle as its follow-up animation, while idle and sleep pass an empty string.
        AddAnimation("dig", false, "idle");
        AddAnimation("idle", true, string.Empty);
        AddAnimation("sleep", true, string.Empty);

        mExtraSprite = extraSpritesBySkinIndex[0];
        UpdateExtraSpritesVisibility(0);
    }

    private void UpdateExtraSpritesVisibility(int activeHeroSkinDefId)
    {
        // Hides every sprite first, so afterwards only the one at the given index is active.
        for (int i = 0, count = extraSpritesBySkinIndex.Count; i < count; ++i)
        {
            extraSpritesBySkinIndex[i].gameObject.SetActive(false);
        }
        extraSpritesBySkinIndex[activeHeroSkinDefId].gameObject.SetActive(true);
    }

    private void Start()
    {
        mSkeletonAnimation.state.Complete += AnimationCompleteCB;

        SetSkin(Singleton<PlayerDataManager>.Instance.GetEquippedHeroSkin());
        UpdateSortingOrder();
        PlayAnimation("idle", true);
        // PlayAnimation is followed by SetPickaxe here, in PlayDigAnimation and in
        // PlaySleepAnimation. Keep that order when starting new animations.
        SetPickaxe(Singleton<PlayerDataManager>.Instance.GetEquippedHeroPickaxe());
    }

    public void SetSkin(DefHeroSkin heroSkinDef)
    {
        mSkeletonAnimation.skeleton.SetSkin(heroSkinDef.spineSkinName);
        RestartAnimation(true);

        // The skin's defId picks both the tracked extra sprite and the one made visible.
        mExtraSprite = extraSpritesBySkinIndex[heroSkinDef.defId];
        UpdateExtraSpritesVisibility(heroSkinDef.defId);

        SetPickaxe(Singleton<PlayerDataManager>.Instance.GetEquippedHeroPickaxe());
    }

    public void SetPickaxe(DefHeroPickaxe heroPickaxeDef)
    {
        mSkeletonAnimation.skeleton.SetAttachment(pickaxeSlot, heroPickaxeDef.spineWeaponSlotName);
    }

	public void PlayDigAnimation()
    {
        // A dig requested while dig is already current restarts it instead of calling
        // PlayAnimation again.
        if (mCurAnimName.Equals("dig"))
        {
            RestartAnimation(false);
        }
        else
        {
            PlayAnimation("dig", true);
            SetPickaxe(Singleton<PlayerDataManager>.Instance.GetEquippedHeroPickaxe());
		}
    }

    public void PlaySleepAnimation()
    {
        // Sleep passes false where dig passes true.
        PlayAnimation("sleep", false);
        SetPickaxe(Singleton<PlayerDataManager>.Instance.GetEquippedHeroPickaxe());
    }

    public void UpdateExtraSpritesSortingOrder()
    {
        mExtraSprite.UpdateSortingOrder();
    }
}

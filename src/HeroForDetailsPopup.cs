/*
 * Shows the hero in a details popup wearing the equipped skin and pickaxe. While enabled, it
 * listens for equip events. Each skin change plays a dig animation and re-applies the pickaxe.
 * Start hooks the completion callback, applies the stored skin, then plays idle.
 */
using UnityEngine;
using Spine.Unity;

//http://esotericsoftware.com/spine-api-reference#AnimationState
//http://esotericsoftware.com/spine-slot-key

public class HeroForDetailsPopup : SpineCharacterBase
{
	[SpineSlot] public string pickaxeSlot;

	private void OnEnable()
	{
		// Paired with the removals in OnDisable, so only an enabled popup reacts to equip events.
		HeroSkinListItem.OnHeroSkinEquipped += SetSkin;
		HeroPickaxeListItem.OnHeroPickaxeEquipped += SetPickaxe;
	}

	private void OnDisable()
	{
		HeroSkinListItem.OnHeroSkinEquipped -= SetSkin;
		HeroPickaxeListItem.OnHeroPickaxeEquipped -= SetPickaxe;
	}

    protected override void Awake()
    {
        base.Awake();

        AddAnimation("dig", false, "idle");
        AddAnimation("idle", true, string.Empty);
    }

    private void Start()
	{
		mSkeletonAnimation.state.Complete += AnimationCompleteCB;

		SetSkin(PlayerDataManager.Instance.GetEquippedHeroSkin());

		PlayAnimation("idle", false);
	}
	
	private void SetSkin(DefHeroSkin heroSkinDef)
	{
		mSkeletonAnimation.skeleton.SetSkin(heroSkinDef.spineSkinName);

		PlayDigAnimation();

		// The pickaxe is read from player data rather than passed in, so every skin change also
		// re-applies the equipped pickaxe.
		SetPickaxe(PlayerDataManager.Instance.GetEquippedHeroPickaxe());
	}

	public void SetPickaxe(DefHeroPickaxe heroPickaxeDef)
	{
		mSkeletonAnimation.skeleton.SetAttachment(pickaxeSlot, heroPickaxeDef.spineWeaponSlotName);
	}

	private void PlayDigAnimation()
	{
		// If dig is already current, it is restarted rather than started again.
		if (mCurAnimName.Equals("dig"))
		{
			RestartAnimation(true);
		}
		else
		{
			PlayAnimation("dig", true);
		}
	}
}

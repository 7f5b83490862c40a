/*
 * Shows one lunar upgrade as a list row and lets the player buy its next level with moonstones.
 * Initialize ties the row to an upgrade definition and its level data, then RefreshUi fills the
 * labels and MoonstonesModified enables or greys the button against the current moonstone balance.
 * A click reads the cost at the current level, applies that level's stat effect to the player,
 * raises the level by one and spends the moonstones. When the maximum is reached, the button is
 * swapped for a sold-out checkmark. Initialize must run before any click or refresh, because every
 * method reads the stored definition and data.
 */
using TMPro;
using UnityEngine;

public class LunarUpgradeListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public GameObject soldOutCheckmark;
	public tk2dUIItem levelUpButtonUiItem;
	public TextMeshPro levelUpButtonLabel;
	public TextMeshPro costLabel;
	public UpDownDisabledButton levelUpUpDownDisabledButton;
	public TextMeshPro nameLabel;
	public TextMeshPro effectLabel;
	public TextMeshPro levelLabel;
	
	/// <summary>
	/// Both are set only by Initialize; the data's level is what every cost, reward and label
	/// lookup below is keyed on.
	/// </summary>
	private DefLunarUpgrade mLunarUpgradeDef;
	private DataLunarUpgrade mLunarUpgradeData;
	
	
	////////////////////////////////////////////////////////////
	// EVENTS
	////////////////////////////////////////////////////////////
	private void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps one handler attached across enable
		// cycles, so a re-enabled row still buys once per click.
		levelUpButtonUiItem.OnClick += HandleLevelUpButtonClicked;
	}
	
	
	private void OnDisable()
	{
		levelUpButtonUiItem.OnClick -= HandleLevelUpButtonClicked;
	}
	
	
	
	////////////////////////////////////////////////////////////
	// METHODS
	////////////////////////////////////////////////////////////
	public void Initialize(DefLunarUpgrade lunarUpgradeDef)
	{
		mLunarUpgradeDef = lunarUpgradeDef;
		mLunarUpgradeData = lunarUpgradeDef.lunarUpgradeData;
		iconSprite.SetSprite(lunarUpgradeDef.iconName);		
		levelLabel.gameObject.SetActive(true);
		nameLabel.text = mLunarUpgradeDef.name;
		
		// Both branches set both objects, so the checkmark and button always match this upgrade
		// whatever state the row was left in.
		if (mLunarUpgradeData.atMaxLevel)
		{
			soldOutCheckmark.SetActive(true);
			levelUpButtonUiItem.gameObject.SetActive(false);
		}
		else
		{
			soldOutCheckmark.SetActive(false);
			levelUpButtonUiItem.gameObject.SetActive(true);
		}

		RefreshUi();
		MoonstonesModified(Singleton<PlayerDataManager>.Instance.curMoonstones);
	}
	
	
	private void HandleLevelUpButtonClicked()
	{
		// The disabled flag is kept by MoonstonesModified, so a click the player cannot afford
		// does nothing; the max-level check stops clicks after the final purchase.
		if (levelUpUpDownDisabledButton.disabled || mLunarUpgradeData.atMaxLevel)
			return;
	
        SoundEffect.Play("purchase");
		
		// Determine the price before we upgrade since the price is determined
		// by the current level.
		int lunarUpgradeMoonstoneCost = mLunarUpgradeDef.GetMoonstoneCost(mLunarUpgradeData.level);
		
		// Apply lunar upgrade
		ApplyLunarUpgradeEffect();
		
		// Upgrade the lunar upgrade level
		mLunarUpgradeData.level++;
		
		// Take the moonstones from the player
		Singleton<PlayerDataManager>.Instance.SpendMoonstones(lunarUpgradeMoonstoneCost);
		
		// The level has just been raised, so this catches the purchase that reached the last level
		// and hides the button.
		if (mLunarUpgradeData.atMaxLevel)
		{
			soldOutCheckmark.SetActive(true);
			levelUpButtonUiItem.gameObject.SetActive(false);
		}		
		
		RefreshUi();
	}
	
	
	/// <summary>
	/// Called before the level is raised, so at level 2 it applies GetRewardValue(2), the same
	/// value RefreshUi showed on the button.
	/// </summary>
	private void ApplyLunarUpgradeEffect()
	{
		var rewardValue = mLunarUpgradeDef.GetRewardValue(mLunarUpgradeData.level);
		
		switch ((PlayerStatType)mLunarUpgradeDef.playerStatTypeDefId)
		{
		// This stat goes through the generic ModifyStat keyed by the definition's stat id; every
		// other case calls a dedicated player method.
		case PlayerStatType.ObsidianLayerHpReduction:
		{
			Singleton<ClickGame>.Instance.player.ModifyStat(mLunarUpgradeDef.playerStatTypeDefId, rewardValue);
		}
		break;
			
		case PlayerStatType.HeroLevelUpCostReduction:
		{
			Singleton<ClickGame>.Instance.player.ModifyHeroLevelUpCostReduction(rewardValue);
		}
		break;

		case PlayerStatType.AllDiggersLevelUpCostReduction:
		{
			Singleton<ClickGame>.Instance.player.ModifyAllDiggersLevelUpCostReduction(rewardValue);
		}
		break;

		case PlayerStatType.DamageBonusPercentPerFossilLunarUpgrades:
		{
			Singleton<ClickGame>.Instance.player.ModifyDamageBonusPercentPerFossilLunarUpgrades(rewardValue);
		}
		break;

		// From here on the reward is divided by 100 before being passed on; the four cases above
		// pass it unchanged.
		case PlayerStatType.DamageMultiplierLunarUpgrades:
		{
			rewardValue = rewardValue / 100;	// convert from % to multiplier
			Singleton<ClickGame>.Instance.player.ModifyDamageMultiplierLunarUpgrades(rewardValue);
		}
		break;
		
		case PlayerStatType.MoneyMultiplierLunarUpgrades:
		{
			rewardValue = rewardValue / 100;	// convert from % to multiplier
			Singleton<ClickGame>.Instance.player.ModifyMoneyMultiplierLunarUpgrades(rewardValue);
		}
		break;

		case PlayerStatType.ObsidianFossilsMultiplier:
		{
			rewardValue = rewardValue / 100;	// convert from % to multiplier
			Singleton<ClickGame>.Instance.player.ModifyObsidianFossilsMultiplier(rewardValue);
		}
		break;

		case PlayerStatType.DamageMultiplierHeroSleepingAllDiggers:
		{
			rewardValue = rewardValue / 100;	// convert from % to multiplier
			Singleton<ClickGame>.Instance.player.ModifyDamageMultiplierHeroSleepingAllDiggers(rewardValue);
		}
		break;

		// An unhandled stat id only logs an error; the caller still raises the level and spends
		// the moonstones afterwards.
		default:
			Debug.LogErrorFormat("LunarUpgradeListItem.ApplyLunarUpgradeEffect no case to handle player stat type {0} for lunar upgrade {1}, IMPORTANT: also make sure to add handling in Player.ApplyLunarUpgrades!!!", mLunarUpgradeDef.playerStatTypeDefId, mLunarUpgradeDef.defId);
			break;
		}
	}



	
	/// <summary>
	/// Below maxLevel the button is disabled when the balance is under the next level's cost, e.g.
	/// 100 moonstones against a cost of 150. At max the flag is left as it was.
	/// </summary>
	public void MoonstonesModified(int totalMoonstones)
	{
		if (mLunarUpgradeData.level < mLunarUpgradeDef.maxLevel)
            levelUpUpDownDisabledButton.disabled = totalMoonstones < mLunarUpgradeDef.GetMoonstoneCost(mLunarUpgradeData.level);
	}
	
	

	
	////////////////////////////////////////////////////////////
	// OVERRIDES
	////////////////////////////////////////////////////////////	
	public override float GetWidth()
	{
		// Row size is the background sprite scaled by the row's local scale, e.g. a 400-wide
		// sprite at scale 0.5 gives 200.
		return bgSprite.dimensions.x * transform.localScale.x;
	}
	
	
	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}
	
	
	public override void RefreshUi()
	{	
		// The template's [level] and [max] are filled in, so level 2 of 5 shows 2 and 5.
		levelLabel.text = L.Get("LunarUpgradeLevel").Replace("[level]", mLunarUpgradeData.level.ToString()).Replace("[max]", mLunarUpgradeDef.maxLevel.ToString());
		effectLabel.text = 	mLunarUpgradeDef.description;
		
		// At max level the button and cost labels keep their last text, since the button is hidden
		// then.
		if (!mLunarUpgradeData.atMaxLevel)
		{
			var buttonLabelStringId = string.Empty;
			
			if (mLunarUpgradeDef.showIncreaseAsPercent)
				buttonLabelStringId = "LunarUpgradeListItemButtonOneLevelPercent";
			else
				buttonLabelStringId = "LunarUpgradeListItemButtonOneLevel";
			
			levelUpButtonLabel.text = L.Get(buttonLabelStringId).Replace("[effect]", mLunarUpgradeDef.GetRewardValue(mLunarUpgradeData.level).ToString());
			costLabel.text = mLunarUpgradeDef.GetMoonstoneCost(mLunarUpgradeData.level).ToString();
		}

		MoonstonesModified(Singleton<PlayerDataManager>.Instance.curMoonstones);
	}
}

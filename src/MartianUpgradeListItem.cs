/*
 * Shows one martian upgrade as a list row and lets the player buy its next level with marsbars.
 * Initialize stores the upgrade definition and its level data, sets the icon, name and sold-out
 * state, then fills the labels and checks affordability. Each purchase takes its price from the
 * level before the purchase. It then applies that level's reward to a player stat through the
 * ClickGame singleton, increments the level and deducts marsbars through PlayerDataManager.
 * Calling any method before Initialize leaves the definition and data null.
 */
using TMPro;
using UnityEngine;

public class MartianUpgradeListItem : BaseListItem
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
	
	private DefMartianUpgrade mMartianUpgradeDef;
	/// <summary>
	/// The level held here drives every cost, reward and label lookup in this row.
	/// </summary>
	private DataMartianUpgrade mMartianUpgradeData;
	
	
	////////////////////////////////////////////////////////////
	// EVENTS
	////////////////////////////////////////////////////////////
	private void OnEnable()
	{
		// Paired with the removal in OnDisable so the handler is attached at most once while the
		// row is active.
		levelUpButtonUiItem.OnClick += HandleLevelUpButtonClicked;
	}
	
	
	private void OnDisable()
	{
		levelUpButtonUiItem.OnClick -= HandleLevelUpButtonClicked;
	}
	
	
	
	////////////////////////////////////////////////////////////
	// METHODS
	////////////////////////////////////////////////////////////
	public void Initialize(DefMartianUpgrade martianUpgradeDef)
	{
		mMartianUpgradeDef = martianUpgradeDef;
		mMartianUpgradeData = martianUpgradeDef.martianUpgradeData;
		iconSprite.SetSprite(martianUpgradeDef.iconName);		
		levelLabel.gameObject.SetActive(true);
		nameLabel.text = mMartianUpgradeDef.name;
		
		// Setting both objects in each branch makes the row's visibility follow this upgrade
		// regardless of earlier state.
		if (mMartianUpgradeData.atMaxLevel)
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
		MarsbarsModified(Singleton<PlayerDataManager>.Instance.curMarsbars);
	}
	
	
	private void HandleLevelUpButtonClicked()
	{
		// Unaffordable or maxed clicks are ignored; the disabled flag is maintained by
		// MarsbarsModified.
		if (levelUpUpDownDisabledButton.disabled || mMartianUpgradeData.atMaxLevel)
			return;
	
        SoundEffect.Play("purchase");
		
		// Determine the price before we upgrade since the price is determined
		// by the current level.
		var martianUpgradeMarsbarCost = mMartianUpgradeDef.GetMarsbarCost(mMartianUpgradeData.level);
		
		// Apply martian upgrade
		ApplyMartianUpgradeEffect();
		
		// Upgrade the martian upgrade level
		mMartianUpgradeData.level++;
		
		// Take the marsbars from the player
		Singleton<PlayerDataManager>.Instance.SpendMarsbars(martianUpgradeMarsbarCost);
		
		// Checked after the increment, so the purchase that reaches the last level hides the
		// button and shows the checkmark.
		if (mMartianUpgradeData.atMaxLevel)
		{
			soldOutCheckmark.SetActive(true);
			levelUpButtonUiItem.gameObject.SetActive(false);
		}
		
		// Relabels for the new level and, through MarsbarsModified, rechecks affordability against
		// the reduced balance.
		RefreshUi();
	}
	
	
	/// <summary>
	/// Runs before the level increment, so buying from level 3 applies GetRewardValue(3), matching
	/// the effect text shown on the button.
	/// </summary>
	private void ApplyMartianUpgradeEffect()
	{
		var rewardValue = mMartianUpgradeDef.GetRewardValue(mMartianUpgradeData.level);
		
		switch ((PlayerStatType)mMartianUpgradeDef.playerStatTypeDefId)
		{
		// Only this stat is routed through the generic ModifyStat with the definition's stat id;
		// the rest use named player methods.
		case PlayerStatType.ObsidianLayerHpReduction:
		{
			Singleton<ClickGame>.Instance.player.ModifyStat(mMartianUpgradeDef.playerStatTypeDefId, rewardValue);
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

		case PlayerStatType.DamageBonusPercentPerFossilMartianUpgrades:
		{
			Singleton<ClickGame>.Instance.player.ModifyDamageBonusPercentPerFossilMartianUpgrades(rewardValue);
		}
		break;

		// Multiplier rewards are divided by 100 first; the reduction and per-fossil cases above
		// pass the raw reward.
		case PlayerStatType.DamageMultiplierMartianUpgrades:
		{
			rewardValue = rewardValue / 100;	// convert from % to multiplier
			Singleton<ClickGame>.Instance.player.ModifyDamageMultiplierMartianUpgrades(rewardValue);
		}
		break;

		case PlayerStatType.MoneyMultiplierMartianUpgrades:
		{
			rewardValue = rewardValue / 100;	// convert from % to multiplier
			Singleton<ClickGame>.Instance.player.ModifyMoneyMultiplierMartianUpgrades(rewardValue);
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

		default:
			// An unmatched stat id logs the stat and definition ids; the click handler still
			// increments the level and deducts marsbars.
			Debug.LogErrorFormat("MartianUpgradeListItem.ApplyMartianUpgradeEffect no case to handle player stat type {0} for martian upgrade {1}, IMPORTANT: also make sure to add handling in Player.ApplyMartianUpgrades!!!", mMartianUpgradeDef.playerStatTypeDefId, mMartianUpgradeDef.defId);
			break;
		}
	}



	
	/// <summary>
	/// Updates the button only while below maxLevel: a balance of 40 against a next-level cost of
	/// 60 disables it, 60 or more enables it.
	/// </summary>
	public void MarsbarsModified(int totalMarsbars)
	{
		if (mMartianUpgradeData.level < mMartianUpgradeDef.maxLevel)
            levelUpUpDownDisabledButton.disabled = totalMarsbars < mMartianUpgradeDef.GetMarsbarCost(mMartianUpgradeData.level);
	}
	
	

	
	////////////////////////////////////////////////////////////
	// OVERRIDES
	////////////////////////////////////////////////////////////	
	public override float GetWidth()
	{
		// Width and height are the background sprite's dimensions times the row's local scale on
		// that axis.
		return bgSprite.dimensions.x * transform.localScale.x;
	}
	
	
	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}
	
	
	public override void RefreshUi()
	{	
		// Fills the lunar level template's [level] and [max] with this upgrade's current level and
		// maxLevel.
		levelLabel.text = L.Get("LunarUpgradeLevel").Replace("[level]", mMartianUpgradeData.level.ToString()).Replace("[max]", mMartianUpgradeDef.maxLevel.ToString());
		effectLabel.text = 	mMartianUpgradeDef.description;
		
		if (!mMartianUpgradeData.atMaxLevel)
		{
			var buttonLabelStringId = string.Empty;
			
			// Either template gets [effect] replaced with the reward for the current level; the
			// definition decides whether it reads as a percent.
			if (mMartianUpgradeDef.showIncreaseAsPercent)
				buttonLabelStringId = "LunarUpgradeListItemButtonOneLevelPercent";
			else
				buttonLabelStringId = "LunarUpgradeListItemButtonOneLevel";
			
			levelUpButtonLabel.text = L.Get(buttonLabelStringId).Replace("[effect]", mMartianUpgradeDef.GetRewardValue(mMartianUpgradeData.level).ToString());
			costLabel.text = mMartianUpgradeDef.GetMarsbarCost(mMartianUpgradeData.level).ToString();
		}

		// Finishing with the affordability check keeps the button state in line with the labels
		// just written.
		MarsbarsModified(Singleton<PlayerDataManager>.Instance.curMarsbars);
	}
}

using System;
using UnityEngine;

/// <summary>
/// Row for one building: its level, the time left on the level being built, and a button that
/// finishes the build at once for diamonds.
/// </summary>
public class BuildingListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descriptionLabel;
	public TMPro.TextMeshPro levelLabel;
	public TMPro.TextMeshPro buildTimeLabel;
	public tk2dUIItem skipButtonUiItem;
	public TMPro.TextMeshPro skipCostLabel;
	public UpDownDisabledButton skipUpDownDisabledButton;
	public GameObject maxLevelCheckmark;

	private DefBuilding mBuildingDef;
	private DataBuilding mBuildingData;

	private void OnEnable()
	{
		skipButtonUiItem.OnClick += HandleSkipButtonClicked;
	}

	private void OnDisable()
	{
		skipButtonUiItem.OnClick -= HandleSkipButtonClicked;
	}

	public void Initialize(DefBuilding buildingDef)
	{
		mBuildingDef = buildingDef;
		mBuildingData = buildingDef.buildingData;
		iconSprite.SetSprite(buildingDef.iconName);
		nameLabel.text = buildingDef.name;
		descriptionLabel.text = buildingDef.description;
		RefreshUi();
	}

	private bool atMaxLevel
	{
		get { return mBuildingData.level >= mBuildingDef.maxLevel; }
	}

	private double buildTimeRemainingS
	{
		get { return Singleton<ClickGame>.Instance.buildingManager.GetBuildTimeRemainingS(mBuildingDef); }
	}

	/// <summary>
	/// Diamonds per started hour still left, e.g. 1h 10m left at 5 per hour costs 10.
	/// </summary>
	private int skipDiamondCost
	{
		get { return (int)Math.Ceiling(buildTimeRemainingS / 3600d) * mBuildingDef.skipDiamondCostPerHour; }
	}

	private void HandleSkipButtonClicked()
	{
		if (skipUpDownDisabledButton.disabled || atMaxLevel)
			return;

		int diamondCost = skipDiamondCost;
		int levelSkipped = mBuildingData.level + 1;
		Singleton<ClickGame>.Instance.buildingManager.LevelUpBuilding(mBuildingDef);
		Singleton<PlayerDataManager>.Instance.SpendDiamonds(diamondCost);

		if (Constants.LOG_ANALYTICS)
			Singleton<AnalyticsManager>.Instance.LogBuildingPaidToSkip(mBuildingDef, diamondCost, levelSkipped);

		RefreshUi();
	}

	public void RefreshBuildTimeUi()
	{
		// The cost falls as the build goes on, so the button state follows the timer.
		buildTimeLabel.text = atMaxLevel ? string.Empty : Helpers.FormatTimeHoursMinutesAndSeconds((int)Math.Ceiling(buildTimeRemainingS), true);
		skipCostLabel.text = skipDiamondCost.ToString();
		DiamondsModified(Singleton<PlayerDataManager>.Instance.curDiamonds);
	}

	public void DiamondsModified(int totalDiamonds)
	{
		skipUpDownDisabledButton.disabled = atMaxLevel || totalDiamonds < skipDiamondCost;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
		levelLabel.text = mBuildingData.level + "/" + mBuildingDef.maxLevel;
		skipButtonUiItem.gameObject.SetActive(!atMaxLevel);
		maxLevelCheckmark.SetActive(atMaxLevel);
		RefreshBuildTimeUi();
	}
}

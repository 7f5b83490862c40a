/*
 * Each row holds one DefDiamondBoost. Initialize writes its name, description and cost, and
 * RefreshUi, like any later call to DiamondsModified, sets the buy button's disabled flag. A click
 * on an enabled button spends the cost, then clears the boost's number of layers, one call per
 * layer.
 */
using UnityEngine;

/// <summary>
/// Shop row for one diamond boost: spends its diamonds to dig its layers at once. Not offered while
/// the active planet is complete, since nothing is left to dig.
/// </summary>
public class DiamondBoostListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dUIItem buyButtonUiItem;
	public UpDownDisabledButton buyUpDownDisabledButton;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descriptionLabel;
	public TMPro.TextMeshPro costLabel;

	private DefDiamondBoost mDiamondBoostDef;

	private void OnEnable()
	{
		buyButtonUiItem.OnClick += HandleBuyButtonClicked;
	}

	private void OnDisable()
	{
		buyButtonUiItem.OnClick -= HandleBuyButtonClicked;
	}

	public void Initialize(DefDiamondBoost diamondBoostDef)
	{
		mDiamondBoostDef = diamondBoostDef;
		nameLabel.text = diamondBoostDef.name;
		descriptionLabel.text = diamondBoostDef.description;
		costLabel.text = diamondBoostDef.diamondCost.ToString();
		RefreshUi();
	}

	private void HandleBuyButtonClicked()
	{
		if (buyUpDownDisabledButton.disabled)
			return;

		Singleton<PlayerDataManager>.Instance.SpendDiamonds(mDiamondBoostDef.diamondCost);
		// With numLayersToDig 3 there are three InstantKillLayer calls; with 0 there are none, but
		// the diamonds are still spent.
		for (int i = 0; i < mDiamondBoostDef.numLayersToDig; i++)
			Singleton<ClickGame>.Instance.InstantKillLayer();

		if (Constants.LOG_ANALYTICS)
			Singleton<AnalyticsManager>.Instance.LogDiamondBoostPurchaseComplete(mDiamondBoostDef);
	}

	public void DiamondsModified(int totalDiamonds)
	{
		// With 40 diamonds and a cost of 50 the button is disabled; a complete active planet
		// disables it whatever the balance.
		buyUpDownDisabledButton.disabled = totalDiamonds < mDiamondBoostDef.diamondCost || Singleton<PlayerDataManager>.Instance.activePlanetDef.planetData.currentlyComplete;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
		DiamondsModified(Singleton<PlayerDataManager>.Instance.curDiamonds);
	}
}

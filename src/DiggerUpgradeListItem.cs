/*
 * Shows one digger upgrade row and sells it for coins. Initialize stores the def, fills the texts
 * once and calls RefreshUi. The buy handler is subscribed only while the object is enabled; it
 * marks the upgrade purchased, spends the cost, tells the player its digger damage multiplier
 * changed, then refreshes. RefreshUi replaces the button with a checkmark once the upgrade is
 * purchased. It disables buying while the digger's level is below requiredLevel or the coins are
 * below cost.
 */
using UnityEngine;

/// <summary>
/// Row for one digger upgrade: bought with coins once the digger has the level it needs.
/// </summary>
public class DiggerUpgradeListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public TMPro.TextMeshPro descriptionLabel;
	public TMPro.TextMeshPro costLabel;
	public tk2dUIItem buyButtonUiItem;
	public UpDownDisabledButton buyUpDownDisabledButton;
	public GameObject purchasedCheckmark;

	private DefDiggerUpgrade mDiggerUpgradeDef;

	private void OnEnable()
	{
		buyButtonUiItem.OnClick += HandleBuyButtonClicked;
	}

	private void OnDisable()
	{
		buyButtonUiItem.OnClick -= HandleBuyButtonClicked;
	}

	public void Initialize(DefDiggerUpgrade diggerUpgradeDef)
	{
		mDiggerUpgradeDef = diggerUpgradeDef;
		// The multiplier keeps at most two decimals, so 1.5 shows as 1.5 and 2.0 shows as 2.
		descriptionLabel.text = L.Get("DiggerUpgradeDesc").Replace("[multiplier]", diggerUpgradeDef.dpsMultiplier.ToString("0.##")).Replace("[level]", diggerUpgradeDef.requiredLevel.ToString());
		costLabel.text = diggerUpgradeDef.cost.SpecialFormat();
		RefreshUi();
	}

	private void HandleBuyButtonClicked()
	{
		// Stops a second tap after the purchase, or a tap on a disabled button, before any money
		// is spent.
		if (buyUpDownDisabledButton.disabled || mDiggerUpgradeDef.diggerUpgradeData.purchased)
			return;

		mDiggerUpgradeDef.diggerUpgradeData.purchased = true;
		Singleton<PlayerDataManager>.Instance.SpendMoney(mDiggerUpgradeDef.cost);
		Singleton<ClickGame>.Instance.player.TriggerDiggerDamageMultiplierModified();
		RefreshUi();
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
		bool purchased = mDiggerUpgradeDef.diggerUpgradeData.purchased;
		buyButtonUiItem.gameObject.SetActive(!purchased);
		purchasedCheckmark.SetActive(purchased);
		buyUpDownDisabledButton.disabled = Singleton<DefDataManager>.Instance.GetDiggerDef(mDiggerUpgradeDef.diggerDefId).diggerData.level < mDiggerUpgradeDef.requiredLevel
			|| Singleton<PlayerDataManager>.Instance.curMoney < mDiggerUpgradeDef.cost;
	}
}

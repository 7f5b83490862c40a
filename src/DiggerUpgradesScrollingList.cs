using UnityEngine;

/// <summary>
/// The upgrades of one digger, in the digger details popup. SetDiggerDef must come before the
/// list adds its items.
/// </summary>
public class DiggerUpgradesScrollingList : BaseVerticalScrollingList
{
	private DefDigger mDiggerDef;

	protected override void OnEnable()
	{
		base.OnEnable();
		PlayerDataManager.OnMoneyModified += HandleMoneyModified;
	}

	private void OnDisable()
	{
		PlayerDataManager.OnMoneyModified -= HandleMoneyModified;
	}

	private void HandleMoneyModified(double totalMoney, double deltaMoney)
	{
		RefreshUiAllItems();
	}

	public void SetDiggerDef(DefDigger diggerDef)
	{
		mDiggerDef = diggerDef;
	}

	protected override void AddInitialItems()
	{
		foreach (DefDiggerUpgrade diggerUpgradeDef in Singleton<DefDataManager>.Instance.GetDiggerUpgradeDefs())
		{
			if (diggerUpgradeDef.diggerDefId != mDiggerDef.defId)
				continue;

			DiggerUpgradeListItem listItem = Helpers.CreateInstance<DiggerUpgradeListItem>(listItemPrefab, transform, true);
			listItem.Initialize(diggerUpgradeDef);
			AddItem(listItem);
		}

		if (contentLength < visibleAreaLength)
			DisableScrolling();
	}
}

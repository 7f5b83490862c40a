using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ground the hero stands on: the hero, the earthworms, and the item drops (coins, fossils,
/// diamonds, rubies, moonstones, marsbars, core samples) that land here and are collected into the
/// player's currencies a moment later.
/// </summary>
public class DirtTopArea : MonoBehaviour
{
	private const float COLLECT_DELAY_S = 1f;
	private const int DEFAULT_MAX_DROPS = 10;
	private const float DROP_SPREAD_X = 120f;

	private class ItemDrop
	{
		public ItemDropType type;
		public double amount;
		public GameObject gameObject;
		public Vector3 startPosition;
		public bool sendTowardsCenter;
		public float timeLeftS;
	}

	public Hero hero;
	public EarthwormManager earthwormManager;

	private List<ItemDrop> mItemDrops = new List<ItemDrop>();

	public void CreateItemDrops(ItemDropType itemDropType, double value, int maxDrops)
	{
		CreateItemDrops(itemDropType, value, transform.position, false, maxDrops);
	}

	/// <summary>
	/// Splits value over at most maxDrops drops (-1: a default count), never less than one unit a
	/// drop; whole amounts are split into whole amounts. The drops always add up to value.
	/// </summary>
	public void CreateItemDrops(ItemDropType itemDropType, double value, Vector3 spawnPosition, bool sendTowardsCenter, int maxDrops)
	{
		if (value <= 0d)
			return;

		int numDrops = maxDrops > 0 ? maxDrops : DEFAULT_MAX_DROPS;

		if (IsWholeUnitType(itemDropType) || value == Math.Floor(value))
		{
			long units = (long)Math.Round(value);
			if (units <= 0)
				return;

			numDrops = (int)Math.Min(numDrops, units);
			for (int i = 0; i < numDrops; i++)
			{
				long amount = units / numDrops + (i < units % numDrops ? 1 : 0);
				AddItemDrop(itemDropType, amount, spawnPosition, sendTowardsCenter, i, numDrops);
			}
		}
		else
		{
			numDrops = (int)Math.Min(numDrops, Math.Max(1d, Math.Floor(value)));
			for (int i = 0; i < numDrops; i++)
			{
				AddItemDrop(itemDropType, value / numDrops, spawnPosition, sendTowardsCenter, i, numDrops);
			}
		}
	}

	// Coins and fossils can be fractions; the other currencies are counted in whole units.
	private static bool IsWholeUnitType(ItemDropType itemDropType)
	{
		return itemDropType != ItemDropType.COIN && itemDropType != ItemDropType.PENDING_FOSSIL;
	}

	private void AddItemDrop(ItemDropType itemDropType, double amount, Vector3 spawnPosition, bool sendTowardsCenter, int index, int numDrops)
	{
		GameObject dropObject = new GameObject("ItemDrop " + itemDropType);
		dropObject.transform.SetParent(transform, false);
		dropObject.AddComponent<tk2dSprite>().SetSprite("item_drop_" + itemDropType.ToString().ToLowerInvariant());

		// Spread the drops side by side around the spawn position.
		float offsetX = numDrops > 1 ? DROP_SPREAD_X * ((float)index / (numDrops - 1) - 0.5f) : 0f;
		Vector3 position = new Vector3(spawnPosition.x + offsetX, spawnPosition.y, spawnPosition.z);
		dropObject.transform.position = position;

		mItemDrops.Add(new ItemDrop {
			type = itemDropType,
			amount = amount,
			gameObject = dropObject,
			startPosition = position,
			sendTowardsCenter = sendTowardsCenter,
			timeLeftS = COLLECT_DELAY_S
		});
	}

	private void Update()
	{
		for (int i = mItemDrops.Count - 1; i >= 0; i--)
		{
			ItemDrop drop = mItemDrops[i];
			drop.timeLeftS -= Time.deltaTime;

			if (drop.timeLeftS <= 0f)
			{
				mItemDrops.RemoveAt(i);
				CollectItemDrop(drop);
			}
			else if (drop.sendTowardsCenter)
			{
				float t = 1f - drop.timeLeftS / COLLECT_DELAY_S;
				Vector3 center = transform.position;
				drop.gameObject.transform.position = new Vector3(
					drop.startPosition.x + (center.x - drop.startPosition.x) * t,
					drop.startPosition.y + (center.y - drop.startPosition.y) * t,
					drop.startPosition.z);
			}
		}
	}

	/// <summary>
	/// Collects every drop still on the ground (before a scene change).
	/// </summary>
	public void CollectAllItemsImmediately()
	{
		foreach (ItemDrop drop in mItemDrops)
		{
			CollectItemDrop(drop);
		}
		mItemDrops.Clear();
	}

	private void CollectItemDrop(ItemDrop drop)
	{
		PlayerDataManager playerDataManager = Singleton<PlayerDataManager>.Instance;

		switch (drop.type)
		{
		case ItemDropType.COIN:
			playerDataManager.AwardMoney(drop.amount);
			ShowMoneyNumber(drop);
			break;
		case ItemDropType.PENDING_FOSSIL:
			playerDataManager.AwardPendingPrestigeFossils(drop.amount);
			break;
		case ItemDropType.DIAMOND:
			playerDataManager.AwardDiamonds((int)drop.amount);
			break;
		case ItemDropType.RUBY:
			playerDataManager.AwardRubies((int)drop.amount);
			break;
		case ItemDropType.MOONSTONE:
			playerDataManager.AwardMoonstones((int)drop.amount);
			break;
		case ItemDropType.MARSBAR:
			playerDataManager.AwardMarsbars((int)drop.amount);
			break;
		case ItemDropType.CORE_SAMPLE:
			playerDataManager.AwardCoreSamples((int)drop.amount);
			break;
		}

		Destroy(drop.gameObject);
	}

	private void ShowMoneyNumber(ItemDrop drop)
	{
		ClickGame clickGame = Singleton<ClickGame>.Instance;
		Vector3 position = drop.gameObject.transform.position;
		MoneyNumber number = clickGame.moneyNumberPrefab.Spawn(clickGame.numberLabelsParent);
		number.Init(drop.amount, position.x, position.y);
	}

	/// <summary>
	/// The hero stands on the next layer now.
	/// </summary>
	public void LayerDestroyed()
	{
		UpdateSortingOrders();
	}

	public void SetAllowEarthworms()
	{
		earthwormManager.allowEarthworms = true;
	}

	public void UpdateSortingOrders()
	{
		hero.UpdateSortingOrder();
		hero.UpdateExtraSpritesSortingOrder();
	}
}

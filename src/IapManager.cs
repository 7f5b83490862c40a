/*
 * Runs a cash store purchase through BillingStore and grants the item's contents to the player
 * once it is paid. On a paid result, AttemptPurchase sets the IAP flag, grants the contents, and
 * sends analytics and attribution. It then reports the outcome to the caller in every case.
 * GrantContents applies each non-empty reward field of the def, unlocks and equips cosmetics, and
 * sets the pack's purchased flag last. Bundles call GrantContents on each def they contain, so
 * every contained pack gets its own count, rewards and flag.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys cash store items through the app store's billing and grants what a paid item contains.
/// </summary>
public class IapManager : PersistentSingleton<IapManager>
{
	private const string CURRENCY_CODE = "USD";

	/// <summary>
	/// Each read looks up the def through DefDataManager again; the pack bundle grants its contents
	/// through these.
	/// </summary>
	public DefCashStoreItem turboTapperPackCashStoreItemDef { get { return GetDef(CashStoreItemType.TURBO_TAPPER_PACK); } }
	public DefCashStoreItem prospectorPackCashStoreItemDef { get { return GetDef(CashStoreItemType.PROSPECTOR_PACK); } }
	public DefCashStoreItem jurassicPackCashStoreItemDef { get { return GetDef(CashStoreItemType.JURASSIC_PACK); } }
	public DefCashStoreItem lunarPackCashStoreItemDef { get { return GetDef(CashStoreItemType.LUNAR_PACK); } }
	public DefCashStoreItem martianPackCashStoreItemDef { get { return GetDef(CashStoreItemType.MARTIAN_PACK); } }

	private DefCashStoreItem GetDef(CashStoreItemType type)
	{
		return Singleton<DefDataManager>.Instance.GetCashStoreItemDef((int)type);
	}

	/// <summary>
	/// onPurchaseCompleted(itemId, success, failureReason) runs once the store answers; on success the
	/// contents are already granted.
	/// </summary>
	public void AttemptPurchase(DefCashStoreItem cashStoreItemDef, Action<string, bool, string> onPurchaseCompleted)
	{
		Session.Log("IapManager.AttemptPurchase {0}", cashStoreItemDef.itemId);
		// Everything inside this callback runs when the store answers, not during this call.
		BillingStore.Purchase(cashStoreItemDef.itemId, delegate(bool paid, string reason)
		{
			if (paid)
			{
				Singleton<PlayerDataManager>.Instance.SetFlag(FlagType.IAP_PURCHASED);
				GrantContents(cashStoreItemDef);

				if (Constants.LOG_ANALYTICS)
					Singleton<AnalyticsManager>.Instance.LogInAppPurchase(cashStoreItemDef, cashStoreItemDef.itemId, (decimal)cashStoreItemDef.priceUsd, CURRENCY_CODE);
				// Attribution is reported only if the AppsFlyerManager already exists; nothing
				// creates it here.
				if (Singleton<AppsFlyerManager>.exists)
					Singleton<AppsFlyerManager>.Instance.TrackInAppPurchase(cashStoreItemDef, cashStoreItemDef.priceUsd.ToString("0.00", CultureInfo.InvariantCulture), CURRENCY_CODE);
			}

			if (onPurchaseCompleted != null)
				onPurchaseCompleted(cashStoreItemDef.itemId, paid, paid ? string.Empty : reason);
		});
	}

	/// <summary>
	/// Tells the player why a purchase failed; onClosed runs when the message is closed.
	/// </summary>
	public void ShowPurchaseFailedDialog(string failureReason, string breadcrumb, Action onClosed = null)
	{
		Session.Log("IapManager: {0} ({1})", breadcrumb, failureReason);
		// The store's reason replaces the [reason] placeholder in the localized message.
		DialogDataMessageOneButton dialogData = new DialogDataMessageOneButton(L.Get("IapPurchaseFailedMessage").Replace("[reason]", failureReason), UiTransitionType.Grow, onClosed);
		Singleton<ModalDialogManager>.Instance.ShowDialog<DialogMessageOneButton>("Purchase failed", dialogData, true, 0.7f);
	}

	private void GrantContents(DefCashStoreItem def)
	{
		PlayerDataManager playerDataManager = Singleton<PlayerDataManager>.Instance;
		DataCashStoreItem data = def.cashStoreItemData;
		// Read before the increment, so the first purchase sees 0 here and a repeat sees 1 or
		// more.
		bool firstPurchase = data.numPurchased == 0;
		data.numPurchased++;

		// Each currency is awarded only for a positive amount, so 0 in the def means none of it.
		if (def.numDiamonds > 0)
			playerDataManager.AwardDiamonds(def.numDiamonds);
		if (def.numRubies > 0)
			playerDataManager.AwardRubies(def.numRubies);
		if (def.numMoonstones > 0)
			playerDataManager.AwardMoonstones(def.numMoonstones);
		if (def.numMarsbars > 0)
			playerDataManager.AwardMarsbars(def.numMarsbars);
		if (def.numFossils > 0)
			playerDataManager.AwardFossils(def.numFossils);

		// A stat mod is permanent, so a second purchase doesn't stack it.
		if (def.playerStatTypeDefId != -1 && firstPurchase)
			Singleton<ClickGame>.Instance.player.ModifyStat(def.playerStatTypeDefId, def.amount);

		// Time warp pays the coins ClickGame calculates for that many hours of play: 2 hours asks
		// for 7200 seconds of income.
		if (def.timeWarpHours > 0)
			playerDataManager.AwardMoney(Singleton<ClickGame>.Instance.CalculateCoinsEarnedFromTimePeriod(def.timeWarpHours * 3600));

		// -1 means the item has no skin. The stat bonus applies only when the skin is first
		// unlocked, but equipping happens on every purchase.
		if (def.heroSkinDefId != -1)
		{
			DataHeroSkin heroSkinData = Singleton<DefDataManager>.Instance.GetHeroSkinDef(def.heroSkinDefId).heroSkinData;
			if (!heroSkinData.unlocked)
			{
				heroSkinData.unlocked = true;
				heroSkinData.ApplyStatBonusEffect();
			}
			heroSkinData.Equip();
		}

		if (def.heroPickaxeDefId != -1)
		{
			DataHeroPickaxe heroPickaxeData = Singleton<DefDataManager>.Instance.GetHeroPickaxeDef(def.heroPickaxeDefId).heroPickaxeData;
			// A pickaxe has no bonus step here; it is unlocked and equipped on every purchase.
			heroPickaxeData.unlocked = true;
			heroPickaxeData.Equip();
		}

		// Bundles hold other items; the purchased flags go last so their listeners see the contents.
		switch ((CashStoreItemType)def.defId)
		{
		case CashStoreItemType.STARTER_PACK: playerDataManager.starterPackPurchased = true; break;
		case CashStoreItemType.NO_ADS_PACK: playerDataManager.noAdsPackPurchased = true; break;
		case CashStoreItemType.RUBY_PACK: playerDataManager.rubyPackPurchased = true; break;
		case CashStoreItemType.LUNAR_PACK: playerDataManager.lunarPackPurchased = true; break;
		case CashStoreItemType.MARTIAN_PACK: playerDataManager.martianPackPurchased = true; break;
		case CashStoreItemType.TURBO_TAPPER_PACK: playerDataManager.turboTapperPackPurchased = true; break;
		case CashStoreItemType.PROSPECTOR_PACK: playerDataManager.prospectorPackPurchased = true; break;
		case CashStoreItemType.JURASSIC_PACK: playerDataManager.jurassicPackPurchased = true; break;
		case CashStoreItemType.PACK_BUNDLE:
			// Each contained pack goes through GrantContents itself, so its count rises, its
			// rewards pay out and its own flag and event come before the bundle's.
			GrantContents(turboTapperPackCashStoreItemDef);
			GrantContents(prospectorPackCashStoreItemDef);
			GrantContents(jurassicPackCashStoreItemDef);
			playerDataManager.packBundlePurchased = true;
			break;
		case CashStoreItemType.POWER_UP_BUNDLE:
			// The power-up items have no case in this switch, so they set no flag of their own;
			// only the bundle flag records this purchase.
			GrantContents(GetDef(CashStoreItemType.DOUBLE_COINS));
			GrantContents(GetDef(CashStoreItemType.DOUBLE_DAMAGE));
			GrantContents(GetDef(CashStoreItemType.MORE_FOSSILS));
			playerDataManager.powerUpBundlePurchased = true;
			break;
		}
	}
}

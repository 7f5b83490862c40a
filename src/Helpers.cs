/*
 * Static helpers shared across the game: prefab instancing, random rolls, screen extents, time and
 * depth formatting, cash store pack lookups, a few modal dialogs, the offerwall switch and
 * on-demand creation of AppsFlyerManager. The formatting and math helpers hold no state. The pack
 * and dialog helpers read the PlayerDataManager, DefDataManager and ModalDialogManager singletons,
 * so those must be available when they are called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Helpers
{
	// Instantiates the prefab, parents it when a parent is given, and returns its T.
	public static T CreateInstance<T>(GameObject prefab, Transform parent = null, bool worldPositionStays = true) where T : Component
	{
		GameObject instance = UnityEngine.Object.Instantiate(prefab);
		if (parent != null)
		{
			instance.transform.SetParent(parent, worldPositionStays);
		}
		// When the prefab's root has no T, GetComponent gives null, but the new instance still
		// exists in the scene.
		return instance.GetComponent<T>();
	}

	// True with the given probability (0..1).
	public static bool ChanceRoll(double chance)
	{
		// Random.value lies in 0..1, so a chance of 0 never succeeds and 0.25 succeeds when the
		// roll falls below 0.25.
		return UnityEngine.Random.value < chance;
	}

	public static int RandomIntFromRangeInclusive(int min, int max)
	{
		// The int overload of Random.Range excludes max, so adding 1 makes the range inclusive:
		// (1, 6) draws 1 through 6.
		return UnityEngine.Random.Range(min, max + 1);
	}

	public static double Lerp(double from, double to, double t)
	{
		// t is not clamped, so from 0 to 10 with t = 2 gives 20.
		return from + (to - from) * t;
	}

	public static float ScreenExtentsWidth
	{
		get
		{
			tk2dCamera camera = tk2dCamera.Instance;
			// Without a tk2dCamera this falls back to the raw screen size in pixels.
			return camera != null ? camera.ScreenExtents.width : Screen.width;
		}
	}

	public static float ScreenExtentsHeight
	{
		get
		{
			tk2dCamera camera = tk2dCamera.Instance;
			return camera != null ? camera.ScreenExtents.height : Screen.height;
		}
	}

	// 3725 s -> "1:02:05"; under an hour "2:05", or "0:02:05" when showZeroHours.
	public static string FormatTimeHoursMinutesAndSeconds(double totalSeconds, bool showZeroHours)
	{
		// Negative input clamps to 0 and fractions are dropped, so 3725.9 s gives 1 hour, 2
		// minutes and 5 seconds.
		long seconds = (long) Math.Max(0, Math.Floor(totalSeconds));
		long hours = seconds / 3600;
		long minutes = (seconds / 60) % 60;
		long secs = seconds % 60;
		if (hours > 0 || showZeroHours)
		{
			return string.Format("{0}:{1:00}:{2:00}", hours, minutes, secs);
		}
		return string.Format("{0}:{1:00}", minutes, secs);
	}

	// 1250 -> "1,250 m"
	public static string GetFormattedDepth(double meters)
	{
		// The invariant culture keeps the comma separator on every device, and the format rounds
		// to whole meters, so 1249.6 shows as 1,250 m.
		return meters.ToString("#,##0", CultureInfo.InvariantCulture) + " m";
	}

	// A random pack from the cash store that the player doesn't own yet, or null when they own them all.
	public static DefCashStoreItem GetRandomCashStoreItemDefForPackNotOwned()
	{
		List<DefCashStoreItem> packsNotOwned = new List<DefCashStoreItem>();
		foreach (DefCashStoreItem cashStoreItemDef in DefDataManager.Instance.GetCashStoreItemDefs())
		{
			// Each def's defId is cast to CashStoreItemType, so store defIds must equal the enum
			// values.
			if (IsPackNotOwned((CashStoreItemType) cashStoreItemDef.defId))
			{
				packsNotOwned.Add(cashStoreItemDef);
			}
		}
		if (packsNotOwned.Count == 0)
		{
			return null;
		}
		// The int Range excludes its upper bound, so every index from 0 to Count - 1 can be
		// picked.
		return packsNotOwned[UnityEngine.Random.Range(0, packsNotOwned.Count)];
	}

	// False for a pack already bought, and for store items that are not packs.
	public static bool IsPackNotOwned(CashStoreItemType cashStoreItemType)
	{
		PlayerDataManager playerDataManager = Singleton<PlayerDataManager>.Instance;
		switch (cashStoreItemType)
		{
			case CashStoreItemType.STARTER_PACK:      return !playerDataManager.starterPackPurchased;
			case CashStoreItemType.NO_ADS_PACK:       return !playerDataManager.noAdsPackPurchased;
			case CashStoreItemType.RUBY_PACK:         return !playerDataManager.rubyPackPurchased;
			case CashStoreItemType.LUNAR_PACK:        return !playerDataManager.lunarPackPurchased;
			case CashStoreItemType.MARTIAN_PACK:      return !playerDataManager.martianPackPurchased;
			case CashStoreItemType.TURBO_TAPPER_PACK: return !playerDataManager.turboTapperPackPurchased;
			case CashStoreItemType.PROSPECTOR_PACK:   return !playerDataManager.prospectorPackPurchased;
			case CashStoreItemType.JURASSIC_PACK:     return !playerDataManager.jurassicPackPurchased;
			case CashStoreItemType.PACK_BUNDLE:       return !playerDataManager.packBundlePurchased;
			case CashStoreItemType.POWER_UP_BUNDLE:   return !playerDataManager.powerUpBundlePurchased;
			// Items such as DOUBLE_COINS land here, so they are never offered as packs not owned.
			default:                                  return false;
		}
	}

	// Asks the player to rate the game; onYes runs when they agree.
	public static void CheckAndShowReviewPrompt(Action onYes)
	{
		DialogDataYesNo dialogData = new DialogDataYesNo(L.Get("DialogReviewPromptTitle"), L.Get("DialogReviewPromptMessage"), null, onYes,
			L.Get("ButtonNo"), L.Get("ButtonYes"), UiTransitionType.Grow);
		Singleton<ModalDialogManager>.Instance.ShowDialog<DialogYesNo>("Review prompt", dialogData);
	}

	public static void ShowAdGemNotAvailableDialog()
	{
		DialogDataMessageOneButton dialogData = new DialogDataMessageOneButton(L.Get("AdGemOfferwallNotAvailable"), UiTransitionType.Grow);
		Singleton<ModalDialogManager>.Instance.ShowDialog<DialogMessageOneButton>("AdGem offerwall not available", dialogData);
	}

	public static void ShowTapjoyNotAvailableDialog()
	{
		DialogDataMessageOneButton dialogData = new DialogDataMessageOneButton(L.Get("TapjoyOfferwallNotAvailable"), UiTransitionType.Grow);
		Singleton<ModalDialogManager>.Instance.ShowDialog<DialogMessageOneButton>("Tapjoy offerwall not available", dialogData);
	}

	// Which offerwall the free diamonds come from: Tapjoy when remote settings say so, else AdGem.
	public static bool useTapjoyOfferwall
	{
		// Defaults to false, so AdGem is used when no remote value is present.
		get { return RemoteSettings.GetBool("UseTapjoyOfferwall", false); }
	}

	public static void CreateAppsFlyerManagerIfDoesNotExist(string reason)
	{
		// The reason is logged only when the manager is missing, right before Singleton Instance
		// is read.
		if (!AppsFlyerManager.exists)
		{
			Session.Log(reason);
			AppsFlyerManager appsFlyerManager = Singleton<AppsFlyerManager>.Instance;
		}
	}
}

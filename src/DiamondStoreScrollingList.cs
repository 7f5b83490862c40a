/*
 * Builds the diamond store as one long vertical list. Pack entries come first, then special offer
 * packs, free diamond entries, player stat mods with a power-up bundle, diamond boosts, time
 * warps, diamond packs with an optional offerwall entry, hero skins and a closing note, with most
 * sections under a localized header. Most pack purchase events dismiss a popup, while the power-up
 * bundle purchase updates the stat mod entries in place. Diamond and planet events are forwarded
 * to the boost and hero skin entries. Entries that no event needs to reach, such as headers and
 * pack entries, are created and then not tracked.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiamondStoreScrollingList : BaseVerticalScrollingList
{
	// PUBLIC
	public GameObject timeWarpListItemPrefab;
	/// <summary>
	/// Each prefab field is used only by its matching Add method; diamond pack entries instead use
	/// listItemPrefab from the base list.
	/// </summary>
	public GameObject cashStorePlayerStatModListItemPrefab;
	public GameObject listHeaderListItemPrefab;
	public GameObject diamondBoostListItemPrefab;
	public GameObject buyStarterPackListItemPrefab;
	public GameObject buyNoAdsPackListItemPrefab;
	public GameObject buyRubyPackListItemPrefab;
	public GameObject buyLunarPackListItemPrefab;
	public GameObject buyMartianPackListItemPrefab;
	public GameObject buyTurboTapperPackListItemPrefab;
	public GameObject buyProspectorPackListItemPrefab;
	public GameObject buyJurassicPackListItemPrefab;
	public GameObject buyPackBundleListItemPrefab;
	public GameObject buyPowerUpBundleListItemPrefab;
	public GameObject freeDiamondsListItemPrefab;
	public GameObject tapjoyOfferwallListItemPrefab;
	public GameObject heroSkinListItemPrefab;
	public GameObject infoListItemPrefab;
	public GameObject adGemOfferwallListItemPrefab;

	// PRIVATE
	private List<DiamondPackListItem> mDiamondPackListItems = new List<DiamondPackListItem>();
	private List<TimeWarpListItem> mTimeWarpListItems = new List<TimeWarpListItem>();
	/// <summary>
	/// Receives diamond totals and planet completion refreshes.
	/// </summary>
	private List<DiamondBoostListItem> mDiamondBoostListItems = new List<DiamondBoostListItem>();
	/// <summary>
	/// Read by the power-up bundle purchase handler.
	/// </summary>
	private List<CashStorePlayerStatModListItem> mCashStorePlayerStatModListItems = new List<CashStorePlayerStatModListItem>();
	/// <summary>
	/// Receives diamond totals together with the boost entries.
	/// </summary>
	private List<BuyHeroSkinListItem> mBuyHeroSkinListItems = new List<BuyHeroSkinListItem>();

	protected override void OnEnable()
	{
		base.OnEnable();

		// Each of these static event subscriptions has a matching removal in OnDisable. A handler
		// that is added here without being removed there would stay attached after the list is
		// disabled.
		PlayerDataManager.OnStarterPackPurchased += HandleStarterPackPurchased;
		PlayerDataManager.OnTurboTapperPackPurchased += HandleTurboTapperPackPurchased;
		PlayerDataManager.OnProspectorPackPurchased += HandleProspectorPackPurchased;
		PlayerDataManager.OnJurassicPackPurchased += HandleJurassicPackPurchased;
		PlayerDataManager.OnPackBundlePurchased += HandlePackBundlePurchased;
		PlayerDataManager.OnPowerUpBundlePurchased += HandlePowerUpBundlePurchased;
		PlayerDataManager.OnNoAdsPackPurchased += HandleNoAdsPackPurchased;
		PlayerDataManager.OnDiamondsModified += HandleDiamondsModified;
		ClickGame.OnPlanetCompleted += HandlePlanetCompleted;
	}
	
	private void OnDisable()
	{
		PlayerDataManager.OnStarterPackPurchased -= HandleStarterPackPurchased;
		PlayerDataManager.OnTurboTapperPackPurchased -= HandleTurboTapperPackPurchased;
		PlayerDataManager.OnProspectorPackPurchased -= HandleProspectorPackPurchased;
		PlayerDataManager.OnJurassicPackPurchased -= HandleJurassicPackPurchased;
		PlayerDataManager.OnPackBundlePurchased -= HandlePackBundlePurchased;
		PlayerDataManager.OnPowerUpBundlePurchased -= HandlePowerUpBundlePurchased;
		PlayerDataManager.OnNoAdsPackPurchased -= HandleNoAdsPackPurchased;
		PlayerDataManager.OnDiamondsModified -= HandleDiamondsModified;
		ClickGame.OnPlanetCompleted -= HandlePlanetCompleted;
	}
	
	/// <summary>
	/// The starter, turbo tapper, prospector, jurassic, pack bundle and no-ads handlers only call
	/// DismissPopup. The power-up bundle handler is the one purchase handler that changes list
	/// entries.
	/// </summary>
	private void HandleStarterPackPurchased()
	{
		Singleton<PopupManager>.Instance.DismissPopup();
	}
	
	private void HandleTurboTapperPackPurchased()
	{
		Singleton<PopupManager>.Instance.DismissPopup();
	}
	
	private void HandleProspectorPackPurchased()
	{
		Singleton<PopupManager>.Instance.DismissPopup();
	}

	private void HandleJurassicPackPurchased()
	{
		Singleton<PopupManager>.Instance.DismissPopup();
	}

	private void HandlePackBundlePurchased()
	{
		Singleton<PopupManager>.Instance.DismissPopup();
	}	
	
	private void HandlePowerUpBundlePurchased()
	{
		// Every stat mod entry is switched to its purchased appearance, because the bundle covers
		// all of them.
		foreach(CashStorePlayerStatModListItem listItem in mCashStorePlayerStatModListItems)
			listItem.ShowPurchasedUiComponents();
	}
	
	private void HandleNoAdsPackPurchased()
	{
		Singleton<PopupManager>.Instance.DismissPopup();
	}

	private void HandleDiamondsModified(int totalDiamonds, int deltaDiamonds)
	{
		// Only the new total is forwarded; deltaDiamonds is not used by this handler.
		for(int i = 0; i < mDiamondBoostListItems.Count; i++)
			mDiamondBoostListItems[i].DiamondsModified(totalDiamonds);

		for(int i = 0; i < mBuyHeroSkinListItems.Count; i++)
			mBuyHeroSkinListItems[i].DiamondsModified(totalDiamonds);
	}

	private void HandlePlanetCompleted(DefPlanet planetDef)
	{
		// A completed planet refreshes only the boost entries; other entry types are left as they
		// are.
		for(int i = 0; i < mDiamondBoostListItems.Count; i++)
			mDiamondBoostListItems[i].RefreshUi();
	}

	/// <summary>
	/// AddItem appends, so the order of the calls below is the order of entries on screen.
	/// </summary>
	protected override void AddInitialItems()
	{
		// The starter pack entry is added once its limited time has reached zero or below, or once
		// it has been bought. While the limited offer is still running and not bought, no entry is
		// added here.
		if(Singleton<PlayerDataManager>.Instance.starterPackLimitedTimeRemainingS <= 0f || Singleton<PlayerDataManager>.Instance.starterPackPurchased)
			AddBuyStarterPackListItem();

		AddBuyNoAdsPackListItem();

		// The ruby, lunar and martian entries appear only for packs that have already been bought.
		// Like the starter and no-ads entries, they sit above the first header.
		if(Singleton<PlayerDataManager>.Instance.rubyPackPurchased)
			AddBuyRubyPackListItem();

		if(Singleton<PlayerDataManager>.Instance.lunarPackPurchased)
			AddBuyLunarPackListItem();

		if(Singleton<PlayerDataManager>.Instance.martianPackPurchased)
			AddBuyMartianPackListItem();

		AddHeaderListItem(L.Get("SpecialOffersStoreHeaderName"));
		
		AddBuyTurboTapperPackListItem();
		AddBuyProspectorPackListItem();
		AddBuyJurassicPackListItem();
		AddBuyPackBundleListItem();

		// free diamonds:
		bool shouldAddFreeDiamondsListItem = false;
		// Works out in advance whether an offerwall free-diamonds entry will be added, so that the
		// header can be decided before any entries exist. The same checks are repeated below when
		// the entry is added.
		if(!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.TAPJOY_FREE_DIAMONDS_GIVEN))
		{
			if(Helpers.useTapjoyOfferwall)
				shouldAddFreeDiamondsListItem = Singleton<TapjoyManager>.Instance.tapjoyAvailable; 
			else
				shouldAddFreeDiamondsListItem = Singleton<AdGemOfferwallManager>.Instance.adGemAvailable; 
		}

		// The header is added only if at least one entry below will follow it. With all three
		// social flags set and no available offerwall, the whole section, header included, is left
		// out.
		if(!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.FOLLOWED_ON_TWITTER)
		|| !Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.LIKED_ON_FACEBOOK)
		|| !Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.MORE_GAMES_CLICKED)
		|| shouldAddFreeDiamondsListItem)
		{
			AddHeaderListItem(L.Get("FreeDiamondsStoreHeaderName"));	
		}

		if(!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.FOLLOWED_ON_TWITTER))
			AddFreeDiamondsListItem(FreeDiamondsListItemType.TWITTER);

		if(!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.LIKED_ON_FACEBOOK))
			AddFreeDiamondsListItem(FreeDiamondsListItemType.FACEBOOK);

		if(!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.MORE_GAMES_CLICKED))
			AddFreeDiamondsListItem(FreeDiamondsListItemType.MORE_GAMES);

		// Which offerwall manager is asked depends on Helpers.useTapjoyOfferwall. The entry is
		// added only when the flag that marks offerwall diamonds as given is still unset and the
		// chosen manager reports it is available.
		if(!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.TAPJOY_FREE_DIAMONDS_GIVEN))
		{
			if(Helpers.useTapjoyOfferwall)
			{
				if(Singleton<TapjoyManager>.Instance.tapjoyAvailable)
					AddFreeDiamondsListItem(FreeDiamondsListItemType.TAPJOY_OFFERWALL);
			}
			else
			{
				if(Singleton<AdGemOfferwallManager>.Instance.adGemAvailable)
					AddFreeDiamondsListItem(FreeDiamondsListItemType.TAPJOY_OFFERWALL);
			}
		}
		
		// player stat mods:
		AddHeaderListItem(L.Get("CashStorePlayerStatModsStoreHeaderName"));
		// The cash store definitions are fetched once and filtered three times, for stat mods,
		// time warps and diamond packs, each in definition order.
		List<DefCashStoreItem> cashStoreItemDefs = Singleton<DefDataManager>.Instance.GetCashStoreItemDefs();
		
		foreach(DefCashStoreItem defCashStoreItem in cashStoreItemDefs)
		{
			if(defCashStoreItem.isPlayerStatMod)
				AddCashStorePlayerStatModListItem(defCashStoreItem);
		}
		
		// The power-up bundle entry follows the stat mod entries under the same header.
		AddBuyPowerUpBundleListItem();
		
		// diamond boosts:
		AddHeaderListItem(L.Get("DiamondBoostsStoreHeaderName"));
		// Only definitions with showInList get an entry; the rest stay out of
		// mDiamondBoostListItems and receive no events.
		List<DefDiamondBoost> diamondBoostDefs = Singleton<DefDataManager>.Instance.GetDiamondBoostDefs();
		
		foreach(DefDiamondBoost diamondBoostDef in diamondBoostDefs)
		{
			if(diamondBoostDef.showInList)
				AddDiamondBoostListItem(diamondBoostDef);
		}

		// sale time warps:
		AddHeaderListItem(L.Get("CashStoreTimeWarpsStoreHeaderName"));
		foreach(DefCashStoreItem defCashStoreItem in cashStoreItemDefs)
		{
			if(defCashStoreItem.isTimeWarp)
				AddTimeWarpListItem(defCashStoreItem);
		}

		// diamond packs:
		AddHeaderListItem(L.Get("CashStoreDiamondPacksStoreHeaderName"));

		// The offerwall entry is placed above the diamond packs. It is chosen with the same
		// Helpers setting as the free-diamonds entry but is not limited by the given flag.
		if(Helpers.useTapjoyOfferwall)
		{
			if(Singleton<TapjoyManager>.Instance.tapjoyAvailable)
				AddTapjoyOfferwallListItem();
		}
		else
		{
			if(Singleton<AdGemOfferwallManager>.Instance.adGemAvailable)
				AddAdGemOfferwallListItem();
		}

		foreach(DefCashStoreItem defCashStoreItem in cashStoreItemDefs)
		{
			if(defCashStoreItem.isDiamondPack)
				AddDiamondPackListItem(defCashStoreItem);
		}
		
		// hero skins:
		AddHeaderListItem(L.Get("CashStoreHeroSkinsStoreHeaderName"));
		
		// Only skins with showInDiamondShop are listed, in definition order.
		List<DefHeroSkin> heroSkinDefs = Singleton<DefDataManager>.Instance.GetHeroSkinDefs();
		
		foreach(DefHeroSkin heroSkinDef in heroSkinDefs)
		{
			if(heroSkinDef.showInDiamondShop)
				AddHeroSkinListItem(heroSkinDef);
		}
		
		// hero skin info message at bottom:
		AddInfoListItem(L.Get("HeroSkinsAndPickaxesNoteDesc"));
		
		// disable scrolling if less items than can fit in visible area:
		// Runs last so the comparison uses the length of the full list.
		if(contentLength < visibleAreaLength)
			DisableScrolling();
	}

	/// <summary>
	/// Each Add method creates its prefab as a child of this transform, initializes it, and then
	/// appends it with AddItem.
	/// </summary>
	private void AddCashStorePlayerStatModListItem(DefCashStoreItem cashStoreItemDef)
	{
		CashStorePlayerStatModListItem listItem = Helpers.CreateInstance<CashStorePlayerStatModListItem>(cashStorePlayerStatModListItemPrefab, transform, true);
		listItem.Initialize(cashStoreItemDef);
		// Stat mod, time warp, diamond pack and hero skin entries are set to scale 1 after
		// Initialize; the other entry types are not rescaled here.
		listItem.transform.SetScaleUniform(1f);

		AddItem(listItem);
		// Tracked so that a power-up bundle purchase can reach this entry.
		mCashStorePlayerStatModListItems.Add(listItem);
	}

	/// <summary>
	/// Called once, directly after the stat mod loop.
	/// </summary>
	private void AddBuyPowerUpBundleListItem()
	{
		BuyPowerUpBundleListItem listItem = Helpers.CreateInstance<BuyPowerUpBundleListItem>(buyPowerUpBundleListItemPrefab, transform, true);
		listItem.Initialize();
		
		AddItem(listItem);
	}
	
	private void AddTimeWarpListItem(DefCashStoreItem cashStoreItemDef)
	{
		TimeWarpListItem listItem = Helpers.CreateInstance<TimeWarpListItem>(timeWarpListItemPrefab, transform, true);
		listItem.Initialize(cashStoreItemDef);
		listItem.transform.SetScaleUniform(1f);

		AddItem(listItem);
		mTimeWarpListItems.Add(listItem);
	}
	
	private void AddDiamondPackListItem(DefCashStoreItem cashStoreItemDef)
	{
		// Uses the base class listItemPrefab rather than a prefab field declared here.
		DiamondPackListItem listItem = Helpers.CreateInstance<DiamondPackListItem>(listItemPrefab, transform, true);
		listItem.Initialize(cashStoreItemDef);
		listItem.transform.SetScaleUniform(1f);

		AddItem(listItem);
		mDiamondPackListItems.Add(listItem);
	}
	
	/// <summary>
	/// Added only under the starter pack condition checked in AddInitialItems.
	/// </summary>
	private void AddBuyStarterPackListItem()
	{	
		BuyStarterPackListItem listItem = Helpers.CreateInstance<BuyStarterPackListItem>(buyStarterPackListItemPrefab, transform, true);
		listItem.Initialize();

		AddItem(listItem);
	}
	
	private void AddBuyNoAdsPackListItem()
	{	
		BuyNoAdsPackListItem listItem = Helpers.CreateInstance<BuyNoAdsPackListItem>(buyNoAdsPackListItemPrefab, transform, true);
		listItem.Initialize();

		AddItem(listItem);
	}
	
	private void AddBuyRubyPackListItem()
	{	
		BuyRubyPackListItem listItem = Helpers.CreateInstance<BuyRubyPackListItem>(buyRubyPackListItemPrefab, transform, true);
		listItem.Initialize();

		AddItem(listItem);
	}
	
	private void AddBuyLunarPackListItem()
	{	
		BuyLunarPackListItem listItem = Helpers.CreateInstance<BuyLunarPackListItem>(buyLunarPackListItemPrefab, transform, true);
		listItem.Initialize();

		AddItem(listItem);
	}
	
	private void AddBuyMartianPackListItem()
	{	
		BuyMartianPackListItem listItem = Helpers.CreateInstance<BuyMartianPackListItem>(buyMartianPackListItemPrefab, transform, true);
		listItem.Initialize();

		AddItem(listItem);
	}

	private void AddBuyTurboTapperPackListItem()
	{	
		BuyTurboTapperPackListItem listItem = Helpers.CreateInstance<BuyTurboTapperPackListItem>(buyTurboTapperPackListItemPrefab, transform, true);
		listItem.Initialize();

		AddItem(listItem);
	}

	private void AddBuyProspectorPackListItem()
	{	
		BuyProspectorPackListItem listItem = Helpers.CreateInstance<BuyProspectorPackListItem>(buyProspectorPackListItemPrefab, transform, true);
		listItem.Initialize();
		
		AddItem(listItem);
	}

	private void AddBuyJurassicPackListItem()
	{	
		BuyJurassicPackListItem listItem = Helpers.CreateInstance<BuyJurassicPackListItem>(buyJurassicPackListItemPrefab, transform, true);
		listItem.Initialize();
		
		AddItem(listItem);
	}

	private void AddBuyPackBundleListItem()
	{	
		BuyPackBundleListItem listItem = Helpers.CreateInstance<BuyPackBundleListItem>(buyPackBundleListItemPrefab, transform, true);
		listItem.Initialize();
		
		AddItem(listItem);
	}
	
	private void AddHeaderListItem(string name)
	{
		// Headers are initialized with text already localized by the caller and are not tracked
		// afterward.
		ListHeaderListItem listItem = Helpers.CreateInstance<ListHeaderListItem>(listHeaderListItemPrefab, transform, true);
		listItem.Initialize(name);

		AddItem(listItem);
	}

	private void AddDiamondBoostListItem(DefDiamondBoost diamondBoostDef)
	{
		DiamondBoostListItem listItem = Helpers.CreateInstance<DiamondBoostListItem>(diamondBoostListItemPrefab, transform, true);
		listItem.Initialize(diamondBoostDef);
		
		AddItem(listItem);
		// Tracked so that diamond totals and planet completions reach this entry.
		mDiamondBoostListItems.Add(listItem);
	}
	
	private void AddFreeDiamondsListItem(FreeDiamondsListItemType freeDiamondsListItemType)
	{
		// One prefab serves every free-diamonds kind; the type passed to Initialize tells them
		// apart.
		FreeDiamondsListItem listItem = Helpers.CreateInstance<FreeDiamondsListItem>(freeDiamondsListItemPrefab, transform, true);
		listItem.Initialize(freeDiamondsListItemType);
		
		AddItem(listItem);
	}

	private void AddTapjoyOfferwallListItem()
	{
		// Called only when the offerwall manager chosen by the Helpers setting reports it is
		// available.
		TapjoyOfferwallListItem listItem = Helpers.CreateInstance<TapjoyOfferwallListItem>(tapjoyOfferwallListItemPrefab, transform, true);
		listItem.Initialize();
		
		AddItem(listItem);
	}
	
	private void AddHeroSkinListItem(DefHeroSkin heroSkinDef)
	{
		BuyHeroSkinListItem listItem = Helpers.CreateInstance<BuyHeroSkinListItem>(heroSkinListItemPrefab, transform, true);
		listItem.Initialize(heroSkinDef);
		listItem.transform.SetScaleUniform(1f);

		AddItem(listItem);
		// Tracked so that diamond totals reach this entry.
		mBuyHeroSkinListItems.Add(listItem);
	}

	private void AddInfoListItem(string messageText)
	{
		// Used once, for the note after the hero skins at the bottom of the list.
		InfoListItem listItem = Helpers.CreateInstance<InfoListItem>(infoListItemPrefab, transform, true);
		listItem.Initialize(messageText);
		
		AddItem(listItem);
	}

	private void AddAdGemOfferwallListItem()
	{
		// The second of the two offerwall entry types, used when the Helpers setting selects the
		// other manager.
		AdGemOfferwallListItem listItem = Helpers.CreateInstance<AdGemOfferwallListItem>(adGemOfferwallListItemPrefab, transform, true);
		listItem.Initialize();
		
		AddItem(listItem);
	}
}

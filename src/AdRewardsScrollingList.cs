/*
 * Builds and maintains a vertical list of ad reward entries below a fixed tutorial entry.
 * AddInitialItems adds the tutorial entry and then tries to add the reward entries, which appear
 * only once a player flag allows it. Later enables and watched rewarded videos run that check
 * again, and unlocks refresh every entry. The typed list holds only the reward entries, so that
 * diamond totals can be forwarded to each of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdRewardsScrollingList : BaseVerticalScrollingList
{
	// PUBLIC
	public GameObject listTutorialListItemPrefab;
	
	// PRIVATE
	private bool mInitialized;
	private List<AdRewardListItem> mAdRewardListItems = new List<AdRewardListItem>();

	protected override void OnEnable()
	{
		base.OnEnable();

		AdMediationManagerMobile.OnRewardedVideoWatched += HandleRewardedVideoWatched;
		PlayerDataManager.OnDiamondsModified += HandleDiamondsModified;
		AdRewardListItem.OnAdRewardUnlocked += HandleAdRewardUnlocked;

		// mInitialized becomes true only at the end of AddInitialItems, so re-enabling an already
		// built list picks up a flag that was set while it was hidden.
		if(mInitialized)
			CheckAndAddAdRewardListItems();
	}

	private void OnDisable()
	{
		AdMediationManagerMobile.OnRewardedVideoWatched -= HandleRewardedVideoWatched;
		PlayerDataManager.OnDiamondsModified -= HandleDiamondsModified;
		AdRewardListItem.OnAdRewardUnlocked -= HandleAdRewardUnlocked;
	}

	private void HandleRewardedVideoWatched()
	{
		CheckAndAddAdRewardListItems();
		RefreshUiAllItems();
	}

	private void HandleDiamondsModified(int totalDiamonds, int deltaDiamonds)
	{
		for(int i = 0; i < mAdRewardListItems.Count; i++)
			mAdRewardListItems[i].DiamondsModified(totalDiamonds);
	}

	private void HandleAdRewardUnlocked()
	{
		RefreshUiAllItems();
	}

	protected override void AddInitialItems()
	{
		AddTutorialListItem();
		CheckAndAddAdRewardListItems();
		mInitialized = true;
	}

	/// <summary>
	/// Creation runs only while the typed list is empty, so repeated calls never duplicate entries;
	/// once the flag is set, every definition gets an entry in definition order.
	/// </summary>
	private void CheckAndAddAdRewardListItems()
	{
		// create new ui list items if necessary:
		if(mAdRewardListItems.Count == 0 && Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_AD_REWARD_LIST_ITEMS))
		{
			List<DefAdReward> adRewardDefs = Singleton<DefDataManager>.Instance.GetAdRewardDefs();

			foreach(DefAdReward adRewardDef in adRewardDefs)
			{
				AddListItem(adRewardDef);
			}
		}

		// do tutorial:
		if(mAdRewardListItems.Count > 0 && !Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(TutorialType.AD_REWARDS))
		{
			// Scrolls to position 0 before the delayed call, so the first reward entry's position
			// is read after the scroll.
			ScrollImmediate(0f);

			this.CallActionDelayed(delegate    
			{
				// Index 0 is the first reward entry, not the tutorial entry, which is never put
				// into mAdRewardListItems.
				Singleton<TutorialManager>.Instance.ShowTutorialOnlyTryOnce(TutorialType.AD_REWARDS, mAdRewardListItems[0].bgSprite.transform.GetPositionX() - 90f, mAdRewardListItems[0].bgSprite.transform.GetPositionY() + 20f);
			});
		}
	}

	private void AddListItem(DefAdReward adRewardDef)
	{
		AdRewardListItem listItem = Helpers.CreateInstance<AdRewardListItem>(listItemPrefab, transform, true);
		listItem.Initialize(adRewardDef);

		AddItem(listItem);
		mAdRewardListItems.Add(listItem);
	}

	private void AddTutorialListItem()
	{	
		ListTutorialListItem listItem = Helpers.CreateInstance<ListTutorialListItem>(listTutorialListItemPrefab, transform, true);
		listItem.Initialize("tutorial_icon_ad_reward", L.Get("AdRewardTutorialTitle"), L.Get("AdRewardTutorialDesc"));

		AddItem(listItem);
	}
}

/*
 * Shows a buy and tutorial entry followed by the player's unlocked artifacts, ordered by
 * unlockOrder. A purchase event appends the new artifact and passes its definition to every entry,
 * so existing artifacts can react to it. Fossil changes push the current fossil count to each
 * entry. AddInitialItems also schedules at most one of two staged tutorials, both anchored on the
 * buy entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ArtifactsScrollingList : BaseVerticalScrollingList
{
	// PUBLIC
	public GameObject buyArtifactsTutorialListItemPrefab;

	// PRIVATE
	private List<ArtifactListItem> mArtifactListItems = new List<ArtifactListItem>();
	/// <summary>
	/// Kept so that the delayed tutorial callbacks can read this entry's sprite position.
	/// </summary>
	private BuyArtifactsTutorialListItem mBuyArtifactsTutorialListItem;

	protected override void OnEnable()
	{
		base.OnEnable();

		PlayerDataManager.OnFossilsModified += HandleFossilsModified;
		PopupBuyArtifacts.OnArtifactPurchased += HandleArtifactPurchased;
	}

	private void OnDisable()
	{
		PlayerDataManager.OnFossilsModified -= HandleFossilsModified;
		PopupBuyArtifacts.OnArtifactPurchased -= HandleArtifactPurchased;
	}

	private void HandleRewardedVideoWatched()
	{
		RefreshUiAllItems();
	}

	private void HandleArtifactPurchased(int artifactDefId)
	{
		DefArtifact artifactDef = Singleton<DefDataManager>.Instance.GetArtifactDef(artifactDefId);

		// The new entry is appended after the existing ones; the list is not sorted again.
		AddListItem(artifactDef);

		// if the new artifact activates a spell from any current artifacts, apply that now that this one has been unlocked:
		for(int i = 0; i < mArtifactListItems.Count; i++)
		{
			// The loop runs after the append, so it also includes the new entry, which receives
			// its own definition.
			mArtifactListItems[i].ApplyArtifactEffectIfJustUnlocked(artifactDef);
		}
	}

	private void HandleFossilsModified()
	{
		// The event carries no value, so the count is read from curFossils on each pass.
		for(int i = 0; i < mArtifactListItems.Count; i++)
			mArtifactListItems[i].FossilsModified(Singleton<PlayerDataManager>.Instance.curFossils);
	}

	protected override void AddInitialItems()
	{
		AddBuyArtifactsListItem();

		// Only unlocked artifacts are collected; locked definitions get no entry.
		List<DataArtifact> orderedArtifacts = new List<DataArtifact>();
		List<DefArtifact> artifactDefs = Singleton<DefDataManager>.Instance.GetArtifactDefs();
		foreach(DefArtifact artifactDef in artifactDefs)
		{
			if(artifactDef.artifactData.unlocked)
				orderedArtifacts.Add(artifactDef.artifactData);
		}
		
		// sort artifacts by the order that they are unlocked:
		orderedArtifacts.Sort(delegate(DataArtifact object1, DataArtifact object2) { return SortByUnlockOrder(object1, object2); });
		
		// Because the list was sorted by ascending unlockOrder, entries are added earliest
		// unlocked first.
		for(int i = 0; i < orderedArtifacts.Count; i++)
			AddListItem(orderedArtifacts[i].artifactDef);

		if(!Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(TutorialType.HIRE_BENEFACTORS_1))
		{
			this.CallActionDelayed(delegate    
			{
				Singleton<TutorialManager>.Instance.ShowTutorialOnlyTryOnce(TutorialType.HIRE_BENEFACTORS_1, mBuyArtifactsTutorialListItem.bgSprite.transform.GetPositionX() + 112f, mBuyArtifactsTutorialListItem.bgSprite.transform.GetPositionY() + 15f);
			});
		}
		else if(!Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(TutorialType.HIRE_BENEFACTORS_2) && Singleton<PlayerDataManager>.Instance.ReadStat(GameStatType.NUM_TIMES_PRESTIGED) > 0.9)
		{
			// The second tutorial is considered only after the first has been viewed, and only
			// when the prestige stat is above 0.9, so a recorded count of 1 passes and 0 does not.
			this.CallActionDelayed(delegate    
			{
				Singleton<TutorialManager>.Instance.ShowTutorialOnlyTryOnce(TutorialType.HIRE_BENEFACTORS_2, mBuyArtifactsTutorialListItem.bgSprite.transform.GetPositionX() + 112f, mBuyArtifactsTutorialListItem.bgSprite.transform.GetPositionY() + 15f);
			});
		}
	}

	private int SortByUnlockOrder(DataArtifact object1, DataArtifact object2)
	{
		// Ascending comparison on unlockOrder. Equal orders return 0, and List.Sort is not stable,
		// so artifacts that share an order can end up in either sequence.
		if(object1.unlockOrder < object2.unlockOrder)
			return -1;
		else if(object1.unlockOrder > object2.unlockOrder)
			return 1;
		else
			return 0;
	}

	private void AddListItem(DefArtifact artifactDef)
	{
		ArtifactListItem listItem = Helpers.CreateInstance<ArtifactListItem>(listItemPrefab, transform, true);
		listItem.Initialize(artifactDef);
		
		AddItem(listItem);
		mArtifactListItems.Add(listItem);
	}

	private void AddBuyArtifactsListItem()
	{	
		mBuyArtifactsTutorialListItem = Helpers.CreateInstance<BuyArtifactsTutorialListItem>(buyArtifactsTutorialListItemPrefab, transform, true);
		mBuyArtifactsTutorialListItem.Initialize();

		AddItem(mBuyArtifactsTutorialListItem);
	}
}

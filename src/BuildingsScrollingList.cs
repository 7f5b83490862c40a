/*
 * Lists buildings below a fixed tutorial entry, adding one entry per building definition once a
 * player flag is set. Diamond changes check that flag again and forward the new total to each
 * entry. Level-ups and application resumes refresh every entry. Update refreshes each building
 * entry's build time display about once per second of frame time.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingsScrollingList : BaseVerticalScrollingList
{
	// PUBLIC
	public GameObject listTutorialListItemPrefab;

	// PRIVATE
	private bool mInitialized;
	private List<BuildingListItem> mBuildingListItems = new List<BuildingListItem>();
	/// <summary>
	/// Frame time gathered since the last build time refresh in Update, kept below one second after
	/// each refresh.
	/// </summary>
	private float mCurTimeS;

	protected override void OnEnable()
	{
		base.OnEnable();

		PlayerDataManager.OnDiamondsModified += HandleDiamondsModified;
		BuildingManager.OnBuildingLeveledUp += HandleBuildingLeveledUp;
		BuildingManager.OnApplicationResumed += HandleApplicationResumed;

		if(mInitialized)
			CheckAndAddBuildingListItems();
	}

	private void OnDisable()
	{
		PlayerDataManager.OnDiamondsModified -= HandleDiamondsModified;
		BuildingManager.OnBuildingLeveledUp -= HandleBuildingLeveledUp;
		BuildingManager.OnApplicationResumed -= HandleApplicationResumed;
	}

	private void HandleDiamondsModified(int totalDiamonds, int deltaDiamonds)
	{
		// The check runs before the loop, so entries created by this call also receive the current
		// total.
		CheckAndAddBuildingListItems();

		for(int i = 0; i < mBuildingListItems.Count; i++)
			mBuildingListItems[i].DiamondsModified(totalDiamonds);
	}

	private void HandleBuildingLeveledUp(int buildingDefId)
	{
		RefreshUiAllItems();
	}

	private void HandleApplicationResumed()
	{
		// On resume, build times are redrawn right away instead of waiting for the next refresh in
		// Update.
		for(int i = 0; i < mBuildingListItems.Count; i++)
			mBuildingListItems[i].RefreshBuildTimeUi();

		RefreshUiAllItems();
	}

	protected override void AddInitialItems()
	{
		AddTutorialListItem();
		CheckAndAddBuildingListItems();
		mInitialized = true;
	}

	/// <summary>
	/// Creation runs only while the typed list is empty, so calls from OnEnable and from diamond
	/// changes never duplicate entries.
	/// </summary>
	private void CheckAndAddBuildingListItems()
	{
		// create new ui list items if necessary:
		if(mBuildingListItems.Count == 0 && Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_BUILDING_LIST_ITEMS))
		{
			List<DefBuilding> buildingDefs = Singleton<DefDataManager>.Instance.GetBuildingDefs();

			foreach(DefBuilding buildingDef in buildingDefs)
			{
				AddListItem(buildingDef);
			}
		}

		// do tutorial:
		if(mBuildingListItems.Count > 0 && !Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(TutorialType.BUILDINGS))
		{
			// Scrolls to position 0 before the delayed call, so the first building entry's
			// position is read after the scroll.
			ScrollImmediate(0f);

			this.CallActionDelayed(delegate    
			{
				Singleton<TutorialManager>.Instance.ShowTutorialOnlyTryOnce(TutorialType.BUILDINGS, mBuildingListItems[0].bgSprite.transform.GetPositionX(), mBuildingListItems[0].bgSprite.transform.GetPositionY() + 35f);
			});
		}
	}

	private void AddListItem(DefBuilding buildingDef)
	{
		BuildingListItem listItem = Helpers.CreateInstance<BuildingListItem>(listItemPrefab, transform, true);
		listItem.Initialize(buildingDef);

		AddItem(listItem);
		mBuildingListItems.Add(listItem);
	}

	private void AddTutorialListItem()
	{
		ListTutorialListItem listItem = Helpers.CreateInstance<ListTutorialListItem>(listTutorialListItemPrefab, transform, true);
		listItem.Initialize("tutorial_icon_buildings", L.Get("BuildingsTutorialTitle"), L.Get("BuildingsTutorialDesc"));

		AddItem(listItem);
	}

	private void Update()
	{
		mCurTimeS += Time.deltaTime;
		if(mCurTimeS >= 1f)
		{
			// Subtracting one keeps the remainder: 0.98 plus a 0.05 frame gives 1.03 and leaves
			// 0.03. After a 2.5 s frame the value is 1.5, so the next frame refreshes again and
			// leaves about 0.5.
			mCurTimeS--;
			
			for(int i = 0; i < mBuildingListItems.Count; i++)
				mBuildingListItems[i].RefreshBuildTimeUi();
		}
	}
}

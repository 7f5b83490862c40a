/*
 * Fills a vertical list with one entry per lunar upgrade definition. While enabled, it forwards
 * each moonstone change to every entry so each can react to the new total.
 */
using UnityEngine;
using System.Collections.Generic;

public class LunarStoreScrollingList : BaseVerticalScrollingList
{
    private List<LunarUpgradeListItem>  mLunarUpgradeListItems = new List<LunarUpgradeListItem>();

    protected override void OnEnable()
    {
        base.OnEnable();

        // Static event, so it is removed again in OnDisable.
        PlayerDataManager.OnMoonstonesModified += HandleMoonstonesModified;
    }

    void OnDisable()
    {
        PlayerDataManager.OnMoonstonesModified -= HandleMoonstonesModified;
    }

    // EVENT HANDLERS
    private void HandleMoonstonesModified(int totalMoonstones, int deltaMoonstones)
    {
        for(int i = 0; i < mLunarUpgradeListItems.Count; i++)
        {
            // Only the new total is passed on; the delta is dropped.
            mLunarUpgradeListItems[i].MoonstonesModified(totalMoonstones);
        }
    }

    protected override void AddInitialItems()
    {
        List<DefLunarUpgrade> lunarUpgradeDefs = Singleton<DefDataManager>.Instance.GetLunarUpgradeDefs();
        foreach(DefLunarUpgrade lunarUpgradeDef in lunarUpgradeDefs)
        {
            AddLunarUpgradeListItem(lunarUpgradeDef);
        }

        // Checked after all upgrades are added. For example, content of 500 in an area of 600
        // disables scrolling, while 600 in 600 keeps it.
        if(contentLength < visibleAreaLength)
        {
            DisableScrolling();
        }
    }

    private void AddLunarUpgradeListItem(DefLunarUpgrade lunarUpgradeDef)
    {
        var lunarUpgradeListItem = Helpers.CreateInstance<LunarUpgradeListItem>(listItemPrefab, this.transform, true);
        lunarUpgradeListItem.Initialize(lunarUpgradeDef);
        AddItem(lunarUpgradeListItem);
        mLunarUpgradeListItems.Add(lunarUpgradeListItem);
    }
}

/*
 * Builds a vertical list with a localized header, then one entry per hero skin definition, then a
 * second header and one entry per hero pickaxe definition. Skin and pickaxe entries are also kept
 * in separate lists. While the component is enabled, an equip event from either kind refreshes
 * every entry of that kind. Headers are not tracked and never refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroSkinsAndPickaxesScrollingList : BaseVerticalScrollingList
{
    public GameObject       listHeaderListItemPrefab;
    public GameObject       heroPickaxeListItemPrefab;

    /// <summary>
    /// Skin entries in creation order, kept only so that equip events can reach each one.
    /// </summary>
    private List<HeroSkinListItem>          mHeroSkinListItems = new List<HeroSkinListItem>();
    private List<HeroPickaxeListItem>       mHeroPickaxeListItems = new List<HeroPickaxeListItem>();

    // UNITY CALLBACKS
	
    protected override void OnEnable()
    {
        base.OnEnable();

        // These are static events, so subscriptions are removed in OnDisable to stop a disabled
        // list from still refreshing its entries.
        HeroSkinListItem.OnHeroSkinEquipped      += HandleHeroSkinEquipped;
        HeroPickaxeListItem.OnHeroPickaxeEquipped  += HandleHeroPickaxeEquipped;
    }

    void OnDisable()
    {
        HeroSkinListItem.OnHeroSkinEquipped     -= HandleHeroSkinEquipped;
        HeroPickaxeListItem.OnHeroPickaxeEquipped -= HandleHeroPickaxeEquipped;
    }

    // EVENT HANDLERS
    private void HandleHeroSkinEquipped(DefHeroSkin heroSkinDef)
    {
        // The equipped definition is not used: every skin entry refreshes, whichever one was
        // equipped.
        for(int i = 0; i < mHeroSkinListItems.Count; i++)
        {
            mHeroSkinListItems[i].RefreshUi();
        }
    }

    private void HandleHeroPickaxeEquipped(DefHeroPickaxe heroPickaxeDef)
    {
        for(int i = 0; i < mHeroPickaxeListItems.Count; i++)
        {
            mHeroPickaxeListItems[i].RefreshUi();
        }
    }

    protected override void AddInitialItems()
    {
        // Call order sets the display order: skins header, skins, pickaxes header, pickaxes.
        AddHeaderListItem(L.Get("HeroSkinsScrollingListHeaderName"));
        List<DefHeroSkin> heroSkinDefs = Singleton<DefDataManager>.Instance.GetHeroSkinDefs();
        foreach(DefHeroSkin heroSkinDef in heroSkinDefs)
        {
            AddHeroSkinListItem(heroSkinDef);
        }

        AddHeaderListItem(L.Get("HeroPickaxesScrollingListHeaderName"));
        List<DefHeroPickaxe> heroPickaxeDefs = Singleton<DefDataManager>.Instance.GetHeroPickaxeDefs();
        foreach(DefHeroPickaxe heroPickaxeDef in heroPickaxeDefs)
        {
            AddHeroPickaxeListItem(heroPickaxeDef);
        }

        // Runs after every entry is added, so contentLength covers headers, skins and pickaxes
        // together.
        // Scrolling stays on when content exactly equals the visible area or exceeds it.
        if(contentLength < visibleAreaLength)
        {
            DisableScrolling();
        }
    }

    private void AddHeaderListItem(string name)
    {
        var headerListItem = Helpers.CreateInstance<ListHeaderListItem>(listHeaderListItemPrefab, this.transform, true);
        headerListItem.Initialize(name);
        AddItem(headerListItem);
    }

    private void AddHeroSkinListItem(DefHeroSkin heroSkinDef)
    {
        // Skins use the base class's listItemPrefab, while headers and pickaxes use this class's
        // own prefab fields.
        var heroSkinListItem = Helpers.CreateInstance<HeroSkinListItem>(listItemPrefab, this.transform, true);
        heroSkinListItem.Initialize(heroSkinDef);
        // Scale is forced to 1 after Initialize for skins and pickaxes, but not for headers.
        heroSkinListItem.transform.SetScaleUniform(1);
        AddItem(heroSkinListItem);
        // Skin entries are tracked for refresh; headers are never refreshed.
        mHeroSkinListItems.Add(heroSkinListItem);
    }

    private void AddHeroPickaxeListItem(DefHeroPickaxe heroPickaxeDef)
    {
        var heroPickaxeListItem = Helpers.CreateInstance<HeroPickaxeListItem>(heroPickaxeListItemPrefab, this.transform, true);
        heroPickaxeListItem.Initialize(heroPickaxeDef);
        heroPickaxeListItem.transform.SetScaleUniform(1);
        AddItem(heroPickaxeListItem);
        mHeroPickaxeListItems.Add(heroPickaxeListItem);
    }
}

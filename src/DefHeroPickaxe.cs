/*
 * Holds read-only definition data for one hero pickaxe and derives its display text and asset
 * names from it. The description picks a text by unlock source and fills in pack or skin names
 * taken from the definition manager. Player state is looked up in the player data manager by id.
 */
using System;
using UnityEngine;

[Serializable]
public class DefHeroPickaxe : DefBase
{
    public int defId { get; private set; }
    public bool startsUnlocked { get; private set; }
    public int rarity { get; private set; }
    public bool includedInIapPack { get; private set; }
    public int heroSkinDefId { get; private set; }
    public int cashStorePackDefId { get; private set; }

    public string name
    {
        get { return L.Get("HeroPickaxeName_{0}", defId); }
    }

    public string description
    {
        get
        {
            // Order sets priority: a pickaxe that starts unlocked gets the default text even if it
            // is also in a pack or tied to a skin. A heroSkinDefId of -1 means no skin.
            if (startsUnlocked)
                return L.Get("HeroPickaxeDefaultDesc");
            else if (includedInIapPack)
                return L.Get("HeroPickaxeDescIapPack").Replace("[pack_name]", Singleton<DefDataManager>.Instance.GetCashStoreItemDef(cashStorePackDefId).name);
            else if (heroSkinDefId != -1)
                return L.Get("HeroPickaxeDescIncludedWithSkin").Replace("[skin_name]", Singleton<DefDataManager>.Instance.GetHeroSkinDef(heroSkinDefId).name);
            else
                return string.Empty;
        }
    }

    public string rarityString
    {
        get { return L.Get("HeroSkinRarity_{0}", rarity); }
    }

    public string iconName
    {
        // The "00" format pads to at least two digits, so defId 7 gives "hero_pickaxe_icon_07" and
        // 123 stays "123".
        get { return "hero_pickaxe_icon_" + defId.ToString("00"); }
    }

    public string spineWeaponSlotName
    {
        get { return string.Format("pickaxe_{0}", defId.ToString("00")); }
    }

    public DataHeroSkin GetHeroSkinData()
    {
        // Looks up the skin by heroSkinDefId, not by this pickaxe's defId.
        return Singleton<PlayerDataManager>.Instance.GetHeroSkinData(heroSkinDefId);
    }

    public DataHeroPickaxe heroPickaxeData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetHeroPickaxeData(defId); }
    }
}

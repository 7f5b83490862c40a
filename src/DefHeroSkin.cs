/*
 * Models one hero skin from its definition fields and builds its display text, sprite names and
 * stat bonus from them. Text comes from L.Get keys built from defId, rarity or
 * playerStatTypeDefId. Pack names and the player's pickaxe and skin state are fetched from the
 * DefDataManager and PlayerDataManager singletons on every access, so nothing is cached here.
 */
using UnityEngine;

[System.Serializable]
public class DefHeroSkin : DefBase
{
    public DefHeroSkin() : base() { }

    public int defId
    {
        get; private set;
    }

    public bool startsUnlocked
    {
        get; private set;
    }

    public int rarity
    {
        get; private set;
    }

    public int playerStatTypeDefId
    {
        get; private set;
    }

    public double amount
    {
        get; private set;
    }

    public int diamondCost
    {
        get; private set;
    }

    public int heroPickaxeDefId
    {
        get; private set;
    }

    public bool showInDiamondShop
    {
        get; private set;
    }

    public bool includedInIapPack
    {
        get; private set;
    }

    public int cashStorePackDefId
    {
        get; private set;
    }

    public string name
    {
        get
        {
            return L.Get("HeroSkinName_{0}", defId);
        }
    }

    public string description
    {
        get
        {
            if (startsUnlocked)      // the default skin
            {
                return L.Get("HeroSkinDefaultDesc");
            }
            else if (includedInIapPack)
            {

                // A skin in an IAP pack with no stat bonus (-1) shows its pack's name. An IAP skin
                // that does have a bonus falls through to the bonus text below.
                if (playerStatTypeDefId == -1)
                {
                    return L.Get("HeroSkinLockedDescIapPack").Replace("[pack_name]", Singleton<DefDataManager>.Instance.GetCashStoreItemDef(cashStorePackDefId).name);
                }                
            }

            // the description of the bonus rather than the player stat def id
            return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", amount.ToString("0.##"));
        }
    }

    public string descriptionLocked
    {
        get
        {
            // Pack membership is checked before the diamond shop, so a skin with both flags gets
            // the pack text. With neither flag set, the literal "ERROR" is returned.
            if (includedInIapPack)
            {
                return L.Get("HeroSkinLockedDescIapPack").Replace("[pack_name]", Singleton<DefDataManager>.Instance.GetCashStoreItemDef(cashStorePackDefId).name);
            }
            if (showInDiamondShop)
            {
                return L.Get("HeroSkinLockedDescDiamondShop");
            }
            return "ERROR";
        }
    }

    public string rarityString
    {
        get
        {
            return L.Get("HeroSkinRarity_{0}", rarity);
        }
    }   

    public string buySkinIconName
    {
        get
        {
            // Format "00" pads to two digits: defId 3 gives "buy_hero_skin_icon_03" and defId 12
            // gives "buy_hero_skin_icon_12".
            return "buy_hero_skin_icon_" + defId.ToString("00");
        }
    }

    public string equipSkinIconName
    {
        get
        {
            return "equip_hero_skin_icon_" + defId.ToString("00");
        }
    }

    public string spineSkinName
    {
        get
        {
            return string.Format("skin_{0}", defId.ToString("00"));
        }
    }

    public bool hasPlayerStatBonus
    {
        get
        {
            // -1 marks a skin with no bonus, the same value description tests for.
            return playerStatTypeDefId != -1;
        }
    }

    public DataHeroPickaxe GetHeroPickaxeData()
    {
        return Singleton<PlayerDataManager>.Instance.GetHeroPickaxeData(heroPickaxeDefId);
    }

    public DataHeroSkin heroSkinData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetHeroSkinData(defId); }
    }
}

/*
 * Reads eighteen JSON tables from Unity Resources with Json.NET the first time any getter runs,
 * and calls CacheValues on every row. Every getter calls LoadIfNeeded before touching its list.
 * List getters return the stored lists themselves, so a change made by one caller is seen by every
 * later caller; by-id getters index into those lists. Deserialising goes through a contract
 * resolver that fills private setters and treats unknown JSON keys as errors.
 */
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using Newtonsoft.Json.Serialization;

/// <summary>
/// Serves the definition tables (src/Resources/*.json). Each table is a JSON array whose row index
/// is the row's defId. The tables are loaded on first use, so Instance can be asked before Awake,
/// and kept across scene loads.
/// </summary>
public class DefDataManager : PersistentSingleton<DefDataManager>
{
    // Lets Json.NET fill the defs' private setters.
    private class PrivateSetterContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// The base builds the contract first; a property it left unwritable is made writable when
        /// a setter of any access exists, since GetSetMethod(true) also returns non-public ones. A
        /// property with no setter stays read-only, and fields are left as the base made them.
        /// </summary>
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty prop = base.CreateProperty(member, memberSerialization);
            PropertyInfo property = member as PropertyInfo;
            if (!prop.Writable && property != null && property.GetSetMethod(true) != null)
                prop.Writable = true;
            return prop;
        }
    }

    /// <summary>
    /// This becomes true only after the last table loads; if any table throws, it stays false, and
    /// the next getter starts again from the first table.
    /// </summary>
    private bool mLoaded = false;

    private List<DefAchievement> mAchievementDefs;
    private List<DefAdOffer> mAdOfferDefs;
    private List<DefAdReward> mAdRewardDefs;
    private List<DefArtifact> mArtifactDefs;
    private List<DefBoss> mBossDefs;
    private List<DefBuilding> mBuildingDefs;
    private List<DefCashStoreItem> mCashStoreItemDefs;
    private List<DefDiamondBoost> mDiamondBoostDefs;
    private List<DefDigger> mDiggerDefs;
    private List<DefDiggerUpgrade> mDiggerUpgradeDefs;
    private List<DefGameStatType> mGameStatTypeDefs;
    private List<DefHero> mHeroDefs;
    private List<DefHeroPickaxe> mHeroPickaxeDefs;
    private List<DefHeroSkill> mHeroSkillDefs;
    private List<DefHeroSkin> mHeroSkinDefs;
    private List<DefLunarUpgrade> mLunarUpgradeDefs;
    private List<DefMartianUpgrade> mMartianUpgradeDefs;
    private List<DefPlanet> mPlanetDefs;

    private void LoadIfNeeded()
    {
        if (mLoaded)
            return;

        JsonSerializerSettings settings = new JsonSerializerSettings();
        settings.ContractResolver = new PrivateSetterContractResolver();
        // A JSON key with no matching member throws a JsonSerializationException, so a misspelt
        // column fails the load instead of being dropped.
        settings.MissingMemberHandling = MissingMemberHandling.Error;

        // Tables load in this order, and each one's CacheValues calls run before the later tables
        // are assigned here.
        mAchievementDefs = LoadTable<DefAchievement>("achievements", settings);
        mAdOfferDefs = LoadTable<DefAdOffer>("adoffers", settings);
        mAdRewardDefs = LoadTable<DefAdReward>("adrewards", settings);
        mArtifactDefs = LoadTable<DefArtifact>("artifacts", settings);
        mBossDefs = LoadTable<DefBoss>("bosses", settings);
        mBuildingDefs = LoadTable<DefBuilding>("buildings", settings);
        mCashStoreItemDefs = LoadTable<DefCashStoreItem>("cashstoreitems", settings);
        mDiamondBoostDefs = LoadTable<DefDiamondBoost>("diamondboosts", settings);
        mDiggerDefs = LoadTable<DefDigger>("diggers", settings);
        mDiggerUpgradeDefs = LoadTable<DefDiggerUpgrade>("diggerupgrades", settings);
        mGameStatTypeDefs = LoadTable<DefGameStatType>("gamestattypes", settings);
        mHeroDefs = LoadTable<DefHero>("heroes", settings);
        mHeroPickaxeDefs = LoadTable<DefHeroPickaxe>("heropickaxes", settings);
        mHeroSkillDefs = LoadTable<DefHeroSkill>("heroskills", settings);
        mHeroSkinDefs = LoadTable<DefHeroSkin>("heroskins", settings);
        mLunarUpgradeDefs = LoadTable<DefLunarUpgrade>("lunarupgrades", settings);
        mMartianUpgradeDefs = LoadTable<DefMartianUpgrade>("martianupgrades", settings);
        mPlanetDefs = LoadTable<DefPlanet>("planets", settings);

        mLoaded = true;
    }

    private static List<T> LoadTable<T>(string tableName, JsonSerializerSettings settings) where T : DefBase
    {
        // Resources.Load takes the name without extension, so "planets" reads planets.json from a
        // Resources folder.
        List<T> defs = JsonConvert.DeserializeObject<List<T>>(Resources.Load<TextAsset>(tableName).text, settings);
        foreach (T def in defs)
        {
            // CacheValues runs only after the whole list is deserialised, so every field of the
            // row is already set.
            def.CacheValues();
        }
        return defs;
    }

    /// <summary>
    /// The stored list itself is returned, not a copy.
    /// </summary>
    public List<DefAchievement> GetAchievementDefs() { LoadIfNeeded(); return mAchievementDefs; }

    public List<DefAdOffer> GetAdOfferDefs() { LoadIfNeeded(); return mAdOfferDefs; }

    public List<DefAdReward> GetAdRewardDefs() { LoadIfNeeded(); return mAdRewardDefs; }
    /// <summary>
    /// An id outside the table throws ArgumentOutOfRangeException from the list indexer.
    /// </summary>
    public DefAdReward GetAdRewardDef(int defId) { LoadIfNeeded(); return mAdRewardDefs[defId]; }

    public List<DefArtifact> GetArtifactDefs() { LoadIfNeeded(); return mArtifactDefs; }
    public DefArtifact GetArtifactDef(int defId) { LoadIfNeeded(); return mArtifactDefs[defId]; }

    public List<DefBoss> GetBossDefs() { LoadIfNeeded(); return mBossDefs; }
    public DefBoss GetBossDef(int defId) { LoadIfNeeded(); return mBossDefs[defId]; }

    public List<DefBuilding> GetBuildingDefs() { LoadIfNeeded(); return mBuildingDefs; }

    public List<DefCashStoreItem> GetCashStoreItemDefs() { LoadIfNeeded(); return mCashStoreItemDefs; }
    public DefCashStoreItem GetCashStoreItemDef(int defId) { LoadIfNeeded(); return mCashStoreItemDefs[defId]; }

    public List<DefDiamondBoost> GetDiamondBoostDefs() { LoadIfNeeded(); return mDiamondBoostDefs; }
    public DefDiamondBoost GetDiamondBoostDef(int defId) { LoadIfNeeded(); return mDiamondBoostDefs[defId]; }

    public List<DefDigger> GetDiggerDefs() { LoadIfNeeded(); return mDiggerDefs; }
    public DefDigger GetDiggerDef(int defId) { LoadIfNeeded(); return mDiggerDefs[defId]; }

    public List<DefDiggerUpgrade> GetDiggerUpgradeDefs() { LoadIfNeeded(); return mDiggerUpgradeDefs; }

    public List<DefGameStatType> GetGameStatTypeDefs() { LoadIfNeeded(); return mGameStatTypeDefs; }

    public List<DefHero> GetHeroDefs() { LoadIfNeeded(); return mHeroDefs; }
    public DefHero GetHeroDef(int defId) { LoadIfNeeded(); return mHeroDefs[defId]; }

    public List<DefHeroPickaxe> GetHeroPickaxeDefs() { LoadIfNeeded(); return mHeroPickaxeDefs; }
    public DefHeroPickaxe GetHeroPickaxeDef(int defId) { LoadIfNeeded(); return mHeroPickaxeDefs[defId]; }

    public List<DefHeroSkill> GetHeroSkillDefs() { LoadIfNeeded(); return mHeroSkillDefs; }
    public DefHeroSkill GetHeroSkillDef(int defId) { LoadIfNeeded(); return mHeroSkillDefs[defId]; }

    public List<DefHeroSkin> GetHeroSkinDefs() { LoadIfNeeded(); return mHeroSkinDefs; }
    public DefHeroSkin GetHeroSkinDef(int defId) { LoadIfNeeded(); return mHeroSkinDefs[defId]; }

    public List<DefLunarUpgrade> GetLunarUpgradeDefs() { LoadIfNeeded(); return mLunarUpgradeDefs; }
    public DefLunarUpgrade GetLunarUpgradeDef(int defId) { LoadIfNeeded(); return mLunarUpgradeDefs[defId]; }

    public List<DefMartianUpgrade> GetMartianUpgradeDefs() { LoadIfNeeded(); return mMartianUpgradeDefs; }
    public DefMartianUpgrade GetMartianUpgradeDef(int defId) { LoadIfNeeded(); return mMartianUpgradeDefs[defId]; }

    public List<DefPlanet> GetPlanetDefs() { LoadIfNeeded(); return mPlanetDefs; }
    public DefPlanet GetPlanetDef(int defId) { LoadIfNeeded(); return mPlanetDefs[defId]; }
}

/*
 * GameSave holds the whole serializable player state: currency balances, timestamps that pace ads
 * and offers, and one list of runtime records per kind of game definition. InitWithDefaults builds
 * a new save by resetting the scalar fields and stamping times from DateTime.UtcNow. It then fills
 * each list with one record per definition returned by DefDataManager, in that order. Prestige
 * moves pending fossils into fossils, clears money and away coins, counts the prestige, zeroes
 * current-run stats and calls Prestige on the hero, hero skill, digger, digger upgrade and planet
 * records. SaveSlotInfo only pairs a play time with a money amount.
 */
#define ENABLE_SESSION_LOG

using System;
using System.Collections.Generic;

#region Serialized class
//--------------------------------------------------
// GameSave
//--------------------------------------------------
[Serializable]
public class GameSave
{
	public const string DEFAULT_KEYBINDINGS = "";
	
	public string uniqueId;
	public bool useScientificNotation;
	public double money;
	public int diamonds;
	public double fossils;
	/// <summary>
	/// Built up outside this class; Prestige adds it to fossils, doubled if asked, and then sets it
	/// back to zero.
	/// </summary>
	public double pendingPrestigeFossils;
	public int coreSamples;
	/// <summary>
	/// Set to the current UTC time on a new save, so a new game starts with no time away.
	/// </summary>
	public DateTime timeGameClosed;
	public double pendingAwayCoins;
	/// <summary>
	/// Several of these ad timestamps are backdated by their minimum gap in InitWithDefaults; a
	/// check that compares elapsed time against that gap finds it already met on a new save.
	/// </summary>
	public DateTime timeDoubleAwayCoinsAdOffered;
	public DateTime timeDecreaseBuildingBuildTimeAdWatched;
	public DateTime timeSpecialAdRewardOffered;
	/// <summary>
	/// Starts at -1 on a new save instead of any defId taken from the definitions.
	/// </summary>
	public int previousAdOfferDefId;
	public DateTime timeStarterPackOffered;
	public int activePlanetDefId;
	public DateTime timeEarthwormDiamondsReset;
	public int numEarthwormsDroppedDiamonds;
	public DateTime timeArtifactRerollAdWatched;
	public int rubies;
	public DateTime timeRubyDropChanceIncreaseAdWatched;
	public DateTime timeGameInstalled;
	public int moonstones;
	public int marsbars;
	public bool martianPackPurchased;
	public DateTime timeRandomIapDialogShown;
	
	public DataStats statsData;
	/// <summary>
	/// Sized to a fixed 26 entries, all false, by InitTutorialData; an index outside 0 to 25 would
	/// throw.
	/// </summary>
	public List<bool> tutorialsViewed;
	public List<int> pendingTutorialIds;
	/// <summary>
	/// Indexed by casting FlagType to int, as InitWithDefaults does, so every FlagType value used
	/// must be below the 26 entries InitFlagData creates.
	/// </summary>
	public List<bool> flags;
	public DataMoonstoneDrop moonstoneDropData;
	public DataMarsbarDrop marsbarDropData;
	
	/// <summary>
	/// Each of these lists holds one record per definition, in the order DefDataManager returned
	/// the definitions when the save was built; later changes to the definitions do not resize
	/// them.
	/// </summary>
	public List<DataAchievement> achievementData;
	/// <summary>
	/// Set to empty by InitKeyBindings; usingDefaultKeyBindings treats an empty value as the
	/// default bindings.
	/// </summary>
	public string keyBindings;
	public List<DataHero> heroData;
	public List<DataHeroSkill> heroSkillData;
	public List<DataDigger> diggerData;
	public List<DataDiggerUpgrade> diggerUpgradeData;
	public List<DataBuilding> buildingData;
	public List<DataCashStoreItem> cashStoreItemData;
	public List<DataAdOffer> adOfferData;
	public List<DataAdReward> adRewardData;
	public List<DataArtifact> artifactData;
	public List<DataPlanet> planetData;
	public List<DataBoss> bossData;
	public List<DataLunarUpgrade> lunarUpgradeData;
	public List<DataHeroSkin> heroSkinData;
	public List<DataHeroPickaxe> heroPickaxeData;
	public List<DataMartianUpgrade> martianUpgradeData;
	
	/// <summary>
	/// Needs DefDataManager to be loaded already, because every list initializer reads its
	/// definitions from it. The order of the steps matters: flags has to exist before the last line
	/// writes into it.
	/// </summary>
	public void InitWithDefaults(string uniqueId)
	{
		this.uniqueId = uniqueId;
		useScientificNotation = false;
		money = 0;
		diamonds = 0;
		fossils = 0;
		pendingPrestigeFossils = 0;
		coreSamples = 0;
		timeGameClosed = DateTime.UtcNow;
		pendingAwayCoins = 0;
		// Subtracting the minimum gap makes the offer count as already cooled down. For example,
		// with a gap of 3600 seconds the stored time is one hour before install.
		timeDoubleAwayCoinsAdOffered = DateTime.UtcNow.Subtract(TimeSpan.FromSeconds(Constants.MIN_SECONDS_BETWEEN_DOUBLE_AWAY_COIN_AD_OFFERS));
		timeDecreaseBuildingBuildTimeAdWatched = DateTime.UtcNow.Subtract(TimeSpan.FromSeconds(Constants.MIN_SECONDS_BETWEEN_BUILD_TIME_HOURS_REDUCED_AD_OFFERS));
		timeSpecialAdRewardOffered = DateTime.UtcNow;
		previousAdOfferDefId = -1;
		timeStarterPackOffered = DateTime.UtcNow;
		activePlanetDefId = 0;
		timeEarthwormDiamondsReset = DateTime.UtcNow;
		numEarthwormsDroppedDiamonds = 0;
		timeArtifactRerollAdWatched = DateTime.UtcNow.Subtract(TimeSpan.FromSeconds(Constants.MIN_SECONDS_BETWEEN_ARTIFACT_REROLL_AD_OFFERS));
		rubies = 0;
		timeRubyDropChanceIncreaseAdWatched = DateTime.UtcNow.Subtract(TimeSpan.FromSeconds(Constants.MIN_SECONDS_BETWEEN_BOSS_RUBY_DROP_INCREASE_AD_OFFERS));
		timeGameInstalled = DateTime.UtcNow;
		moonstones = 0;
		marsbars = 0;
		martianPackPurchased = false;
		timeRandomIapDialogShown = DateTime.UtcNow;
		
		statsData = new DataStats();
		// Each of these data objects is built and then given its starting values by its own Init
		// call.
		statsData.Init();
		
		moonstoneDropData = new DataMoonstoneDrop();
		moonstoneDropData.Init();
		
		marsbarDropData = new DataMarsbarDrop();
		marsbarDropData.Init();
		
		InitFlagData();
		InitAchievementData();
		InitTutorialData();
		InitHeroData();
        InitHeroSkillData();
		InitDiggerData();
        InitDiggerUpgradeData();
		InitBuildingData();
        InitCashStoreItemData();
		InitAdOfferData();
		InitAdRewardData();
		InitArtifactData();
		InitPlanetData();
		InitBossData();
		InitLunarUpgradeData();
		InitHeroSkinData();
		InitHeroPickaxeData();
		InitMartianUpgradeData();
		InitKeyBindings();
		
		// Must come after InitFlagData; before it, flags is null or an earlier list.
		flags[(int) FlagType.SHOW_AD_REWARD_LIST_ITEMS] = true;
	}
	
	/// <summary>
	/// With pendingPrestigeFossils at 150 and giveDoubleFossils true, 300 fossils are added and the
	/// pending amount drops to 0. Diamonds, rubies, moonstones, marsbars and the other records are
	/// not changed here.
	/// </summary>
	public void Prestige(bool giveDoubleFossils = false)
	{
		double numFossilsGained = pendingPrestigeFossils;
		if(giveDoubleFossils) numFossilsGained *= 2;
		fossils += numFossilsGained;
		pendingPrestigeFossils = 0;
		
		money = 0;
		pendingAwayCoins = 0;
		
		// Update stat(s)
		Singleton<PlayerDataManager>.Instance.ModifyStat(GameStatType.NUM_TIMES_PRESTIGED, 1);
		// Reads the stat after ModifyStat, so the first prestige logs 1.
		Session.Log("Player triggered a Big Bang, has triggered {0} Big Bangs so far", Singleton<PlayerDataManager>.Instance.ReadStat(GameStatType.NUM_TIMES_PRESTIGED));
		
		// Reset the current run's stats
		foreach(DefGameStatType gameStatTypeDef in Singleton<DefDataManager>.Instance.GetGameStatTypeDefs())
		{
			// Only stats whose definition is marked isCurGameStat are zeroed; the other stats keep
			// their values across prestiges.
			if(gameStatTypeDef.isCurGameStat) statsData.WriteValue(gameStatTypeDef.defId, 0);                // Current is all reset to 0
		}
		
		// Reset all heroes
		for(int i = 0; i < heroData.Count; ++i)
		{
			// Each record's own Prestige decides what is reset; this loop only visits every hero
			// record in list order.
			heroData[i].Prestige();
		}

        // Reset all hero skills
        for (int i = 0; i < heroSkillData.Count; ++i)
        {
            heroSkillData[i].Prestige();
        }

		// Reset all diggers
		for(int i = 0; i < diggerData.Count; ++i)
		{
			diggerData[i].Prestige();
		}

        // Reset all digger upgrades
        for (int i = 0; i < diggerUpgradeData.Count; ++i)
        {
            diggerUpgradeData[i].Prestige();
        }

		// Planets are reset too; buildings, artifacts, achievements, bosses, lunar and martian
		// upgrades, skins and pickaxes are not visited.
		for(int p = 0; p < planetData.Count; ++p)
		{
			planetData[p].Prestige();
		}
	}
	
	private void InitFlagData()
	{
		flags = new List<bool>();
		// The flag count is fixed here at 26 rather than taken from FlagType.
		for(int i = 0; i < 26; ++i)
		{
			flags.Add(false);
		}
	}
	
	private void InitAchievementData()
	{
		achievementData = new List<DataAchievement>();
		
		// Fill out default values for each achievement's data
		List<DefAchievement> achievementDefs = Singleton<DefDataManager>.Instance.GetAchievementDefs();
		foreach(DefAchievement achievementDef in achievementDefs)
		{
			DataAchievement dataAchievement = new DataAchievement();
			// Each achievement starts with both of its Init flags false.
			dataAchievement.Init(achievementDef.defId, false, false);
			
			achievementData.Add(dataAchievement);
		}
	}
	
	private void InitTutorialData()
	{
		tutorialsViewed = new List<bool>();
		for(int i = 0; i < 26; ++i)
		{
			tutorialsViewed.Add(false);
		}
		
		// Starts empty; nothing is pending on a new save.
		pendingTutorialIds = new List<int>();
	}
	
	private void InitHeroData()
	{
		heroData = new List<DataHero>();
		
		List<DefHero> heroDefs = Singleton<DefDataManager>.Instance.GetHeroDefs();
		foreach(DefHero heroDef in heroDefs)
		{
			DataHero hero = new DataHero();
			// Starting unlock state and level come from the definition, so a fresh save matches
			// the definition data.
			hero.Init(heroDef.defId, heroDef.startsUnlocked, heroDef.startLevel);
			heroData.Add(hero);
		}
	}

    private void InitHeroSkillData()
    {
        heroSkillData = new List<DataHeroSkill>();

        List<DefHeroSkill> heroSkillDefs = Singleton<DefDataManager>.Instance.GetHeroSkillDefs();
        foreach (DefHeroSkill heroSkillDef in heroSkillDefs)
        {
            DataHeroSkill dataHeroSkill = new DataHeroSkill();
            // Skills take only a starting level from their definition, with no unlock flag.
            dataHeroSkill.Init(heroSkillDef.defId, heroSkillDef.startLevel);
            heroSkillData.Add(dataHeroSkill);
        }
    }
	
	private void InitDiggerData()
	{
		diggerData = new List<DataDigger>();
		
		List<DefDigger> diggerDefs = Singleton<DefDataManager>.Instance.GetDiggerDefs();
		foreach(DefDigger diggerDef in diggerDefs)
		{
			DataDigger digger = new DataDigger();
			// Diggers take their unlock state from the definition but no starting level.
			digger.Init(diggerDef.defId, diggerDef.startsUnlocked);
			diggerData.Add(digger);
		}
	}

    private void InitDiggerUpgradeData()
    {
        diggerUpgradeData = new List<DataDiggerUpgrade>();

        List<DefDiggerUpgrade> diggerUpgradeDefs = Singleton<DefDataManager>.Instance.GetDiggerUpgradeDefs();
        foreach (DefDiggerUpgrade diggerUpgradeDef in diggerUpgradeDefs)
        {
            DataDiggerUpgrade diggerUpgrade = new DataDiggerUpgrade();
            // Digger upgrades, buildings, cash store items, ad offers, artifacts, bosses, lunar
            // and martian upgrades are created from the defId alone.
            diggerUpgrade.Init(diggerUpgradeDef.defId);
            diggerUpgradeData.Add(diggerUpgrade);
        }
    }
	
	private void InitBuildingData()
	{
		buildingData = new List<DataBuilding>();
		
		List<DefBuilding> buildingDefs = Singleton<DefDataManager>.Instance.GetBuildingDefs();
		foreach(DefBuilding buildingDef in buildingDefs)
		{
			DataBuilding building = new DataBuilding();
			building.Init(buildingDef.defId);
			buildingData.Add(building);
		}
	}

    private void InitCashStoreItemData()
    {
        cashStoreItemData = new List<DataCashStoreItem>();

        List<DefCashStoreItem> cashStoreItemDefs = Singleton<DefDataManager>.Instance.GetCashStoreItemDefs();
        foreach (DefCashStoreItem cashStoreItemDef in cashStoreItemDefs)
        {
            DataCashStoreItem cashStoreItem = new DataCashStoreItem();
            cashStoreItem.Init(cashStoreItemDef.defId);
            cashStoreItemData.Add(cashStoreItem);
        }
    }
	
	private void InitAdOfferData()
	{
		adOfferData = new List<DataAdOffer>();
		
		List<DefAdOffer> adOfferDefs = Singleton<DefDataManager>.Instance.GetAdOfferDefs();
		foreach(DefAdOffer adOfferDef in adOfferDefs)
		{
			DataAdOffer adOffer = new DataAdOffer();
			adOffer.Init(adOfferDef.defId);
			adOfferData.Add(adOffer);
		}
	}
	
	private void InitAdRewardData()
	{
		adRewardData = new List<DataAdReward>();
		
		List<DefAdReward> adRewardDefs = Singleton<DefDataManager>.Instance.GetAdRewardDefs();
		foreach(DefAdReward adRewardDef in adRewardDefs)
		{
			DataAdReward adReward = new DataAdReward();
			// Ad rewards also take startsUnlocked from their definition.
			adReward.Init(adRewardDef.defId, adRewardDef.startsUnlocked);
			adRewardData.Add(adReward);
		}
	}
	
	private void InitArtifactData()
	{
		artifactData = new List<DataArtifact>();
		
		List<DefArtifact> artifactDefs = Singleton<DefDataManager>.Instance.GetArtifactDefs();
		foreach(DefArtifact artifactDef in artifactDefs)
		{
			DataArtifact artifact = new DataArtifact();
			artifact.Init(artifactDef.defId);
			artifactData.Add(artifact);
		}
	}
	
	private void InitPlanetData()
	{
		planetData = new List<DataPlanet>();
		
		List<DefPlanet> planetDefs = Singleton<DefDataManager>.Instance.GetPlanetDefs();
		foreach(DefPlanet planetDef in planetDefs)
		{
			DataPlanet planet = new DataPlanet();
			// Planets take startsUnlocked from the definition; activePlanetDefId is set to 0
			// separately in InitWithDefaults.
			planet.Init(planetDef.defId, planetDef.startsUnlocked);
			planetData.Add(planet);
		}
	}
	
	private void InitBossData()
	{
		bossData = new List<DataBoss>();
		
		List<DefBoss> defBosses = Singleton<DefDataManager>.Instance.GetBossDefs();
		foreach(DefBoss defBoss in defBosses)
		{
			DataBoss boss = new DataBoss();
			boss.Init(defBoss.defId);
			bossData.Add(boss);
		}
	}
	
	private void InitLunarUpgradeData()
	{
		lunarUpgradeData = new List<DataLunarUpgrade>();
		
		List<DefLunarUpgrade> defLunarUpgrades = Singleton<DefDataManager>.Instance.GetLunarUpgradeDefs();
		foreach(DefLunarUpgrade defLunarUpgrade in defLunarUpgrades)
		{
			DataLunarUpgrade lunarUpgrade = new DataLunarUpgrade();
			lunarUpgrade.Init(defLunarUpgrade.defId);
			lunarUpgradeData.Add(lunarUpgrade);
		}
	}
	
	private void InitHeroSkinData()
	{
		heroSkinData = new List<DataHeroSkin>();
		
		List<DefHeroSkin> defHeroSkins = Singleton<DefDataManager>.Instance.GetHeroSkinDefs();
		foreach(DefHeroSkin defHeroSkin in defHeroSkins)
		{
			DataHeroSkin heroSkin = new DataHeroSkin();
			// startsUnlocked is passed for both flag parameters, so a skin that starts unlocked
			// gets both flags true and any other gets both false.
			heroSkin.Init(defHeroSkin.defId, defHeroSkin.startsUnlocked, defHeroSkin.startsUnlocked);
			heroSkinData.Add(heroSkin);
		}
	}
	
	private void InitHeroPickaxeData()
	{
		heroPickaxeData = new List<DataHeroPickaxe>();
		
		List<DefHeroPickaxe> defHeroPickaxes = Singleton<DefDataManager>.Instance.GetHeroPickaxeDefs();
		foreach(DefHeroPickaxe defHeroPickaxe in defHeroPickaxes)
		{
			DataHeroPickaxe heroPickaxe = new DataHeroPickaxe();
			// Same pattern as skins: the pickaxe's startsUnlocked fills both flag parameters.
			heroPickaxe.Init(defHeroPickaxe.defId, defHeroPickaxe.startsUnlocked, defHeroPickaxe.startsUnlocked);
			heroPickaxeData.Add(heroPickaxe);
		}
	}
	
	private void InitMartianUpgradeData()
	{
		martianUpgradeData = new List<DataMartianUpgrade>();
		
		List<DefMartianUpgrade> defMartianUpgrades = Singleton<DefDataManager>.Instance.GetMartianUpgradeDefs();
		foreach(DefMartianUpgrade defMartianUpgrade in defMartianUpgrades)
		{
			DataMartianUpgrade martianUpgrade = new DataMartianUpgrade();
			martianUpgrade.Init(defMartianUpgrade.defId);
			martianUpgradeData.Add(martianUpgrade);
		}
	}
	
	private void InitKeyBindings()
	{
		keyBindings = string.Empty;
	}
	
	/// <summary>
	/// True only when keyBindings is the empty string; calling Equals on a null keyBindings would
	/// throw, and InitKeyBindings sets it to empty, not null.
	/// </summary>
	public bool usingDefaultKeyBindings { get { return keyBindings.Equals(string.Empty); } }
	
	public TimeSpan TimeSinceGameInstalled()
	{
		// Both values are UTC, so time-zone changes on the device do not shift the result; a clock
		// moved back before install gives a negative TimeSpan.
		return DateTime.UtcNow.Subtract(timeGameInstalled);
	}
	
	public void DumpSaveData()
	{
	}
}
#endregion

//--------------------------------------------------
// SaveSlotInfo
//--------------------------------------------------
public class SaveSlotInfo
{
	/// <summary>
	/// Filled only through the constructor, which copies both values as given.
	/// </summary>
	public int playTime;
	public double money;
	
	public SaveSlotInfo(int playTime, double money)
	{
		this.playTime = playTime;
		this.money = money;
	}
}

#define ENABLE_SESSION_LOG

using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class GameSaveUpdates {
	/// <summary>
	/// Runs UpdateToN for every N from saveFileVersion + 1 up to updateToVersionNumber, in order,
	/// and each step assumes the ones before it have run. For example, a save at 9 with target 12
	/// runs UpdateTo10, UpdateTo11, then UpdateTo12.
	/// </summary>
	public static void Update(DataAccount accountData, GameSave gameSave, int updateToVersionNumber) {
		// in case there are enum tutorial types that existed in previous versions, but were removed in later versions,
		// we need to ensure those tutorial flags still contain valid data (as GameSave.tutorialsViewed is saved in General save data) 
		AddNewTutorialTypes(gameSave);

		// same as above, but for save data types (GameSave.flags)
		AddNewFlagTypes(gameSave);

		if(accountData.saveFileVersion < updateToVersionNumber) {
			Session.Log("GameSaveUpdates - game save version [{0}] will be updated to current version [{1}]", accountData.saveFileVersion, updateToVersionNumber);
			Type    updatesClass = typeof(GameSaveUpdates);
			// UpdateTo2 reads ad reward data through PlayerDataManager rather than through
			// gameSave, so the active save is set before any step runs.
			Singleton<PlayerDataManager>.Instance.SetActiveGameSave();
			for(int currentUpdateToVersionNumber = accountData.saveFileVersion; currentUpdateToVersionNumber < updateToVersionNumber; currentUpdateToVersionNumber++) {
				string     updateMethodName     = string.Format("UpdateTo{0}", currentUpdateToVersionNumber + 1);
				// GetMethod with only a name finds public methods only. Each step must stay public
				// static, be named UpdateTo plus the version, take (DataAccount, GameSave), and
				// have no overloads.
				MethodInfo updateMethod         = updatesClass.GetMethod(updateMethodName);
				bool       updateMethodNotExist = (updateMethod == null);
				if(updateMethodNotExist) {
					Debug.LogErrorFormat("GameSaveUpdates - attempting to update from version [{0}] to version [{1}] but no function exists to handle that update", accountData.saveFileVersion, updateToVersionNumber);
				}
				Session.Log("GameSaveUpdates - updating from version [{0}] to version [{1}]", currentUpdateToVersionNumber, (currentUpdateToVersionNumber + 1));
				updateMethod.Invoke(null, new object[] { accountData, gameSave });
				Session.Log("GameSaveUpdates - finished updating to version [{0}]", (currentUpdateToVersionNumber + 1));
			}
			// The version is written only after every step returns, so a step that throws leaves
			// saveFileVersion at its old value.
			accountData.saveFileVersion = updateToVersionNumber;
			Session.Log("GameSaveUpdates - finished updating, now at version [{0}]", accountData.saveFileVersion);
		}
		else {
			Session.Log("GameSaveUpdates - game save already at current version [{0}]", accountData.saveFileVersion);
		}
	}

	// reset Turbo Tapper and Prospector pack purchase flags, add new cash store items
	// 12 new ad rewards were added in this update, all inserted near the beginning. Existing ad rewards moved down the list to accommodate new ones
	//   -> if there are no ad rewards that are unlocked but not finished, unlock the first locked ad reward
	//   -> ads watched beyond the amount needed to earn all old ad rewards are applied towards the unlocked, unfinished ad rewards
	public static void UpdateTo2(DataAccount accountData, GameSave gameSave) {
		// These flags are cleared for every player moving past version 2.
		accountData.turboTapperPackPurchased = false;
		accountData.prospectorPackPurchased  = false;

		AddNewCashStoreItemData(gameSave);

		int oldAdRewardDataCount = gameSave.adRewardData.Count;
		// Inserts run from the highest index down so each earlier target index still points at the
		// original slot; ascending inserts would shift every later position. Each new reward lands
		// at an index equal to its defId: old 0–3, new 4, old 4, new 6, old 5, new 8, … new 26,
		// old 15. Sixteen old entries become 28, which matches the index 27 check in UpdateTo9.
		gameSave.adRewardData.Insert(15, CreateAdRewardData(26));
		gameSave.adRewardData.Insert(14, CreateAdRewardData(24));
		gameSave.adRewardData.Insert(13, CreateAdRewardData(22));
		gameSave.adRewardData.Insert(12, CreateAdRewardData(20));
		gameSave.adRewardData.Insert(11, CreateAdRewardData(18));
		gameSave.adRewardData.Insert(10, CreateAdRewardData(16));
		gameSave.adRewardData.Insert(9, CreateAdRewardData(14));
		gameSave.adRewardData.Insert(8, CreateAdRewardData(12));
		gameSave.adRewardData.Insert(7, CreateAdRewardData(10));
		gameSave.adRewardData.Insert(6, CreateAdRewardData(8));
		gameSave.adRewardData.Insert(5, CreateAdRewardData(6));
		gameSave.adRewardData.Insert(4, CreateAdRewardData(4));

		// Old entries from index 4 on have moved, so defId is rewritten to the new position (old 4
		// becomes 5, old 15 becomes 27). The inserted rewards already match.
		for(int adRewardIndex = 0; adRewardIndex < gameSave.adRewardData.Count; adRewardIndex++) {
			gameSave.adRewardData[adRewardIndex].defId = adRewardIndex;
		}

		int numUnlockedButNotAvailable = 0;
		for(int adRewardIndex = 0; adRewardIndex < gameSave.adRewardData.Count; adRewardIndex++) {
			DataAdReward adReward = gameSave.adRewardData[adRewardIndex];
			if(adReward.unlocked && !adReward.availableToClaim) {
				numUnlockedButNotAvailable++;
				Session.Log("Ad reward with def ID {0} at index {1} is unlocked and not finished", adReward.defId, adRewardIndex);
			}
		}

		// If no reward is in progress, the first locked one is unlocked so the player has one to
		// work toward. After the inserts this is often a new reward.
		if(numUnlockedButNotAvailable == 0) {
			for(int adRewardIndex = 0; adRewardIndex < gameSave.adRewardData.Count; adRewardIndex++) {
				DataAdReward adReward = gameSave.adRewardData[adRewardIndex];
				if(!adReward.unlocked) {
					adReward.unlocked = true;
					Session.Log("Set ad reward with def ID {0} to unlocked", adReward.defId);
					break;
				}
			}
		}

		int newAdRewardDataCount = gameSave.adRewardData.Count;
		int numAdRewardsAdded    = newAdRewardDataCount - oldAdRewardDataCount;
		Session.Log("There were {0} ad rewards added in this update", numAdRewardsAdded);

		// Ads past this count are surplus. For example, 300 ads watched gives 28 to spread over
		// the unfinished rewards.
		int numAdsToEarnAllOldAdRewards = 272;
		int oldNumAdsWatched = (int) gameSave.statsData.ReadValue(GameStatType.ADS_WATCHED);
		if(oldNumAdsWatched > numAdsToEarnAllOldAdRewards) {
			int numAdsToApplyToRewards = (oldNumAdsWatched - numAdsToEarnAllOldAdRewards);
			Session.Log("Player has watched {0} ads, only required 272 to earn all ad rewards before this update, applying {1} ads towards new ad rewards", oldNumAdsWatched, numAdsToApplyToRewards);

			List<DefAdReward> adRewardDefs = Singleton<DefDataManager>.Instance.GetAdRewardDefs();
			// Save data is indexed by def index, so the renumbered list must line up with the defs
			// one for one.
			for(int adRewardIndex = 0; adRewardIndex < adRewardDefs.Count; adRewardIndex++) {
				DefAdReward  adRewardDef  = adRewardDefs[adRewardIndex];
				DataAdReward adRewardData = gameSave.adRewardData[adRewardIndex];
				if(adRewardData.unlocked && !adRewardData.availableToClaim) {
					int adRewardNeedsNumAds = adRewardDef.numAdsRequired - adRewardData.numAdsWatched;

					int numAdsToAddForThisAdReward;
					// Takes the smaller of what this reward still needs and what is left. For
					// example, 10 required, 3 watched and 5 left adds 5.
					if(adRewardNeedsNumAds > numAdsToApplyToRewards) {
						numAdsToAddForThisAdReward = numAdsToApplyToRewards;
					}
					else {
						numAdsToAddForThisAdReward = adRewardNeedsNumAds;
					}
					Session.Log("Found ad reward data {0} with {1}/{2} ads watched, numAdsToApplyToRewards: {3}, adding {4} ads watched to this ad reward", adRewardIndex, adRewardData.numAdsWatched, adRewardDef.numAdsRequired, numAdsToApplyToRewards, numAdsToAddForThisAdReward);
					adRewardData.numAdsWatched += numAdsToAddForThisAdReward;
					numAdsToApplyToRewards     -= numAdsToAddForThisAdReward;

					// availableToClaim is read again after adding ads. When this reward is now
					// complete and isn't the last one, the first locked, unclaimable reward is
					// unlocked. The outer loop keeps going, so a later reward unlocked here can
					// also get surplus ads.
					if(adRewardData.availableToClaim && (adRewardIndex < adRewardDefs.Count - 1)) {
						for(int nextAdRewardIndex = 0; nextAdRewardIndex < adRewardDefs.Count; nextAdRewardIndex++) {
							DataAdReward nextAdRewardData = Singleton<PlayerDataManager>.Instance.GetAdRewardData(nextAdRewardIndex);
							if(!nextAdRewardData.unlocked && !nextAdRewardData.availableToClaim) {
								nextAdRewardData.unlocked = true;
								Session.Log("Player earned ad reward {0}, unlocking ad reward {1}", adRewardDef.defId, nextAdRewardData.adRewardDef.defId);
								break;
							}
						}
					}

					// Stops once the surplus is used up, and leaves later rewards untouched.
					if(numAdsToApplyToRewards <= 0) {
						break;
					}
				}
			}
		}

		// The flag is set for 10 or more ads watched, whether or not any surplus was applied.
		if(oldNumAdsWatched >= 10) {
			gameSave.flags[(int) FlagType.SUBMIT_BULK_ADS_WATCHED_ANALYTICS] = true;
			Session.Log("Player has watched {0} ads, setting flag", oldNumAdsWatched);
		}
	}

	/// <summary>
	/// New ad reward entries start from Init(defId, false). Callers unlock them where needed.
	/// </summary>
	private static DataAdReward CreateAdRewardData(int defId) {
		DataAdReward newAdRewardData = new DataAdReward();
		newAdRewardData.Init(defId, false);
		return newAdRewardData;
	}

	private static void DebugPrintAllAdRewardData(GameSave gameSave) {
		for(int adRewardIndex = 0; adRewardIndex < gameSave.adRewardData.Count; adRewardIndex++) {
			DataAdReward adRewardData = gameSave.adRewardData[adRewardIndex];
		}
	}

	private static void AddNewTutorialTypes(GameSave gameSave) {
		// tutorial types are an enum that we add new entries to, if the TutorialType enum has additional entries
		// than the GameSave.tutorialsViewed list has (which is saved in General save data) we need to initialize
		// those additional values otherwise they'll throw an exception when attempting to read them later.
		for(int tutorialSaveDataIndex = gameSave.tutorialsViewed.Count; tutorialSaveDataIndex < (int) TutorialType._COUNT; tutorialSaveDataIndex++) {
			Session.Log("GameSaveUpdates.AddNewTutorialTypes adding tutorialsViewed item at index {0} ({1})", tutorialSaveDataIndex, (TutorialType) tutorialSaveDataIndex);
			gameSave.tutorialsViewed.Add(false);
		}
	}

	private static void AddNewFlagTypes(GameSave gameSave) {
		// save data types (flags) are an enum that we add new entries to, if the FlagType enum has additional entries
		// than the GameSave.flags list has (which is saved in General save data) we need to initialize those additional
		// values otherwise they'll throw an exception when attempting to read them later.
		for(int flagSaveDataIndex = gameSave.flags.Count; flagSaveDataIndex < (int) FlagType._COUNT; flagSaveDataIndex++) {
			Session.Log("GameSaveUpdates.AddNewFlagTypes adding flags item at index {0} ({1})", flagSaveDataIndex, (FlagType) flagSaveDataIndex);
			gameSave.flags.Add(false);
		}
	}

	/// <summary>
	/// Fills data only for defs past the current count, using the running build's def list. Data
	/// index i must match def i, and defs may only ever be appended. The first call in a pass adds
	/// every current item, so later calls in the same pass add nothing.
	/// </summary>
	private static void AddNewCashStoreItemData(GameSave gameSave) {
		for(int cashStoreItemIndex = gameSave.cashStoreItemData.Count; cashStoreItemIndex < Singleton<DefDataManager>.Instance.GetCashStoreItemDefs().Count; cashStoreItemIndex++) {
			DefCashStoreItem cashStoreItemDef = Singleton<DefDataManager>.Instance.GetCashStoreItemDef(cashStoreItemIndex);
			Session.Log("GameSaveUpdates.AddNewCashStoreItemData adding DataCashStoreItem at index {0}, def ID: {1} -> {2}", cashStoreItemIndex, cashStoreItemDef.defId, cashStoreItemDef.name);
			DataCashStoreItem cashStoreItemData = new DataCashStoreItem();
			cashStoreItemData.Init(cashStoreItemDef.defId);
			gameSave.cashStoreItemData.Add(cashStoreItemData);
		}
	}

	// add three new IAPs (Jurassic Pack, Power-Up Bundle, and Prospector's Bounty) to cash shop data
	public static void UpdateTo3(DataAccount accountData, GameSave gameSave) {
		accountData.jurassicPackPurchased  = false;
		accountData.powerUpBundlePurchased = false;
		accountData.packBundlePurchased    = false;

		AddNewCashStoreItemData(gameSave);
	}

	// reset the current language to the default
	public static void UpdateTo4(DataAccount accountData, GameSave gameSave) {
		accountData.currentLanguage = 0;
	}

	// grandfather in players who bought Turbo Tapper pack
	public static void UpdateTo5(DataAccount accountData, GameSave gameSave) {
		// Ends equal to turboTapperPackPurchased. It must run after UpdateTo2 cleared that flag
		// and after any later purchases were recorded.
		if(accountData.turboTapperPackPurchased) {
			accountData.turboTapperGrandfathered = true;
		}
		else {
			accountData.turboTapperGrandfathered = false;
		}

		// store the furthest percent complete on the first planet in a new game stat
		int percentCompleted = gameSave.planetData[(int) PlanetDefType.THE_GRASSLANDS].furthestPercentComplete;
		// One stat slot is appended per new GameStatType, in enum order. The Add must come before
		// the write below, or the index is out of range.
		gameSave.statsData.Data.Add(0);
		gameSave.statsData.Data[(int) GameStatType.NUM_TIMES_PLANET_0_COMPLETED] = percentCompleted;
	}

	// add new cash store item (Ruby Pack), and reset Ruby Pack and No Ads pack purchase flags
	// Boss data updates:
	//   create the new DataBoss instances
	//   add two new game stats
	//   start with 0 rubies
	//   if player has prestiged before update, set flag
	//   initialize the timeRubyDropChanceIncreaseAdWatched so the ruby drop chance increase ad can be offered right away
	//   add Boss Hunter achievement
	public static void UpdateTo6(DataAccount accountData, GameSave gameSave) {
		AddNewCashStoreItemData(gameSave);
		accountData.rubyPackPurchased   = false;
		accountData.noAdsPackPurchased  = false;
		// Replaces any boss list with fresh entries built from every current boss def.
		gameSave.bossData = new List<DataBoss>();
		for(int bossIndex = 0; bossIndex < Singleton<DefDataManager>.Instance.GetBossDefs().Count; bossIndex++) {
			DefBoss bossDef = Singleton<DefDataManager>.Instance.GetBossDef(bossIndex);
			Session.Log("GameSaveUpdates.UpdateTo6 adding DataBoss at index {0}, def ID: {1}", bossIndex, bossDef.defId);
			DataBoss bossData = new DataBoss();
			bossData.Init(bossDef.defId);
			gameSave.bossData.Add(bossData);
		}
		// Two slots for the two stats added in this version. The count and order must match the
		// new GameStatType entries.
		gameSave.statsData.Data.Add(0);
		gameSave.statsData.Data.Add(0);
		gameSave.rubies = 0;
		// Stat values are read as floating point, so > 0.9 means at least one prestige.
		if(gameSave.statsData.ReadValue(GameStatType.NUM_TIMES_PRESTIGED) > 0.9) {
			gameSave.flags[(int) FlagType.HAS_PRESTIGED_AT_LEAST_ONCE] = true;
		}
		// Backdating by the minimum interval lets the ruby drop ad be offered at once after the
		// update.
		gameSave.timeRubyDropChanceIncreaseAdWatched = DateTime.UtcNow.Subtract(TimeSpan.FromSeconds(Constants.MIN_SECONDS_BETWEEN_BOSS_RUBY_DROP_INCREASE_AD_OFFERS));
		DataAchievement newAchievementData = new DataAchievement();
		newAchievementData.Init((int) AchievementType.BOSSHUNTER2, false, false);
		gameSave.achievementData.Add(newAchievementData);
	}

	// adding new flag to FlagType enum:
	//   set IS_MOON_FORCED_INTO_VIEW_WATCHED_DIALOG to true so player doesn't see it the first time they visit the moon
	//   set to false (default) IS_MOON_LOCKED_NOTIFICATION_WATCHED so player doesn't see prompt to travel to the moon
	public static void UpdateTo7(DataAccount accountData, GameSave gameSave) {
		gameSave.flags[(int) FlagType.IS_MOON_FORCED_INTO_VIEW_WATCHED_DIALOG] = true;
		gameSave.flags[(int) FlagType.IS_MOON_LOCKED_NOTIFICATION_WATCHED]     = false;
	}

	// GDPR fix
	//   if the player had accepted full ad permissions per the flag, then set GDPR compliance in the mediation manager
	public static void UpdateTo8(DataAccount accountData, GameSave gameSave) {
		if(gameSave.flags[(int) FlagType.HAS_ACCEPTED_FULL_AD_PERMISSIONS]) {
			AdMediationManagerBase.manager.SetGdprCompliance();
		}
	}

	// The Moon adventure
	//   add DataPlanet for Moon
	//   add new game stats
	//   add new cash store item for Lunar Pack
	//   add DataLunarUpgrade instances
	//   add first The Moon achievement
	//   add ad rewards for The Moon
	//   initialize DataMoonstoneDrop
	public static void UpdateTo9(DataAccount accountData, GameSave gameSave) {
		Session.Log("GameSaveUpdates.UpdateTo9...");
		Session.Log("GameSaveUpdates.UpdateTo9 setting gameSave.timeGameInstalled to now: {0}", DateTime.UtcNow);
		// Upgraded saves take the update time as their install time.
		gameSave.timeGameInstalled = DateTime.UtcNow;

		bool moonUnlocked = false;
		Session.Log("GameSaveUpdates.UpdateTo9 adding DataPlanet for planet with def ID 1 (The Moon), is unlocked? {0}", moonUnlocked);
		DataPlanet newMoonDataPlanet = new DataPlanet();
		newMoonDataPlanet.Init(1, moonUnlocked);
		// Appended at index 1, which assumes planetData held only the first planet. The unlock
		// check below reads planetData[1] as this entry.
		gameSave.planetData.Add(newMoonDataPlanet);

		Session.Log("GameSaveUpdates.UpdateTo9 creating game stats entry for MOONSTONES_EARNED game stat");
		gameSave.statsData.Data.Add(0);
		Session.Log("GameSaveUpdates.UpdateTo9 creating game stats entry for MOONSTONES_SPENT game stat");
		gameSave.statsData.Data.Add(0);
		Session.Log("GameSaveUpdates.UpdateTo9 creating game stats entry for MAX_PERCENT_PROGRESS_MOON game stat");
		gameSave.statsData.Data.Add(0);
		Session.Log("GameSaveUpdates.UpdateTo9 creating game stats entry for NUM_TIMES_PLANET_1_COMPLETED game stat");
		gameSave.statsData.Data.Add(0);
		gameSave.moonstones = 0;

		AddNewCashStoreItemData(gameSave);
		Session.Log("GameSaveUpdates.UpdateTo9 setting accountData.lunarPackPurchased to false");
		accountData.lunarPackPurchased = false;

		Session.Log("GameSaveUpdates.UpdateTo9 adding DataLunarUpgrade instances");
		gameSave.lunarUpgradeData = new List<DataLunarUpgrade>();
		foreach(DefLunarUpgrade lunarUpgradeDef in Singleton<DefDataManager>.Instance.GetLunarUpgradeDefs()) {
			DataLunarUpgrade lunarUpgradeData = new DataLunarUpgrade();
			lunarUpgradeData.Init(lunarUpgradeDef.defId);
			gameSave.lunarUpgradeData.Add(lunarUpgradeData);
		}

		// if far enough on the first planet, unlock planet 1
		int percentCompleted  = gameSave.planetData[(int) PlanetDefType.THE_GRASSLANDS].furthestPercentComplete;
		DefPlanet currentPlanetDef = Singleton<DefDataManager>.Instance.GetPlanetDef((int) PlanetDefType.THE_GRASSLANDS);
		// The float cast stops integer division from giving 0. For example, region 2 of 3 gives
		// 66.67, which rounds up to 67%.
		int percentToUnlockNextPlanet = Mathf.CeilToInt((float) currentPlanetDef.regionToUnlockNextPlanet / currentPlanetDef.numRegions * 100);
		if(percentCompleted >= percentToUnlockNextPlanet) {
			DataPlanet nextPlanetData = gameSave.planetData[1];
			nextPlanetData.isUnlocked = true;
			Session.Log("GameSaveUpdates.UpdateTo9 was at {0}% complete on planet {1}, so unlocking planet {2}", percentCompleted, currentPlanetDef.defId, nextPlanetData.defId);
		}

		Session.Log("GameSaveUpdates.UpdateTo9 adding DataAchievement for Complete The Moon achievement (def ID 15)");
		DataAchievement newAchieveData = new DataAchievement();
		newAchieveData.Init((int) AchievementType.THE_MOON_ADVENTURE, false, false);
		gameSave.achievementData.Add(newAchieveData);
		if(gameSave.statsData.ReadValue(GameStatType.NUM_TIMES_PRESTIGED) > 0.9) {
			gameSave.planetData[(int) PlanetDefType.THE_GRASSLANDS].showYourBest = true;
		}
		else {
			gameSave.planetData[(int) PlanetDefType.THE_GRASSLANDS].showYourBest = false;
		}
		Session.Log("GameSaveUpdates.UpdateTo9 set DataPlanet.showYourBest to {0} for planet 0", gameSave.planetData[(int) PlanetDefType.THE_GRASSLANDS].showYourBest);

		// Math.Round defaults to rounding halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
		gameSave.money               = System.Math.Round(gameSave.money);
		gameSave.pendingAwayCoins    = System.Math.Round(gameSave.pendingAwayCoins);
		gameSave.fossils             = System.Math.Round(gameSave.fossils);
		gameSave.pendingPrestigeFossils = System.Math.Round(gameSave.pendingPrestigeFossils);

		bool areLastAdRewardsAvailableToClaim = false;
		// Checked before appending, and the count guard keeps index 27 in range. Index 28 below is
		// the first reward added here.
		if(gameSave.adRewardData.Count >= 28 && gameSave.adRewardData[27].availableToClaim) {
			areLastAdRewardsAvailableToClaim = true;
		}
		Session.Log("GameSaveUpdates.UpdateTo9 adding DataAdReward instances for five new ad rewards");
		gameSave.adRewardData.Add(CreateAdRewardData(28));
		gameSave.adRewardData.Add(CreateAdRewardData(29));
		gameSave.adRewardData.Add(CreateAdRewardData(30));
		gameSave.adRewardData.Add(CreateAdRewardData(31));
		gameSave.adRewardData.Add(CreateAdRewardData(32));

		if(areLastAdRewardsAvailableToClaim) {
			Session.Log("GameSaveUpdates.UpdateTo9 ad reward 27 was available to claim, so unlocking ad reward 28 (first one added in this update)");
			gameSave.adRewardData[28].unlocked = true;
		}

		gameSave.moonstoneDropData = new DataMoonstoneDrop();
		gameSave.moonstoneDropData.Init();
	}


	// Add hero skin and pickaxe data, unlocking and equipping items that came with packs the player already bought
	public static void UpdateTo10(DataAccount accountData, GameSave gameSave) {
		Session.Log("GameSaveUpdates.UpdateTo10 adding DataHeroSkin instances");
		// Both Init flags come from startsUnlocked. Every current def gets an entry, so the
		// AddNewHeroSkinAndPickaxeData calls in UpdateTo11 and UpdateTo12 add nothing when run in
		// the same pass.
		gameSave.heroSkinData = new List<DataHeroSkin>();
		foreach(DefHeroSkin heroSkinDef in Singleton<DefDataManager>.Instance.GetHeroSkinDefs()) {
			DataHeroSkin heroSkinData = new DataHeroSkin();
			heroSkinData.Init(heroSkinDef.defId, heroSkinDef.startsUnlocked, heroSkinDef.startsUnlocked);
			gameSave.heroSkinData.Add(heroSkinData);
		}

		Session.Log("GameSaveUpdates.UpdateTo10 adding DataHeroPickaxe instances");
		gameSave.heroPickaxeData = new List<DataHeroPickaxe>();
		foreach(DefHeroPickaxe heroPickaxeDef in Singleton<DefDataManager>.Instance.GetHeroPickaxeDefs()) {
			DataHeroPickaxe heroPickaxeData = new DataHeroPickaxe();
			heroPickaxeData.Init(heroPickaxeDef.defId, heroPickaxeDef.startsUnlocked, heroPickaxeDef.startsUnlocked);
			gameSave.heroPickaxeData.Add(heroPickaxeData);
		}

		bool didEquipHeroSkin    = false;
		bool didEquipHeroPickaxe = false;

		// unlock pickaxe + equip if player bought starter pack (which contains Pickaxe 2)
		if(gameSave.cashStoreItemData[(int) CashStoreItemType.STARTER_PACK].numPurchased > 0) {
			int defId = 1;
			gameSave.heroPickaxeData[defId].unlocked = true;
			gameSave.heroPickaxeData[defId].Equip();
			didEquipHeroPickaxe = true;
			Session.Log("GameSaveUpdates.UpdateTo10 player bought starter pack, unlocking pick-axe {0} -> {1}", defId, Singleton<DefDataManager>.Instance.GetHeroPickaxeDef(defId).name);
		}

		// unlock pickaxe + equip if player bought ruby pack (which contains Pickaxe 3)
		if(gameSave.cashStoreItemData[(int) CashStoreItemType.RUBY_PACK].numPurchased > 0) {
			int defId = 2;
			gameSave.heroPickaxeData[defId].unlocked = true;
			gameSave.heroPickaxeData[defId].Equip();
			didEquipHeroPickaxe = true;
			Session.Log("GameSaveUpdates.UpdateTo10 player bought ruby pack, unlocking pick-axe {0} -> {1}", defId, Singleton<DefDataManager>.Instance.GetHeroPickaxeDef(defId).name);
		}

		// unlock pickaxe + equip if player bought lunar pack (which contains Pickaxe 4)
		// unlock hero skin + equip if player bought lunar pack (which contains Hero Skin 2)
		if(gameSave.cashStoreItemData[(int) CashStoreItemType.LUNAR_PACK].numPurchased > 0) {
			int heroSkinDefId = 1;
			gameSave.heroSkinData[heroSkinDefId].unlocked = true;
			gameSave.heroSkinData[heroSkinDefId].Equip();
			didEquipHeroSkin = true;
			Session.Log("GameSaveUpdates.UpdateTo10 player bought lunar pack, unlocking hero skin {0} -> {1}", heroSkinDefId, Singleton<DefDataManager>.Instance.GetHeroSkinDef(heroSkinDefId).name);

			int      pickaxeDefId = 3;
			gameSave.heroPickaxeData[pickaxeDefId].unlocked = true;
			gameSave.heroPickaxeData[pickaxeDefId].Equip();
			didEquipHeroPickaxe = true;
			Session.Log("GameSaveUpdates.UpdateTo10 player bought lunar pack, unlocking pick-axe {0} -> {1}", pickaxeDefId, Singleton<DefDataManager>.Instance.GetHeroPickaxeDef(pickaxeDefId).name);
		}

		// else equip default hero if hero wasn't already equipped above
		if(!didEquipHeroSkin) {
			gameSave.heroSkinData[0].Equip();
			Session.Log("GameSaveUpdates.UpdateTo10 equipping default hero skin");
		}
		if(!didEquipHeroPickaxe) {
			gameSave.heroPickaxeData[0].Equip();
			Session.Log("GameSaveUpdates.UpdateTo10 equipping default hero pick-axe");
		}
	}

	// Mars adventure
	//   add DataPlanet for Mars
	//   add new game stats
	//   add new cash store item for Martian Pack
	//   add DataMartianUpgrade instances
	//   add new hero skin and pickaxe data
	//   add first Mars achievement
	//   add ad rewards for Mars
	public static void UpdateTo11(DataAccount accountData, GameSave gameSave) {
		Session.Log("GameSaveUpdates.UpdateTo11...");

		int indexForMars        = 2;
		// Appended at index 2, which assumes planetData holds exactly two planets. The unlock
		// check below reads planetData[2] as this entry.
		bool marsUnlocked       = false;
		Session.Log("GameSaveUpdates.UpdateTo11 adding DataPlanet for planet with def ID {0} (Mars), is unlocked? {1}", indexForMars, marsUnlocked);
		DataPlanet newMarsDataPlanet = new DataPlanet();
		newMarsDataPlanet.Init(indexForMars, marsUnlocked);
		gameSave.planetData.Add(newMarsDataPlanet);

		Session.Log("GameSaveUpdates.UpdateTo11 creating game stats entry for MARSBARS_EARNED game stat");
		gameSave.statsData.Data.Add(0);
		Session.Log("GameSaveUpdates.UpdateTo11 creating game stats entry for MARSBARS_SPENT game stat");
		gameSave.statsData.Data.Add(0);
		Session.Log("GameSaveUpdates.UpdateTo11 creating game stats entry for MAX_PERCENT_PROGRESS_MARS game stat");
		gameSave.statsData.Data.Add(0);
		Session.Log("GameSaveUpdates.UpdateTo11 creating game stats entry for NUM_TIMES_PLANET_2_COMPLETED game stat");
		gameSave.statsData.Data.Add(0);
		gameSave.marsbars = 0;

		AddNewCashStoreItemData(gameSave);
		Session.Log("GameSaveUpdates.UpdateTo11 setting gameSave.martianPackPurchased to false");
		gameSave.martianPackPurchased = false;

		Session.Log("GameSaveUpdates.UpdateTo11 adding DataMartianUpgrade instances");
		gameSave.martianUpgradeData = new List<DataMartianUpgrade>();
		foreach(DefMartianUpgrade martianUpgradeDef in Singleton<DefDataManager>.Instance.GetMartianUpgradeDefs()) {
			DataMartianUpgrade martianUpgradeData = new DataMartianUpgrade();
			martianUpgradeData.Init(martianUpgradeDef.defId);
			gameSave.martianUpgradeData.Add(martianUpgradeData);
		}

		// if far enough on the second planet, unlock the next planet
		int percentCompleted  = gameSave.planetData[1].furthestPercentComplete;
		DefPlanet currentPlanetDef = Singleton<DefDataManager>.Instance.GetPlanetDef(1);
		int percentToUnlockNextPlanet = Mathf.CeilToInt((float) currentPlanetDef.regionToUnlockNextPlanet / currentPlanetDef.numRegions * 100);
		if(percentCompleted >= percentToUnlockNextPlanet) {
			DataPlanet nextPlanetData = gameSave.planetData[2];
			nextPlanetData.isUnlocked = true;
			Session.Log("GameSaveUpdates.UpdateTo11 was at {0}% complete on planet {1}, so unlocking planet {2}", percentCompleted, currentPlanetDef.defId, nextPlanetData.defId);
		}

		// Adds only defs past the current list length. New entries start locked and unequipped.
		AddNewHeroSkinAndPickaxeData(gameSave);

		Session.Log("GameSaveUpdates.UpdateTo11 adding DataAchievement for Complete Mars achievement (def ID 16)");
		DataAchievement newAchieveData = new DataAchievement();
		newAchieveData.Init((int) AchievementType.MARSIAN_ADVENTURE, false, false);
		gameSave.achievementData.Add(newAchieveData);

		bool areLastAdRewardsAvailableToClaim = false;
		// Checked before appending. Index 33 is the first reward added in this step.
		if(gameSave.adRewardData.Count >= 33 && gameSave.adRewardData[32].availableToClaim) {
			areLastAdRewardsAvailableToClaim = true;
		}
		Session.Log("GameSaveUpdates.UpdateTo11 adding DataAdReward instances for five new ad rewards");
		gameSave.adRewardData.Add(CreateAdRewardData(33));
		gameSave.adRewardData.Add(CreateAdRewardData(34));
		gameSave.adRewardData.Add(CreateAdRewardData(35));
		gameSave.adRewardData.Add(CreateAdRewardData(36));
		gameSave.adRewardData.Add(CreateAdRewardData(37));

		if(areLastAdRewardsAvailableToClaim) {
			Session.Log("GameSaveUpdates.UpdateTo11 ad reward 32 was available to claim, so unlocking ad reward 33 (first one added in this update)");
			gameSave.adRewardData[33].unlocked = true;
		}

		gameSave.marsbarDropData = new DataMarsbarDrop();
		gameSave.marsbarDropData.Init();
	}


	//   if player spent money on iap's, set appropriate boolean in save data
	//   add new hero skin and pickaxe data to inventories
	public static void UpdateTo12(DataAccount accountData, GameSave gameSave) {
		foreach(DataCashStoreItem cashStoreItemData in gameSave.cashStoreItemData) {
			// Any past purchase of any item sets the flag, and the loop stops at the first one
			// found.
			if(cashStoreItemData.numPurchased > 0) {
				Session.Log("Setting FlagType.IAP_PURCHASED to true because player has purchased an IAP previously");
				gameSave.flags[(int) FlagType.IAP_PURCHASED] = true;
				break;
			}
		}
		// Starts the random IAP dialog timer from the update time.
		gameSave.timeRandomIapDialogShown = DateTime.UtcNow;
		
		AddNewHeroSkinAndPickaxeData(gameSave);
	}

	/// <summary>
	/// Uses the same append-only rule as AddNewCashStoreItemData. Data index i must match def i.
	/// </summary>
	private static void AddNewHeroSkinAndPickaxeData(GameSave gameSave) {
		for(int heroSkinIndex = gameSave.heroSkinData.Count; heroSkinIndex < Singleton<DefDataManager>.Instance.GetHeroSkinDefs().Count; heroSkinIndex++) {
			DefHeroSkin heroSkinDef = Singleton<DefDataManager>.Instance.GetHeroSkinDef(heroSkinIndex);
			Session.Log("GameSaveUpdates.AddNewHeroSkinAndPickaxeData adding DefHeroSkin at index {0}, def ID: {1} -> {2}", heroSkinIndex, heroSkinDef.defId, heroSkinDef.name);
			DataHeroSkin heroSkinData = new DataHeroSkin();
			heroSkinData.Init(heroSkinDef.defId, false, false);
			gameSave.heroSkinData.Add(heroSkinData);
		}

		for(int pickAxeIndex = gameSave.heroPickaxeData.Count; pickAxeIndex < Singleton<DefDataManager>.Instance.GetHeroPickaxeDefs().Count; pickAxeIndex++) {
			DefHeroPickaxe pickaxeDef = Singleton<DefDataManager>.Instance.GetHeroPickaxeDef(pickAxeIndex);
			Session.Log("GameSaveUpdates.AddNewHeroSkinAndPickaxeData adding DefHeroPickaxe at index {0}, def ID: {1} -> {2}", pickAxeIndex, pickaxeDef.defId, pickaxeDef.name);
			DataHeroPickaxe pickaxeData = new DataHeroPickaxe();
			pickaxeData.Init(pickaxeDef.defId, false, false);
			gameSave.heroPickaxeData.Add(pickaxeData);
		}
	}
}

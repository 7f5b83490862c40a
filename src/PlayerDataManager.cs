/*
 * Holds the player's account and game save for the whole app, and is where other code reads and
 * changes them. On Awake the surviving instance loads the save through GameSaveManager, or builds
 * a default one. A loaded save is migrated with GameSaveUpdates and written back when its version
 * was older. Currency methods update the save, bump the matching stats and raise static events
 * with the new total and the change; a pack flag raises its event when set to true. Saves happen
 * on pause, on quit, after a new or migrated load and on cloud import, and pause and resume also
 * measure the time spent in the background.
 */
#define ENABLE_SESSION_LOG

using System;
using UnityEngine;

/// <summary>
/// Owns the player's account (DataAccount) and progress (GameSave): loads them at start (or makes
/// a new save), migrates older saves, saves them, and raises the events for currencies, packs and
/// resuming the app.
/// </summary>
public class PlayerDataManager : PersistentSingleton<PlayerDataManager>
{
	/// <summary>
	/// Saves below this version are migrated on load and on cloud import, then written back.
	/// </summary>
	public const int CURRENT_SAVE_FILE_VERSION = 12;
	// The starter pack is offered for this long after timeStarterPackOffered
	private const double STARTER_PACK_OFFER_DURATION_S = 48 * 60 * 60;

	//----------------------------------------------------------------------------------------------
	// Delegates & events
	//----------------------------------------------------------------------------------------------
	public delegate void MoneyModified(double totalMoney, double deltaMoney);
	/// <summary>
	/// These events are static, so they outlive scenes; every raise checks for null, because there
	/// may be no subscribers.
	/// </summary>
	public static event MoneyModified OnMoneyModified;

	public delegate void DiamondsModified(int totalDiamonds, int deltaDiamonds);
	public static event DiamondsModified OnDiamondsModified;

	/// <summary>
	/// Unlike the other currencies, the fossils event carries no values, so listeners read
	/// curFossils themselves.
	/// </summary>
	public delegate void FossilsModified();
	public static event FossilsModified OnFossilsModified;

	public delegate void MoonstonesModified(int totalMoonstones, int deltaMoonstones);
	public static event MoonstonesModified OnMoonstonesModified;

	public delegate void MarsbarsModified(int totalMarsbars, int deltaMarsbars);
	public static event MarsbarsModified OnMarsbarsModified;

	/// <summary>
	/// One delegate type serves every pack event; RaisePackPurchased fires one only when its flag
	/// is set to true.
	/// </summary>
	public delegate void PackPurchased();
	public static event PackPurchased OnStarterPackPurchased;
	public static event PackPurchased OnNoAdsPackPurchased;
	public static event PackPurchased OnRubyPackPurchased;
	public static event PackPurchased OnLunarPackPurchased;
	public static event PackPurchased OnMartianPackPurchased;
	public static event PackPurchased OnTurboTapperPackPurchased;
	public static event PackPurchased OnProspectorPackPurchased;
	public static event PackPurchased OnJurassicPackPurchased;
	public static event PackPurchased OnPackBundlePurchased;
	public static event PackPurchased OnPowerUpBundlePurchased;

	public delegate void ApplicationResumed(float elapsedSeconds, DateTime now);
	/// <summary>
	/// Carries the background seconds measured with Time.realtimeSinceStartup and the current UTC
	/// time.
	/// </summary>
	public static event ApplicationResumed OnApplicationResumed;

	//----------------------------------------------------------------------------------------------
	// Members
	//----------------------------------------------------------------------------------------------
	private DataAccount mDataAccount;
	/// <summary>
	/// Null until LoadData runs; the pause and quit handlers check it, so an instance that never
	/// loaded never saves.
	/// </summary>
	private GameSave mGameSave;
	private DefPlanet mActivePlanetDef;
	private float mSecondsElapsedWhileGameClosed;

	/// <summary>
	/// Set on pause and cleared on resume, so a resume with no prior pause raises nothing.
	/// </summary>
	private bool mPaused;
	// Time.realtimeSinceStartup when the app was paused (or the reference was reset)
	private float mPrevRealtime;

	/// <summary>
	/// Held until ImportPendingSaveDataIfAny uses it; null or empty means there is nothing to
	/// import.
	/// </summary>
	private string mPendingBase64SaveDataToImport;

	/// <summary>
	/// These return the live objects, so changes made through them go straight into what SaveData
	/// writes.
	/// </summary>
	public GameSave gameSave { get { return mGameSave; } }
	public DataAccount dataAccount { get { return mDataAccount; } }
	public DefPlanet activePlanetDef { get { return mActivePlanetDef; } }
	// Seconds between the last save of the previous session and this start (0 for a new save or
	// after a scene reload)
	public float secondsElapsedWhileGameClosed { get { return mSecondsElapsedWhileGameClosed; } }

	//----------------------------------------------------------------------------------------------
	// Load and save
	//----------------------------------------------------------------------------------------------
	public override void Awake()
	{
		base.Awake();
		// A second copy is being destroyed by PersistentSingleton; the first one holds the data
		if (Singleton<PlayerDataManager>.Instance != this)
			return;

		LoadData();
	}

	private void LoadData()
	{
		DataAccount loadedAccount = null;
		GameSave loadedGameSave = null;
		bool loaded = false;
		try
		{
			// A read error is caught and handled like a missing save, so an unreadable file leads
			// to a fresh game being created and written.
			loaded = GameSaveManager.Load(out loadedAccount, out loadedGameSave);
		}
		catch (Exception e)
		{
			Debug.LogError(string.Format("PlayerDataManager: could not read the save in {0}, starting a new game: {1}", GameSaveManager.dataPath, e.Message));
		}

		if (!loaded)
		{
			Session.Log("PlayerDataManager: no save found in {0}, creating a new game save", GameSaveManager.dataPath);
			mDataAccount = new DataAccount();
			// A new save starts at the current version, so it needs no migration.
			mDataAccount.saveFileVersion = CURRENT_SAVE_FILE_VERSION;
			mGameSave = new GameSave();
			// InitWithDefaults receives a freshly generated GUID string.
			mGameSave.InitWithDefaults(Guid.NewGuid().ToString());
			mSecondsElapsedWhileGameClosed = 0f;
			SetActiveGameSave();
			// Written at once, so a save file exists even if the app closes before its first
			// pause.
			SaveData(false);
			return;
		}

		mDataAccount = loadedAccount;
		mGameSave = loadedGameSave;
		// Away time is UTC now minus the stored close time: closed at 10:00 and loaded at 10:30
		// gives 1800 seconds, and a clock set back gives a negative value.
		mSecondsElapsedWhileGameClosed = (float)DateTime.UtcNow.Subtract(mGameSave.timeGameClosed).TotalSeconds;
		Session.Log("PlayerDataManager: loaded game save version {0}, game was closed for {1} seconds", mDataAccount.saveFileVersion, mSecondsElapsedWhileGameClosed);

		// Also pads the flag and tutorial lists to the current enums
		int loadedVersion = mDataAccount.saveFileVersion;
		GameSaveUpdates.Update(mDataAccount, mGameSave, CURRENT_SAVE_FILE_VERSION);
		// Runs after migration, so the active planet comes from the updated save.
		SetActiveGameSave();
		// The version was read before Update raised it; only a save that was actually older is
		// written again.
		if (loadedVersion < CURRENT_SAVE_FILE_VERSION)
			SaveData(false);
	}

	/// <summary>
	/// Makes the current gameSave the one the game reads (the active planet). GameSaveUpdates calls
	/// it before migrating, as the steps read the save through this manager.
	/// </summary>
	public void SetActiveGameSave()
	{
		// Caches the planet def for the save's activePlanetDefId; it must run again whenever that
		// id or the save object changes.
		mActivePlanetDef = Singleton<DefDataManager>.Instance.GetPlanetDef(mGameSave.activePlanetDefId);
	}

	/// <summary>
	/// Writes the account and the game save to the data path. The save time is kept as the time
	/// the game was closed, so the next start knows how long the player was away.
	/// beforeSceneReload: the game scene is about to be built again (Big Bang, planet change), so
	/// the away time of this start must not be paid again.
	/// </summary>
	public void SaveData(bool beforeSceneReload)
	{
		// Stamped in UTC, because LoadData subtracts it from UtcNow at the next start.
		mGameSave.timeGameClosed = DateTime.UtcNow;
		if (beforeSceneReload)
			mSecondsElapsedWhileGameClosed = 0f;

		GameSaveManager.Save(mDataAccount, mGameSave);
	}

	private void OnApplicationPause(bool pause)
	{
		if (mGameSave == null)
			return;

		if (pause)
		{
			mPaused = true;
			// Real time keeps counting while the app is in the background, so the resume can
			// subtract this mark.
			mPrevRealtime = Time.realtimeSinceStartup;
			// Saving on pause matters because a backgrounded app may be ended without
			// OnApplicationQuit running.
			SaveData(false);
		}
		else if (mPaused)
		{
			mPaused = false;
			// Paused at 100 s of real time and resumed at 160 s gives 60 seconds.
			float elapsedSeconds = Time.realtimeSinceStartup - mPrevRealtime;
			Session.Log("PlayerDataManager: application resumed after {0} seconds", elapsedSeconds);
			if (OnApplicationResumed != null)
			{
				OnApplicationResumed(elapsedSeconds, DateTime.UtcNow);
			}
		}
	}

	private void OnApplicationQuit()
	{
		if (mGameSave == null)
			return;

		SaveData(false);
	}

	// Restarts the away time reference at now (before a rewarded ad takes the app to the background)
	public void ResetPrevDateTime()
	{
		// Moves the mark to now, so the next resume reports only the time since this call.
		mPrevRealtime = Time.realtimeSinceStartup;
	}

	//----------------------------------------------------------------------------------------------
	// Cloud save
	//----------------------------------------------------------------------------------------------
	public string GetCurrentGameSaveAsBase64Compressed()
	{
		// Packs both the account and the game save into one compressed Base64 string.
		return GameSaveManager.GetSaveDataAsBase64StringCompressed(mDataAccount, mGameSave);
	}

	// Imported by ImportPendingSaveDataIfAny when the game scene is loaded next
	public void SetPendingBase64SaveDataToImportCompressed(string base64SaveData)
	{
		// Only stores the string; nothing is parsed until the import runs.
		mPendingBase64SaveDataToImport = base64SaveData;
	}

	/// <summary>
	/// Replaces the account and the game save with the pending cloud save (migrated if older) and
	/// saves it. PlayFabManager only sets a save it could read and that is not newer than this game.
	/// </summary>
	public void ImportPendingSaveDataIfAny()
	{
		if (string.IsNullOrEmpty(mPendingBase64SaveDataToImport))
			return;

		// Both fields are passed by ref, so the current account and save are replaced by the
		// imported data.
		GameSaveManager.ExtractSaveDataFromBase64StringCompressed(mPendingBase64SaveDataToImport, ref mDataAccount, ref mGameSave);
		// Cleared right after extraction, so a later scene load does not import it again.
		mPendingBase64SaveDataToImport = null;

		Session.Log("PlayerDataManager: importing game save version {0}", mDataAccount.saveFileVersion);
		GameSaveUpdates.Update(mDataAccount, mGameSave, CURRENT_SAVE_FILE_VERSION);
		SetActiveGameSave();
		// beforeSceneReload is true, so the imported save pays no away time for this start.
		SaveData(true);
	}

	//----------------------------------------------------------------------------------------------
	// Currencies
	//----------------------------------------------------------------------------------------------
	public double curMoney { get { return mGameSave.money; } }

	public void AwardMoney(double amount)
	{
		mGameSave.money += amount;
		RaiseMoneyModified(amount);
	}

	public void SpendMoney(double amount)
	{
		// This subtracts whatever is passed; the digger upgrade row checks curMoney before it
		// spends.
		mGameSave.money -= amount;
		RaiseMoneyModified(-amount);
	}

	private void RaiseMoneyModified(double delta)
	{
		if (OnMoneyModified != null)
		{
			// Listeners get the new total and the change, so spending 50 from 200 raises (150,
			// -50).
			OnMoneyModified(mGameSave.money, delta);
		}
	}

	public int curDiamonds { get { return mGameSave.diamonds; } }

	public void AwardDiamonds(int amount, bool countAsEarned = true)
	{
		mGameSave.diamonds += amount;
		// With countAsEarned false the diamonds are added without touching the DIAMONDS_EARNED
		// stat, and the event still fires.
		if (countAsEarned)
			ModifyStat(GameStatType.DIAMONDS_EARNED, amount);
		RaiseDiamondsModified(amount);
	}

	public void SpendDiamonds(int amount)
	{
		mGameSave.diamonds -= amount;
		// The stat adds the spent amount as a positive number, while the event gets the negative
		// change.
		ModifyStat(GameStatType.DIAMONDS_SPENT, amount);
		RaiseDiamondsModified(-amount);
	}

	private void RaiseDiamondsModified(int delta)
	{
		if (OnDiamondsModified != null)
		{
			OnDiamondsModified(mGameSave.diamonds, delta);
		}
	}

	public double curFossils { get { return mGameSave.fossils; } }

	public void AwardFossils(double amount)
	{
		// Awarding fossils changes no stat; only spending does.
		mGameSave.fossils += amount;
		RaiseFossilsModified();
	}

	public void SpendFossils(double amount)
	{
		mGameSave.fossils -= amount;
		ModifyStat(GameStatType.FOSSILS_SPENT, amount);
		RaiseFossilsModified();
	}

	private void RaiseFossilsModified()
	{
		if (OnFossilsModified != null)
		{
			OnFossilsModified();
		}
	}

	// Fossils found in this run, banked by the next Big Bang
	public double curPendingPrestigeFossils { get { return mGameSave.pendingPrestigeFossils; } }

	public void AwardPendingPrestigeFossils(double amount)
	{
		// Raises no event and changes no stat.
		mGameSave.pendingPrestigeFossils += amount;
	}

	public int curRubies { get { return mGameSave.rubies; } }

	public void AwardRubies(int amount)
	{
		// Rubies change silently: no stat and no event.
		mGameSave.rubies += amount;
	}

	public int curMoonstones { get { return mGameSave.moonstones; } }

	public void AwardMoonstones(int amount)
	{
		mGameSave.moonstones += amount;
		ModifyStat(GameStatType.MOONSTONES_EARNED, amount);
		RaiseMoonstonesModified(amount);
	}

	public void SpendMoonstones(int amount)
	{
		mGameSave.moonstones -= amount;
		ModifyStat(GameStatType.MOONSTONES_SPENT, amount);
		RaiseMoonstonesModified(-amount);
	}

	private void RaiseMoonstonesModified(int delta)
	{
		if (OnMoonstonesModified != null)
		{
			OnMoonstonesModified(mGameSave.moonstones, delta);
		}
	}

	public int curMarsbars { get { return mGameSave.marsbars; } }

	public void AwardMarsbars(int amount)
	{
		mGameSave.marsbars += amount;
		ModifyStat(GameStatType.MARSBARS_EARNED, amount);
		RaiseMarsbarsModified(amount);
	}

	public void SpendMarsbars(int amount)
	{
		mGameSave.marsbars -= amount;
		ModifyStat(GameStatType.MARSBARS_SPENT, amount);
		RaiseMarsbarsModified(-amount);
	}

	private void RaiseMarsbarsModified(int delta)
	{
		if (OnMarsbarsModified != null)
		{
			OnMarsbarsModified(mGameSave.marsbars, delta);
		}
	}

	public void AwardCoreSamples(int amount)
	{
		mGameSave.coreSamples += amount;
	}

	// Coins earned while away, waiting for the player to collect them
	public double pendingAwayCoins { get { return mGameSave.pendingAwayCoins; } }

	public void AddPendingAwayCoins(double amount)
	{
		mGameSave.pendingAwayCoins += amount;
	}

	public void AwardPendingAwayCoins()
	{
		// The pending coins are zeroed before AwardMoney, so a listener reacting to the money
		// event already sees none pending.
		double amount = mGameSave.pendingAwayCoins;
		mGameSave.pendingAwayCoins = 0;
		AwardMoney(amount);
	}

	//----------------------------------------------------------------------------------------------
	// Big Bang and planets
	//----------------------------------------------------------------------------------------------
	public void Prestige(bool giveDoubleFossils)
	{
		// The event reports whatever change GameSave.Prestige made to money: 5000 before and 0
		// after raises (0, -5000).
		double oldMoney = mGameSave.money;
		mGameSave.Prestige(giveDoubleFossils);
		SetFlag(FlagType.HAS_PRESTIGED_AT_LEAST_ONCE);

		RaiseMoneyModified(mGameSave.money - oldMoney);
		RaiseFossilsModified();
	}

	public void SetActivePlanetBeforeReloadingGameScene(int planetDefId)
	{
		// Changes the id and refreshes the cached planet def; nothing is saved here.
		mGameSave.activePlanetDefId = planetDefId;
		SetActiveGameSave();
	}

	//----------------------------------------------------------------------------------------------
	// Flags, tutorials, stats
	//----------------------------------------------------------------------------------------------
	public bool FlagIsSet(FlagType flagType)
	{
		// Flags are stored by enum value, so reordering FlagType would change which saved flag
		// each name reads.
		return mGameSave.flags[(int)flagType];
	}

	public void SetFlag(FlagType flagType)
	{
		mGameSave.flags[(int)flagType] = true;
	}

	public void ClearFlag(FlagType flagType)
	{
		mGameSave.flags[(int)flagType] = false;
	}

	public bool TutorialHasBeenViewed(TutorialType tutorialType)
	{
		// Uses the same index-by-enum scheme as the flags.
		return mGameSave.tutorialsViewed[(int)tutorialType];
	}

	public void SetTutorialViewed(TutorialType tutorialType)
	{
		mGameSave.tutorialsViewed[(int)tutorialType] = true;
	}

	public double ReadStat(GameStatType gameStatType)
	{
		return mGameSave.statsData.ReadValue(gameStatType);
	}

	public int ReadStatInt(GameStatType gameStatType)
	{
		return mGameSave.statsData.ReadValueInt(gameStatType);
	}

	public void ModifyStat(GameStatType gameStatType, double amount)
	{
		// The stat is read, added to and written back, so a negative amount subtracts.
		mGameSave.statsData.WriteValue(gameStatType, mGameSave.statsData.ReadValue(gameStatType) + amount);
	}

	// Keeps the largest value seen (e.g. most taps in one second)
	public void ModifyStatIfLarger(GameStatType gameStatType, double value)
	{
		// Writes only a strictly larger value; an equal one changes nothing.
		if (value > mGameSave.statsData.ReadValue(gameStatType))
			mGameSave.statsData.WriteValue(gameStatType, value);
	}

	public void ModifyPlayTime(float seconds)
	{
		// Play time builds up as an ordinary stat, in seconds.
		ModifyStat(GameStatType.PLAY_TIME, seconds);
	}

	//----------------------------------------------------------------------------------------------
	// Timers
	//----------------------------------------------------------------------------------------------
	public float starterPackLimitedTimeRemainingS
	{
		get
		{
			// Offered 40 hours ago leaves 8 hours, or 28800 seconds; after 48 hours it stays at 0.
			double elapsedS = DateTime.UtcNow.Subtract(mGameSave.timeStarterPackOffered).TotalSeconds;
			return (float)Math.Max(0d, STARTER_PACK_OFFER_DURATION_S - elapsedS);
		}
	}

	public DateTime timeRandomIapDialogShown { get { return mGameSave.timeRandomIapDialogShown; } }

	public void UpdateTimeRandomIapDialogShown()
	{
		// Stored in UTC, like the other timestamps in the save.
		mGameSave.timeRandomIapDialogShown = DateTime.UtcNow;
	}

	//----------------------------------------------------------------------------------------------
	// Purchased packs (setting one to true raises its event)
	//----------------------------------------------------------------------------------------------
	public bool starterPackPurchased
	{
		// Older saves only have the purchase count
		get { return mDataAccount.starterPackPurchased || mGameSave.cashStoreItemData[(int)CashStoreItemType.STARTER_PACK].numPurchased > 0; }
		// The setter writes only the account flag, so a recorded purchase count keeps the getter
		// true even after setting false.
		set { mDataAccount.starterPackPurchased = value; RaisePackPurchased(value, OnStarterPackPurchased); }
	}

	public bool noAdsPackPurchased
	{
		get { return mDataAccount.noAdsPackPurchased; }
		set { mDataAccount.noAdsPackPurchased = value; RaisePackPurchased(value, OnNoAdsPackPurchased); }
	}

	public bool rubyPackPurchased
	{
		get { return mDataAccount.rubyPackPurchased; }
		set { mDataAccount.rubyPackPurchased = value; RaisePackPurchased(value, OnRubyPackPurchased); }
	}

	public bool lunarPackPurchased
	{
		get { return mDataAccount.lunarPackPurchased; }
		set { mDataAccount.lunarPackPurchased = value; RaisePackPurchased(value, OnLunarPackPurchased); }
	}

	public bool martianPackPurchased
	{
		// This flag is kept in the game save, while the other packs are kept in the account.
		get { return mGameSave.martianPackPurchased; }
		set { mGameSave.martianPackPurchased = value; RaisePackPurchased(value, OnMartianPackPurchased); }
	}

	public bool turboTapperPackPurchased
	{
		get { return mDataAccount.turboTapperPackPurchased; }
		set { mDataAccount.turboTapperPackPurchased = value; RaisePackPurchased(value, OnTurboTapperPackPurchased); }
	}

	public bool prospectorPackPurchased
	{
		get { return mDataAccount.prospectorPackPurchased; }
		set { mDataAccount.prospectorPackPurchased = value; RaisePackPurchased(value, OnProspectorPackPurchased); }
	}

	public bool jurassicPackPurchased
	{
		get { return mDataAccount.jurassicPackPurchased; }
		set { mDataAccount.jurassicPackPurchased = value; RaisePackPurchased(value, OnJurassicPackPurchased); }
	}

	public bool packBundlePurchased
	{
		get { return mDataAccount.packBundlePurchased; }
		set { mDataAccount.packBundlePurchased = value; RaisePackPurchased(value, OnPackBundlePurchased); }
	}

	public bool powerUpBundlePurchased
	{
		get { return mDataAccount.powerUpBundlePurchased; }
		set { mDataAccount.powerUpBundlePurchased = value; RaisePackPurchased(value, OnPowerUpBundlePurchased); }
	}

	private static void RaisePackPurchased(bool purchased, PackPurchased packPurchasedEvent)
	{
		// Setting a flag to false still stores it but raises no event.
		if (purchased && packPurchasedEvent != null)
		{
			packPurchasedEvent();
		}
	}

	//----------------------------------------------------------------------------------------------
	// Per-def save data (index = defId)
	//----------------------------------------------------------------------------------------------
	public DataAdReward GetAdRewardData(int defId) { return mGameSave.adRewardData[defId]; }
	/// <summary>
	/// Indexed directly by defId, so the save's lists need one entry per def, and an out-of-range
	/// id throws.
	/// </summary>
	public DataArtifact GetArtifactData(int defId) { return mGameSave.artifactData[defId]; }
	public DataBuilding GetBuildingData(int defId) { return mGameSave.buildingData[defId]; }
	public DataCashStoreItem GetCashStoreItemData(int defId) { return mGameSave.cashStoreItemData[defId]; }
	public DataDigger GetDiggerData(int defId) { return mGameSave.diggerData[defId]; }
	public DataDiggerUpgrade GetDiggerUpgradeData(int defId) { return mGameSave.diggerUpgradeData[defId]; }
	public DataHero GetHeroData(int defId) { return mGameSave.heroData[defId]; }
	public DataPlanet GetPlanetData(int defId) { return mGameSave.planetData[defId]; }
	public DataLunarUpgrade GetLunarUpgradeData(int defId) { return mGameSave.lunarUpgradeData[defId]; }
	public DataMartianUpgrade GetMartianUpgradeData(int defId) { return mGameSave.martianUpgradeData[defId]; }
	public DataHeroSkin GetHeroSkinData(int defId) { return mGameSave.heroSkinData[defId]; }
	public DataHeroPickaxe GetHeroPickaxeData(int defId) { return mGameSave.heroPickaxeData[defId]; }

	public DataMoonstoneDrop GetMoonstoneDropData() { return mGameSave.moonstoneDropData; }
	public DataMarsbarDrop GetMarsbarDropData() { return mGameSave.marsbarDropData; }

	public DefHeroSkin GetEquippedHeroSkin()
	{
		// Returns the first equipped skin in list order; when none is equipped, skin def 0 is the
		// fallback.
		foreach (DataHeroSkin heroSkinData in mGameSave.heroSkinData)
		{
			if (heroSkinData.equipped)
				return heroSkinData.heroSkinDef;
		}
		return Singleton<DefDataManager>.Instance.GetHeroSkinDef(0);
	}

	public DefHeroPickaxe GetEquippedHeroPickaxe()
	{
		// Same fallback as for skins: pickaxe def 0 when none is equipped.
		foreach (DataHeroPickaxe heroPickaxeData in mGameSave.heroPickaxeData)
		{
			if (heroPickaxeData.equipped)
				return heroPickaxeData.heroPickaxeDef;
		}
		return Singleton<DefDataManager>.Instance.GetHeroPickaxeDef(0);
	}
}

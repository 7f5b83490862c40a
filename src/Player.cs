using System;
using System.Collections.Generic;

/// <summary>
/// The damage model of the game scene: the player stats (PlayerStatType) that skins, lunar and
/// martian upgrades, artifacts, buildings and cash store stat mods raise, and from them
/// the hero's click damage, the diggers' dps and the money multipliers.
///
/// Stats are kept as: multipliers (damage, money, obsidian fossils) starting at 1 with a bonus of
/// 25% added as 0.25; CriticalChance as a chance 0..1; per-fossil damage bonuses, cost reductions
/// and the obsidian HP reduction as whole percents; the drop and tap counts as counts.
/// </summary>
public class Player
{
	private const double BASE_CRITICAL_CHANCE = 0.02;
	private const double CRITICAL_CLICK_DAMAGE_MULTIPLIER = 10d;
	private const double BASE_DAMAGE_BONUS_PERCENT_PER_FOSSIL = 10d;
	// Coins earned while away count the same as coins dug.
	private const double AWAY_MONEY_MULTIPLIER = 1d;

	//----------------------------------------------------------------------------------------------
	// Delegates & events
	//----------------------------------------------------------------------------------------------
	public delegate void DpsModified();
	public static event DpsModified OnDpsModified;

	public delegate void HeroDamageMultiplierModified();
	public static event HeroDamageMultiplierModified OnHeroDamageMultiplierModified;

	public delegate void DiggerDamageMultiplierModified();
	public static event DiggerDamageMultiplierModified OnDiggerDamageMultiplierModified;

	//----------------------------------------------------------------------------------------------
	private double[] mStats;

	public Player()
	{
		ResetStats();
	}

	/// <summary>
	/// Applies what the save already owns: unlocked hero skins, lunar and martian upgrade levels,
	/// unlocked artifacts, building levels and purchased cash store stat mods.
	/// </summary>
	public void InitializeCharacter(bool resetStats)
	{
		if (resetStats)
		{
			ResetStats();
		}

		ApplyHeroSkins();
		ApplyLunarUpgrades();
		ApplyMartianUpgrades();
		ApplyArtifacts();
		ApplyBuildings();
		ApplyCashStoreStatMods();

		RaiseHeroDamageMultiplierModified();
		TriggerDiggerDamageMultiplierModified();
	}

	private void ResetStats()
	{
		Array statTypes = Enum.GetValues(typeof(PlayerStatType));
		mStats = new double[statTypes.Length];
		foreach (PlayerStatType statType in statTypes)
		{
			mStats[(int)statType] = BaseValue(statType);
		}
	}

	private static double BaseValue(PlayerStatType statType)
	{
		if (IsMultiplier(statType))
			return 1d;

		switch (statType)
		{
		case PlayerStatType.CriticalChance:
			return BASE_CRITICAL_CHANCE;
		case PlayerStatType.NumTapsPerActualTap:
		case PlayerStatType.MoonstoneDropNumMoonstones:
		case PlayerStatType.MarsbarDropNumMarsbars:
		case PlayerStatType.RubyDropNumRubies:
			return 1d;
		default:
			return 0d;
		}
	}

	private static bool IsMultiplier(PlayerStatType statType)
	{
		switch (statType)
		{
		case PlayerStatType.DamageMultiplierHeroSkinsAllDiggers:
		case PlayerStatType.DamageMultiplierHeroSkinsClickDamage:
		case PlayerStatType.DamageMultiplierHeroSleepingAllDiggers:
		case PlayerStatType.DamageMultiplierLunarUpgrades:
		case PlayerStatType.DamageMultiplierMartianUpgrades:
		case PlayerStatType.DamageMultiplierCashStore:
		case PlayerStatType.MoneyMultiplierHeroSkins:
		case PlayerStatType.MoneyMultiplierLunarUpgrades:
		case PlayerStatType.MoneyMultiplierMartianUpgrades:
		case PlayerStatType.MoneyMultiplierCashStore:
		case PlayerStatType.ObsidianFossilsMultiplier:
			return true;
		default:
			return false;
		}
	}

	//----------------------------------------------------------------------------------------------
	// Stats
	//----------------------------------------------------------------------------------------------
	public double ReadStat(PlayerStatType statType)
	{
		return mStats[(int)statType];
	}

	/// <summary>
	/// Adds a definition's amount (skins, upgrades, artifacts, buildings, cash store items) to a
	/// stat. Amounts are in the definitions' units: percents for the multipliers and the critical
	/// chance (100 = +100%, so x2), whole percents for the other percent stats, counts for counts.
	/// </summary>
	public void ModifyStat(int playerStatTypeDefId, double amount)
	{
		PlayerStatType statType = (PlayerStatType)playerStatTypeDefId;
		if (IsMultiplier(statType) || statType == PlayerStatType.CriticalChance)
		{
			amount = amount / 100d;
		}
		AddToStat(statType, amount);
	}

	// The named modifiers take the value as stored: a multiplier increase as a fraction (0.25),
	// a percent stat as a whole percent.
	public void ModifyDamageMultiplierHeroSkinsClickDamage(double amount) { AddToStat(PlayerStatType.DamageMultiplierHeroSkinsClickDamage, amount); }
	public void ModifyDamageMultiplierHeroSkinsAllDiggers(double amount) { AddToStat(PlayerStatType.DamageMultiplierHeroSkinsAllDiggers, amount); }
	public void ModifyDamageMultiplierHeroSleepingAllDiggers(double amount) { AddToStat(PlayerStatType.DamageMultiplierHeroSleepingAllDiggers, amount); }
	public void ModifyDamageMultiplierLunarUpgrades(double amount) { AddToStat(PlayerStatType.DamageMultiplierLunarUpgrades, amount); }
	public void ModifyDamageMultiplierMartianUpgrades(double amount) { AddToStat(PlayerStatType.DamageMultiplierMartianUpgrades, amount); }
	public void ModifyMoneyMultiplierHeroSkins(double amount) { AddToStat(PlayerStatType.MoneyMultiplierHeroSkins, amount); }
	public void ModifyMoneyMultiplierLunarUpgrades(double amount) { AddToStat(PlayerStatType.MoneyMultiplierLunarUpgrades, amount); }
	public void ModifyMoneyMultiplierMartianUpgrades(double amount) { AddToStat(PlayerStatType.MoneyMultiplierMartianUpgrades, amount); }
	public void ModifyObsidianFossilsMultiplier(double amount) { AddToStat(PlayerStatType.ObsidianFossilsMultiplier, amount); }
	public void ModifyDamageBonusPercentPerFossilHeroSkins(double percent) { AddToStat(PlayerStatType.DamageBonusPercentPerFossilHeroSkins, percent); }
	public void ModifyDamageBonusPercentPerFossilLunarUpgrades(double percent) { AddToStat(PlayerStatType.DamageBonusPercentPerFossilLunarUpgrades, percent); }
	public void ModifyDamageBonusPercentPerFossilMartianUpgrades(double percent) { AddToStat(PlayerStatType.DamageBonusPercentPerFossilMartianUpgrades, percent); }
	public void ModifyHeroLevelUpCostReduction(double percent) { AddToStat(PlayerStatType.HeroLevelUpCostReduction, percent); }
	public void ModifyAllDiggersLevelUpCostReduction(double percent) { AddToStat(PlayerStatType.AllDiggersLevelUpCostReduction, percent); }

	private void AddToStat(PlayerStatType statType, double value)
	{
		mStats[(int)statType] += value;

		switch (statType)
		{
		case PlayerStatType.DamageMultiplierHeroSkinsClickDamage:
			RaiseHeroDamageMultiplierModified();
			break;

		case PlayerStatType.DamageMultiplierHeroSkinsAllDiggers:
		case PlayerStatType.DamageMultiplierHeroSleepingAllDiggers:
			TriggerDiggerDamageMultiplierModified();
			break;

		// These raise both the hero's and the diggers' damage.
		case PlayerStatType.DamageMultiplierLunarUpgrades:
		case PlayerStatType.DamageMultiplierMartianUpgrades:
		case PlayerStatType.DamageMultiplierCashStore:
		case PlayerStatType.DamageBonusPercentPerFossilHeroSkins:
		case PlayerStatType.DamageBonusPercentPerFossilLunarUpgrades:
		case PlayerStatType.DamageBonusPercentPerFossilMartianUpgrades:
			RaiseHeroDamageMultiplierModified();
			TriggerDiggerDamageMultiplierModified();
			break;
		}
	}

	/// <summary>
	/// The diggers' multiplier changed (the hero fell asleep or woke up, a digger upgrade was
	/// bought): tells the listeners, and the dps with it.
	/// </summary>
	public void TriggerDiggerDamageMultiplierModified()
	{
		if (OnDiggerDamageMultiplierModified != null)
			OnDiggerDamageMultiplierModified();

		if (OnDpsModified != null)
			OnDpsModified();
	}

	private void RaiseHeroDamageMultiplierModified()
	{
		if (OnHeroDamageMultiplierModified != null)
			OnHeroDamageMultiplierModified();
	}

	//----------------------------------------------------------------------------------------------
	// What the save owns
	//----------------------------------------------------------------------------------------------
	// Every unlocked skin keeps its bonus (a bought skin applies it once, DataHeroSkin.ApplyStatBonusEffect).
	private void ApplyHeroSkins()
	{
		foreach (DefHeroSkin heroSkinDef in Singleton<DefDataManager>.Instance.GetHeroSkinDefs())
		{
			if (heroSkinDef.hasPlayerStatBonus && heroSkinDef.heroSkinData.unlocked)
			{
				ModifyStat(heroSkinDef.playerStatTypeDefId, heroSkinDef.amount);
			}
		}
	}

	// The same effect as buying each level in LunarUpgradeListItem.
	private void ApplyLunarUpgrades()
	{
		foreach (DefLunarUpgrade lunarUpgradeDef in Singleton<DefDataManager>.Instance.GetLunarUpgradeDefs())
		{
			int level = Math.Min(lunarUpgradeDef.lunarUpgradeData.level, lunarUpgradeDef.maxLevel);
			if (level > 0)
			{
				ModifyStat(lunarUpgradeDef.playerStatTypeDefId, lunarUpgradeDef.GetTotalRewardValueAtLevel(level));
			}
		}
	}

	// The same effect as buying each level in MartianUpgradeListItem.
	private void ApplyMartianUpgrades()
	{
		foreach (DefMartianUpgrade martianUpgradeDef in Singleton<DefDataManager>.Instance.GetMartianUpgradeDefs())
		{
			int level = Math.Min(martianUpgradeDef.martianUpgradeData.level, martianUpgradeDef.maxLevel);
			if (level > 0)
			{
				ModifyStat(martianUpgradeDef.playerStatTypeDefId, martianUpgradeDef.GetTotalRewardValueAtLevel(level));
			}
		}
	}

	private void ApplyArtifacts()
	{
		foreach (DefArtifact artifactDef in Singleton<DefDataManager>.Instance.GetArtifactDefs())
		{
			if (artifactDef.artifactData.unlocked)
			{
				ModifyStat(artifactDef.playerStatTypeDefId, artifactDef.amount);
			}
		}
	}

	private void ApplyBuildings()
	{
		foreach (DefBuilding buildingDef in Singleton<DefDataManager>.Instance.GetBuildingDefs())
		{
			int level = buildingDef.buildingData.level;
			if (level > 0)
			{
				ModifyStat(buildingDef.playerStatTypeDefId, level * buildingDef.amountPerLevel);
			}
		}
	}

	private void ApplyCashStoreStatMods()
	{
		foreach (DefCashStoreItem cashStoreItemDef in Singleton<DefDataManager>.Instance.GetCashStoreItemDefs())
		{
			// The same rule as a purchase (IapManager): an item with a stat applies it once.
			if (cashStoreItemDef.playerStatTypeDefId != -1 && cashStoreItemDef.cashStoreItemData.numPurchased > 0)
			{
				ModifyStat(cashStoreItemDef.playerStatTypeDefId, cashStoreItemDef.amount);
			}
		}
	}

	//----------------------------------------------------------------------------------------------
	// Damage
	//----------------------------------------------------------------------------------------------
	/// <summary>
	/// Percent of damage each banked fossil adds (base 10%, plus skins and upgrades).
	/// </summary>
	public double totalFossilDamageBonusPercent
	{
		get
		{
			return BASE_DAMAGE_BONUS_PERCENT_PER_FOSSIL
				+ ReadStat(PlayerStatType.DamageBonusPercentPerFossilHeroSkins)
				+ ReadStat(PlayerStatType.DamageBonusPercentPerFossilLunarUpgrades)
				+ ReadStat(PlayerStatType.DamageBonusPercentPerFossilMartianUpgrades);
		}
	}

	// 1 + fossils * bonus% / 100, e.g. 50 fossils at 10% give x6.
	private double fossilDamageMultiplier
	{
		get { return 1d + Singleton<PlayerDataManager>.Instance.curFossils * (totalFossilDamageBonusPercent / 100d); }
	}

	// Multipliers that raise both the hero and the diggers.
	private double sharedDamageMultiplier
	{
		get
		{
			return fossilDamageMultiplier
				* ReadStat(PlayerStatType.DamageMultiplierLunarUpgrades)
				* ReadStat(PlayerStatType.DamageMultiplierMartianUpgrades)
				* ReadStat(PlayerStatType.DamageMultiplierCashStore);
		}
	}

	private double totalHeroDamageMultiplier
	{
		get { return sharedDamageMultiplier * ReadStat(PlayerStatType.DamageMultiplierHeroSkinsClickDamage); }
	}

	public double totalDiggerDamageMultiplier
	{
		get
		{
			double multiplier = sharedDamageMultiplier * ReadStat(PlayerStatType.DamageMultiplierHeroSkinsAllDiggers);
			if (heroSleeping)
			{
				multiplier *= ReadStat(PlayerStatType.DamageMultiplierHeroSleepingAllDiggers);
			}
			return multiplier;
		}
	}

	private bool heroSleeping
	{
		get { return Singleton<ClickGame>.exists && Singleton<ClickGame>.Instance.heroSleeping; }
	}

	private int heroLevel
	{
		get { return heroDef.heroData.level; }
	}

	private DefHero heroDef
	{
		get { return Singleton<DefDataManager>.Instance.GetHeroDefs()[0]; }
	}

	/// <summary>
	/// hero level * click damage per level * hero damage multipliers.
	/// </summary>
	public double clickDamage
	{
		get { return heroLevel * heroDef.baseClickDamage * totalHeroDamageMultiplier; }
	}

	public double criticalClickDamage
	{
		get { return clickDamage * CRITICAL_CLICK_DAMAGE_MULTIPLIER; }
	}

	/// <summary>
	/// Product of the dpsMultiplier of the digger's purchased upgrades.
	/// </summary>
	public double DpsMultiplierForDigger(int diggerDefId)
	{
		double multiplier = 1d;
		foreach (DefDiggerUpgrade diggerUpgradeDef in Singleton<DefDataManager>.Instance.GetDiggerUpgradeDefs())
		{
			if (diggerUpgradeDef.diggerDefId == diggerDefId && diggerUpgradeDef.diggerUpgradeData.purchased)
			{
				multiplier *= diggerUpgradeDef.dpsMultiplier;
			}
		}
		return multiplier;
	}

	/// <summary>
	/// Sum over the unlocked diggers of currentDpsNoMultipliers * DpsMultiplierForDigger *
	/// totalDiggerDamageMultiplier.
	/// </summary>
	public double dps
	{
		get
		{
			double diggerMultiplier = totalDiggerDamageMultiplier;
			double total = 0d;
			foreach (DefDigger diggerDef in Singleton<DefDataManager>.Instance.GetDiggerDefs())
			{
				DataDigger diggerData = diggerDef.diggerData;
				if (diggerData.unlocked)
				{
					total += diggerData.currentDpsNoMultipliers * DpsMultiplierForDigger(diggerDef.defId) * diggerMultiplier;
				}
			}
			return total;
		}
	}

	//----------------------------------------------------------------------------------------------
	// Money
	//----------------------------------------------------------------------------------------------
	public double moneyMultiplier
	{
		get
		{
			return ReadStat(PlayerStatType.MoneyMultiplierHeroSkins)
				* ReadStat(PlayerStatType.MoneyMultiplierLunarUpgrades)
				* ReadStat(PlayerStatType.MoneyMultiplierMartianUpgrades)
				* ReadStat(PlayerStatType.MoneyMultiplierCashStore);
		}
	}

	/// <summary>
	/// Applied by ClickGame on top of the coins a layer pays (which already include moneyMultiplier).
	/// </summary>
	public double awayMoneyMultiplier
	{
		get { return AWAY_MONEY_MULTIPLIER; }
	}
}

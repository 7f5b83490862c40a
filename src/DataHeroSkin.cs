/*
 * Saved unlock and equip state for one hero skin. Equip clears every other skin's flag, and
 * ApplyStatBonusEffect feeds the skin definition's stat bonus into the player.
 */
using UnityEngine;

[System.Serializable]
public class DataHeroSkin 
{		
	public int defId = 0;
	public bool unlocked = false;
	public bool equipped = false;
	
	public DataHeroSkin ()
	{
	
	}
	
	public void Init(int defId, bool isUnlocked, bool isEquipped)
	{
		this.defId = defId;
		this.unlocked = isUnlocked;
		this.equipped = isEquipped;
	}
	
	/// <summary>
	/// Sets this skin equipped and clears equipped on the data of each definition whose defId
	/// differs.
	/// </summary>
	public void Equip()
	{
		equipped = true;
		
		var defs = Singleton<DefDataManager>.Instance.GetHeroSkinDefs();
		foreach(var def in defs)
		{
			if (def.defId != defId)
				def.heroSkinData.equipped = false;
		}
	}
	
	public void ApplyStatBonusEffect()
	{
		var heroSkinDef = this.heroSkinDef;

		// A stat type id of -1 means the skin grants no bonus.
		if(heroSkinDef.playerStatTypeDefId == -1)
			return;

		double amount = heroSkinDef.amount;

		// Most stat types treat amount as a percent, so 25 becomes 0.25 before it reaches the
		// player; the per-fossil bonus is passed unscaled.
		switch ((PlayerStatType)heroSkinDef.playerStatTypeDefId)
		{
		case PlayerStatType.DamageMultiplierHeroSkinsClickDamage:
			amount = amount/100d;
			Singleton<ClickGame>.Instance.player.ModifyDamageMultiplierHeroSkinsClickDamage(amount);
			break;
		case PlayerStatType.DamageMultiplierHeroSkinsAllDiggers:
			amount = amount/100d;
			Singleton<ClickGame>.Instance.player.ModifyDamageMultiplierHeroSkinsAllDiggers(amount);
			break;
		case PlayerStatType.MoneyMultiplierHeroSkins:
			amount = amount/100d;
			Singleton<ClickGame>.Instance.player.ModifyMoneyMultiplierHeroSkins(amount);
			break;
		case PlayerStatType.DamageBonusPercentPerFossilHeroSkins:
			Singleton<ClickGame>.Instance.player.ModifyDamageBonusPercentPerFossilHeroSkins(amount);
			break;
		case PlayerStatType.ObsidianFossilsMultiplier:
			amount = amount/100d;
			Singleton<ClickGame>.Instance.player.ModifyObsidianFossilsMultiplier(amount);
			break;
		default:
			// Unknown stat types only log an error and leave the player's stats unchanged.
			Debug.LogErrorFormat("DataHeroSkin.ApplyStatBonusEffect - no case to handle applying effect for {0} -> {1}, IMPORTANT: also make sure to add handling in Player.ApplyHeroSkins!!!", defId, heroSkinDef.name);
			break;
		}
	}
	
	public DefHeroSkin heroSkinDef
	{
		get { return Singleton<DefDataManager>.Instance.GetHeroSkinDef(defId); }
	}
}

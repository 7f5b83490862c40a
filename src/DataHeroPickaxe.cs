/*
 * Saved unlock and equip state for one hero pickaxe, with its definition fetched from
 * DefDataManager by defId on each access.
 */
using UnityEngine;

[System.Serializable]
public class DataHeroPickaxe 
{		
	public int defId = 0;
	public bool unlocked = false;
	public bool equipped = false;
	
	public DataHeroPickaxe ()
	{
	
	}
	
	public void Init(int defId, bool isUnlocked, bool isEquipped)
	{
		this.defId = defId;
		this.unlocked = isUnlocked;
		this.equipped = isEquipped;
	}
	
	/// <summary>
	/// Marks this pickaxe equipped, then clears equipped on the data of every definition with a
	/// different defId.
	/// </summary>
	public void Equip()
	{
		equipped = true;
		
		var defs = Singleton<DefDataManager>.Instance.GetHeroPickaxeDefs();
		foreach(var def in defs)
		{
			if (def.defId != defId)
				def.heroPickaxeData.equipped = false;
		}
	}
	
	public DefHeroPickaxe heroPickaxeDef
	{
		get { return Singleton<DefDataManager>.Instance.GetHeroPickaxeDef(defId); }
	}
}

/*
 * Saved level of one lunar upgrade, starting at 0 after Init and checked against its definition's
 * maxLevel, which is looked up by defId.
 */
using UnityEngine;

[System.Serializable]
public class DataLunarUpgrade
{
	public int defId;
	public int level;
	
	public DataLunarUpgrade()
	{
	}
	
	public void Init(int defId)
	{
		this.defId = defId;
		level = 0;
	}
	
	public bool atMaxLevel { get { return level >= lunarUpgradeDef.maxLevel; } }
	
	public DefLunarUpgrade lunarUpgradeDef{ get { return Singleton<DefDataManager>.Instance.GetLunarUpgradeDef(defId); } }
}

/*
 * Saved level of one Martian upgrade, reset to 0 by Init; atMaxLevel treats any level at or past
 * the definition's maxLevel as maxed.
 */
using UnityEngine;

[System.Serializable]
public class DataMartianUpgrade
{
	public int defId;
	public int level;
	
	public DataMartianUpgrade()
	{
	}
	
	public void Init(int defId)
	{
		this.defId = defId;
		level = 0;
	}
	
	public bool atMaxLevel { get { return level >= martianUpgradeDef.maxLevel; } }
	
	public DefMartianUpgrade martianUpgradeDef{ get { return Singleton<DefDataManager>.Instance.GetMartianUpgradeDef(defId); } }
}

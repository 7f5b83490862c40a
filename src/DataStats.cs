using System;
using System.Collections.Generic;

/// <summary>
/// Saved game stats: one slot per GameStatType value, in enum order (GameSaveUpdates appends the
/// slots of newer stats to older saves).
/// </summary>
[Serializable]
public class DataStats
{
	public List<double> Data;

	public DataStats()
	{
	}

	public void Init()
	{
		Data = new List<double>();
		foreach (GameStatType gameStatType in Enum.GetValues(typeof(GameStatType)))
		{
			Data.Add(0);
		}
	}

	public double ReadValue(GameStatType gameStatType)
	{
		return Data[(int)gameStatType];
	}

	public int ReadValueInt(GameStatType gameStatType)
	{
		return (int)Data[(int)gameStatType];
	}

	public void WriteValue(GameStatType gameStatType, double value)
	{
		WriteValue((int)gameStatType, value);
	}

	// GameSave.Prestige writes by DefGameStatType.defId
	public void WriteValue(int gameStatTypeId, double value)
	{
		Data[gameStatTypeId] = value;
	}
}

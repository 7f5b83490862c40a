using System;

/// <summary>
/// The layers of one planet, by index (0 = the top): their raw HP and coins grow with depth, every
/// obsidianEvery-th layer is obsidian (tougher, drops fossils), the last layer of each region is
/// tougher and pays more, and the last diggable layer is the core sample.
/// </summary>
public class PlanetTimeline
{
	private DefPlanet mPlanetDef;

	public PlanetTimeline(DefPlanet planetDef)
	{
		mPlanetDef = planetDef;
	}

	public DefPlanet planetDef { get { return mPlanetDef; } }

	public float metersPerBlockRow { get { return mPlanetDef.metersPerBlockRow; } }

	public int numDiggableLayers { get { return mPlanetDef.numDiggableLayers; } }

	public int coreSampleLayerIndex { get { return numDiggableLayers - 1; } }

	public bool IsCoreSampleLayer(int layerIndex)
	{
		return layerIndex == coreSampleLayerIndex;
	}

	public bool IsObsidianLayer(int layerIndex)
	{
		return !IsCoreSampleLayer(layerIndex)
			&& mPlanetDef.obsidianEvery > 0
			&& (layerIndex + 1) % mPlanetDef.obsidianEvery == 0;
	}

	private bool IsFinalLayerInRegion(int layerIndex)
	{
		return mPlanetDef.layersPerRegion > 0 && (layerIndex + 1) % mPlanetDef.layersPerRegion == 0;
	}

	// baseHp * hpGrowth^i, before the obsidian and final-layer-in-region multipliers.
	public double GetLayerHpRaw(int layerIndex)
	{
		return mPlanetDef.baseHp * Math.Pow(mPlanetDef.hpGrowth, layerIndex);
	}

	// baseMoney * moneyGrowth^i, before any multiplier.
	public double GetLayerMoneyRaw(int layerIndex)
	{
		return mPlanetDef.baseMoney * Math.Pow(mPlanetDef.moneyGrowth, layerIndex);
	}

	public double GetLayerHpMultiplier(int layerIndex)
	{
		double multiplier = 1d;
		if (IsObsidianLayer(layerIndex))
			multiplier *= mPlanetDef.obsidianHpMultiplier;
		if (IsFinalLayerInRegion(layerIndex))
			multiplier *= mPlanetDef.finalLayerInRegionHpMultiplier;
		return multiplier;
	}

	public double GetLayerMoneyMultiplier(int layerIndex)
	{
		double multiplier = 1d;
		if (IsObsidianLayer(layerIndex))
			multiplier *= mPlanetDef.obsidianMoneyMultiplier;
		if (IsFinalLayerInRegion(layerIndex))
			multiplier *= mPlanetDef.finalLayerInRegionMoneyMultiplier;
		return multiplier;
	}

	/// <summary>
	/// Fossils of an obsidian layer (0 for others): the k-th obsidian layer drops
	/// baseFossils * fossilsGrowth^k.
	/// </summary>
	public double GetObsidianFossilsRaw(int layerIndex)
	{
		if (!IsObsidianLayer(layerIndex))
			return 0d;

		int obsidianIndex = (layerIndex + 1) / mPlanetDef.obsidianEvery - 1;
		return mPlanetDef.baseFossils * Math.Pow(mPlanetDef.fossilsGrowth, obsidianIndex);
	}

	public int numCoreSamples { get { return mPlanetDef.numCoreSamples; } }

	/// <summary>
	/// Percent of the planet dug (0..100) once layersDestroyed layers are destroyed.
	/// </summary>
	public int GetPercentComplete(int layersDestroyed)
	{
		return Math.Min(100, (int)(layersDestroyed * 100L / Math.Max(1, numDiggableLayers)));
	}

	/// <summary>
	/// Percent of the planet that unlocks the next one (as GameSaveUpdates computes it).
	/// </summary>
	public int percentToUnlockNextPlanet
	{
		get { return (int)Math.Ceiling((double)mPlanetDef.regionToUnlockNextPlanet / mPlanetDef.numRegions * 100d); }
	}
}

using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The dirt layer being dug: its HP (shown in the HP bar), the coins it pays and what else it drops
/// (fossils from obsidian layers, core samples from the planet's last layer). Values come from the
/// PlanetTimeline for the layer index, with the player's money multiplier and obsidian stats.
/// </summary>
public class DirtLayerLogic : MonoBehaviour
{
	private const float HP_BAR_WIDTH = 300f;
	// The obsidian HP reduction stat can take at most this much off.
	private const double MAX_OBSIDIAN_HP_REDUCTION_PERCENT = 90d;

	public tk2dSlicedSprite hpBarFillSprite;
	public TextMeshPro hpLabel;

	private PlanetTimeline mPlanetTimeline;

	private double mMaxHp;
	private double mCurrentHp;
	private double mMoney;
	private double mFossils;
	private int mCoreSamples;
	private bool mIsObsidian;
	private bool mIsCoreSample;
	private double mMaxHpRaw;
	private double mMoneyRaw;

	// The layer itself is read from ClickGame.curLayerId by InitNextLayer.
	public void Init(int layerIndex, PlanetTimeline planetTimeline)
	{
		mPlanetTimeline = planetTimeline;
	}

	/// <summary>
	/// Sets up the layer at the planet's current layer id (ClickGame.curLayerId). Past the last
	/// layer (the planet is complete) the core sample layer stays, without HP.
	/// </summary>
	public void InitNextLayer()
	{
		ClickGame clickGame = Singleton<ClickGame>.Instance;
		DataPlanet planetData = mPlanetTimeline.planetDef.planetData;

		UpdatePlanetProgress(clickGame.curLayerId, planetData);

		int layerIndex = Math.Min(clickGame.curLayerId, mPlanetTimeline.coreSampleLayerIndex);
		Player player = clickGame.player;

		mIsCoreSample = mPlanetTimeline.IsCoreSampleLayer(layerIndex);
		mIsObsidian = mPlanetTimeline.IsObsidianLayer(layerIndex);

		mMaxHpRaw = mPlanetTimeline.GetLayerHpRaw(layerIndex);
		double hp = mMaxHpRaw * mPlanetTimeline.GetLayerHpMultiplier(layerIndex);
		if (mIsObsidian)
		{
			double reductionPercent = Math.Min(MAX_OBSIDIAN_HP_REDUCTION_PERCENT, player.ReadStat(PlayerStatType.ObsidianLayerHpReduction));
			hp *= 1d - reductionPercent / 100d;
		}
		mMaxHp = Math.Max(1d, Math.Round(hp));

		mMoneyRaw = mPlanetTimeline.GetLayerMoneyRaw(layerIndex) * player.moneyMultiplier;
		mMoney = Math.Max(1d, Math.Round(mMoneyRaw * mPlanetTimeline.GetLayerMoneyMultiplier(layerIndex)));

		mFossils = 0d;
		if (mIsObsidian)
		{
			mFossils = Math.Max(1d, Math.Round(mPlanetTimeline.GetObsidianFossilsRaw(layerIndex) * player.ReadStat(PlayerStatType.ObsidianFossilsMultiplier)));
		}

		mCoreSamples = mIsCoreSample ? mPlanetTimeline.numCoreSamples : 0;

		if (planetData.currentlyComplete)
		{
			mCurrentHp = 0d;
			HideHpBar();
		}
		else
		{
			mCurrentHp = mMaxHp;
			hpBarFillSprite.gameObject.SetActive(true);
			hpLabel.gameObject.SetActive(true);
		}

		RefreshUi();
	}

	/// <summary>
	/// Keeps the player's best on this planet and unlocks the next planet once far enough (the
	/// same rule as GameSaveUpdates).
	/// </summary>
	private void UpdatePlanetProgress(int layersDestroyed, DataPlanet planetData)
	{
		int percentComplete = mPlanetTimeline.GetPercentComplete(layersDestroyed);
		if (percentComplete > planetData.furthestPercentComplete)
		{
			planetData.furthestPercentComplete = percentComplete;
		}

		int nextPlanetDefId = mPlanetTimeline.planetDef.defId + 1;
		if (nextPlanetDefId < Singleton<DefDataManager>.Instance.GetPlanetDefs().Count
			&& percentComplete >= mPlanetTimeline.percentToUnlockNextPlanet)
		{
			DataPlanet nextPlanetData = Singleton<DefDataManager>.Instance.GetPlanetDef(nextPlanetDefId).planetData;
			if (!nextPlanetData.isUnlocked)
			{
				nextPlanetData.isUnlocked = true;
				Session.Log("DirtLayerLogic: {0}% of planet {1} dug, unlocking planet {2}", percentComplete, mPlanetTimeline.planetDef.defId, nextPlanetDefId);
			}
		}
	}

	/// <summary>
	/// Returns true when this damage destroys the layer.
	/// </summary>
	public bool TakeDamage(double damage)
	{
		if (mCurrentHp <= 0d)
			return false;

		mCurrentHp -= damage;
		if (mCurrentHp <= 0d)
		{
			mCurrentHp = 0d;
			return true;
		}
		return false;
	}

	public void RefreshUi()
	{
		double fraction = mMaxHp > 0d ? mCurrentHp / mMaxHp : 0d;
		hpBarFillSprite.dimensions = new Vector2(HP_BAR_WIDTH * (float)fraction, hpBarFillSprite.dimensions.y);
		hpLabel.text = Math.Ceiling(mCurrentHp).SpecialFormat() + " / " + mMaxHp.SpecialFormat();
	}

	public void HideHpBar()
	{
		hpBarFillSprite.gameObject.SetActive(false);
		hpLabel.gameObject.SetActive(false);
	}

	public double maxHp { get { return mMaxHp; } }
	public double currentHp { get { return mCurrentHp; } }
	public double money { get { return mMoney; } }
	public double fossils { get { return mFossils; } }
	public int coreSamples { get { return mCoreSamples; } }
	public bool isObsidian { get { return mIsObsidian; } }
	public bool isCoreSample { get { return mIsCoreSample; } }
	public bool dropsFossils { get { return mFossils > 0d; } }
	public bool dropsCoreSamples { get { return mCoreSamples > 0; } }

	// HP and coins of the layer without its obsidian or final-layer-in-region multipliers (the
	// coins include the player's money multiplier); used for coins earned over time.
	public double maxHpRawValueNoObsidianOrFinalLayerInAreaMultipliers { get { return mMaxHpRaw; } }
	public double moneyRawValueNoObsidianOrFinalLayerInAreaMultipliers { get { return mMoneyRaw; } }
}

using System;
using UnityEngine;

/// <summary>
/// Builds the buildings' levels over real time. Once the buildings are shown
/// (FlagType.SHOW_BUILDING_LIST_ITEMS), each building below its max level is building its next
/// level; the timers are checked every second and when the app resumes. A finished level adds the
/// building's stat to the player and raises OnBuildingLeveledUp.
/// </summary>
public class BuildingManager : MonoBehaviour
{
	public delegate void ApplicationResumed();
	public static event ApplicationResumed OnApplicationResumed;

	public delegate void BuildingLeveledUp(int buildingDefId);
	public static event BuildingLeveledUp OnBuildingLeveledUp;

	private float mCurTimeS;
	private DateTime mClockStartUtc;
	private float mClockStartRealtimeS;

	private void Awake()
	{
		mClockStartUtc = DateTime.UtcNow;
		mClockStartRealtimeS = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// UTC now, moved on by the engine's real time since the scene started (time in the
	/// background included), so the build timers follow the engine's clock.
	/// </summary>
	private DateTime utcNow
	{
		get { return mClockStartUtc.AddSeconds(Time.realtimeSinceStartup - mClockStartRealtimeS); }
	}

	private void OnEnable()
	{
		PlayerDataManager.OnApplicationResumed += HandleApplicationResumed;
	}

	private void OnDisable()
	{
		PlayerDataManager.OnApplicationResumed -= HandleApplicationResumed;
	}

	private void HandleApplicationResumed(float elapsedSeconds, DateTime now)
	{
		CheckBuildTimers();

		if (OnApplicationResumed != null)
			OnApplicationResumed();
	}

	private void Update()
	{
		mCurTimeS += Time.deltaTime;
		if (mCurTimeS >= 1f)
		{
			mCurTimeS -= 1f;
			CheckBuildTimers();
		}
	}

	private void CheckBuildTimers()
	{
		if (!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_BUILDING_LIST_ITEMS))
			return;

		foreach (DefBuilding buildingDef in Singleton<DefDataManager>.Instance.GetBuildingDefs())
		{
			DataBuilding buildingData = buildingDef.buildingData;

			// Time beyond a finished level goes to the next one, so a long absence can finish several.
			while (buildingData.level < buildingDef.maxLevel && GetBuildTimeRemainingS(buildingDef) <= 0d)
			{
				DateTime nextBuildStarted = buildingData.timeBuildStarted.AddSeconds(GetBuildTimeS(buildingDef));
				LevelUp(buildingDef, nextBuildStarted);
			}
		}
	}

	/// <summary>
	/// Build time of the building's next level: baseBuildTimeHours * buildTimeGrowth^level.
	/// </summary>
	private double GetBuildTimeS(DefBuilding buildingDef)
	{
		return buildingDef.baseBuildTimeHours * Math.Pow(buildingDef.buildTimeGrowth, buildingDef.buildingData.level) * 3600d;
	}

	/// <summary>
	/// Seconds until the next level is built; 0 when it is done or the building is at max level.
	/// </summary>
	public double GetBuildTimeRemainingS(DefBuilding buildingDef)
	{
		DataBuilding buildingData = buildingDef.buildingData;
		if (buildingData.level >= buildingDef.maxLevel)
			return 0d;

		double elapsedS = utcNow.Subtract(buildingData.timeBuildStarted).TotalSeconds;
		return Math.Max(0d, GetBuildTimeS(buildingDef) - elapsedS);
	}

	/// <summary>
	/// Finishes the level being built now (skipped with diamonds; BuildingListItem only offers it
	/// below the max level) and starts the next one.
	/// </summary>
	public void LevelUpBuilding(DefBuilding buildingDef)
	{
		LevelUp(buildingDef, utcNow);
	}

	private void LevelUp(DefBuilding buildingDef, DateTime nextBuildStarted)
	{
		DataBuilding buildingData = buildingDef.buildingData;
		buildingData.level++;
		buildingData.timeBuildStarted = nextBuildStarted;

		Singleton<ClickGame>.Instance.player.ModifyStat(buildingDef.playerStatTypeDefId, buildingDef.amountPerLevel);

		if (OnBuildingLeveledUp != null)
			OnBuildingLeveledUp(buildingDef.defId);
	}
}

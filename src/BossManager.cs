using UnityEngine;

/// <summary>
/// Ruby drops from dirt layers, for players who have had at least one Big Bang. Like the moonstone
/// drops (MoonstoneDropManager), they come in time windows: each window allows a few ruby layers,
/// the allowance grows over the window, and the chance per layer rises while the allowance is not
/// used up and falls to a floor once it is. The window lives for the scene only.
/// </summary>
public class BossManager : MonoBehaviour
{
	private const float WINDOW_DURATION_S = 600f;
	private const float TARGET_RUBY_DROPS_PER_WINDOW = 3f;
	private const float ALLOWANCE_HEAD_START_S = 60f;
	private const double MIN_RUBY_CHANCE = 0.01;
	private const double MAX_RUBY_CHANCE = 0.25;

	private bool mAllowRubies;
	private float mWindowTimeRemainingS = WINDOW_DURATION_S;
	private int mNumDirtLayersDroppedRubies;

	private void Start()
	{
		mAllowRubies = Singleton<PlayerDataManager>.Instance.ReadStat(GameStatType.NUM_TIMES_PRESTIGED) > 0.9;
	}

	private void Update()
	{
		if (!mAllowRubies)
			return;

		mWindowTimeRemainingS -= Time.deltaTime;
		if (mWindowTimeRemainingS <= 0f)
		{
			mWindowTimeRemainingS = WINDOW_DURATION_S;
			mNumDirtLayersDroppedRubies = 0;
		}
	}

	public bool allowRubies
	{
		get { return mAllowRubies; }
	}

	/// <summary>
	/// Each read rolls once (for the layer just destroyed) and counts a success.
	/// </summary>
	public bool dirtShouldDropRuby
	{
		get
		{
			if (!mAllowRubies)
				return false;

			bool shouldDrop = Helpers.ChanceRoll(currentRubyChance);
			if (shouldDrop)
				mNumDirtLayersDroppedRubies++;

			return shouldDrop;
		}
	}

	private double currentRubyChance
	{
		get
		{
			float timeElapsedS = (WINDOW_DURATION_S - mWindowTimeRemainingS) + ALLOWANCE_HEAD_START_S;
			float allowance = (timeElapsedS / WINDOW_DURATION_S) * TARGET_RUBY_DROPS_PER_WINDOW;

			if (mNumDirtLayersDroppedRubies > allowance)
				return MIN_RUBY_CHANCE;

			double t = (allowance - mNumDirtLayersDroppedRubies) / TARGET_RUBY_DROPS_PER_WINDOW;
			if (t < 0d)
				t = 0d;
			else if (t > 1d)
				t = 1d;

			return Helpers.Lerp(MIN_RUBY_CHANCE, MAX_RUBY_CHANCE, t);
		}
	}
}

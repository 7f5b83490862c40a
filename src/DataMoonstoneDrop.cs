using UnityEngine;

/// <summary>
/// Tracks moonstone drops inside a 300 second window, aiming for 7 dirt layers dropping moonstones
/// per window.
/// </summary>
[System.Serializable]
public class DataMoonstoneDrop 
{
	public const float TOTAL_TIME_PERIOD_SECONDS = 300f;
    public const int TARGET_MOONSTONE_DROPS_PER_TIME_PERIOD = 7;
	
	public System.DateTime timeStarted;
	public float timeRemainingS = 0f;
	
	public int numDirtLayersDroppedMoonstones = 0;
	
	public DataMoonstoneDrop()
	{
	}
	
	public void Init()
	{
		timeStarted = System.DateTime.UtcNow;
		timeRemainingS = 0f;
		numDirtLayersDroppedMoonstones = 0;
	}
	
	/// <summary>
	/// Recomputes the window from wall-clock UTC time, so it keeps running while the game is
	/// closed; e.g. 300 s or more elapsed starts a new window.
	/// </summary>
	public void UpdateTimeRemaining()
	{
		var delta = System.DateTime.UtcNow.Subtract(timeStarted);
		var timeElapsed = (float)delta.TotalSeconds;
		var timeRemainingBeforeReset = 0f;
		
		//if this time difference is negative,
		//the user was exploiting the system and set their clock back
		//in which case, reset the clock, as if they already did not finish the moonstone period
		if(timeElapsed < 0f)
		{
			Session.Log("DataMoonstone.UpdateTimeRemaining - Player set their clock back by {0:c}, setting period time remaining to normal period time", delta);
			timeStarted = System.DateTime.UtcNow;
			// After a clock rollback the window restarts at full length, and the count is filled
			// to the target so no more drops come before the next reset.
			timeRemainingBeforeReset = TOTAL_TIME_PERIOD_SECONDS;
			
			//they are not entitled to earn whatever had been already seen by the player, as far as the timecode on the drops is concerned
			//so forget the player ever saw that many drops
			SetNumDirtLayersDroppedMoonstonesToMax();
		}
		else
		{
			timeRemainingBeforeReset = TOTAL_TIME_PERIOD_SECONDS - timeElapsed;
		}
		
		timeRemainingS = timeRemainingBeforeReset;
		
		// Once the window has run out, a new one starts with a zero count and the full 300 s
		// remaining.
		if(timeRemainingBeforeReset <= 0f)
		{
			ResetMoonstonesDropData();
		}
	}
	
	public void SetNumDirtLayersDroppedMoonstonesToMax()
	{
		this.numDirtLayersDroppedMoonstones = DataMoonstoneDrop.TARGET_MOONSTONE_DROPS_PER_TIME_PERIOD;
	}
	
	public void ResetMoonstonesDropData()
	{
		timeRemainingS = TOTAL_TIME_PERIOD_SECONDS;
		timeStarted = System.DateTime.UtcNow;
		numDirtLayersDroppedMoonstones = 0;
	}
}

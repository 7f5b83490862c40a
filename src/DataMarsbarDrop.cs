using UnityEngine;

/// <summary>
/// Tracks premium drops inside a 300 second window, aiming for 6 dirt layers dropping marsbars per
/// window.
/// </summary>
[System.Serializable]
public class DataMarsbarDrop 
{
	public const float TOTAL_TIME_PERIOD_SECONDS = 300f;
	public const int TARGET_DROPS_PER_TIME_PERIOD = 6;
	
	public System.DateTime timeStarted;
	public float timeRemainingS = 0f;
	public int numDirtLayersDroppedMarsbars = 0;
	
	public DataMarsbarDrop()
	{
	}
	
	public void Init()
	{
		timeStarted = System.DateTime.UtcNow;
		timeRemainingS = 0f;
		numDirtLayersDroppedMarsbars = 0;
	}
	
	/// <summary>
	/// Recomputes the window from wall-clock UTC time, so it keeps running while the game is
	/// closed; e.g. 120 s elapsed leaves 180 s.
	/// </summary>
	public void UpdateTimeRemaining()
	{
		var delta = System.DateTime.UtcNow.Subtract(timeStarted);
		var timeElapsed = (float)delta.TotalSeconds;
		var timeRemainingBeforeReset = 0f;
		
		//if this time difference is negative,
		//the user was exploiting the system and set their clock back
		//in which case, reset the clock, as if they already did not finish the marsbar period
		if(timeElapsed < 0f)
		{
			Session.Log("DataMarsbarDrop.UpdateTimeRemaining - Player set their clock back by {0:c}, setting period time remaining to normal period time", delta);
			timeStarted = System.DateTime.UtcNow;
			// After a clock rollback the window restarts at full length, and the drop count is
			// filled so nothing more drops until the next reset.
			timeRemainingBeforeReset = TOTAL_TIME_PERIOD_SECONDS;
			
			//they are not entitled to earn whatever had been already seen by the player, as far as the timecode on the drops is concerned
			//so forget the player ever saw that many drops
			SetNumDirtLayersDroppedMarsbarsToMax();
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
			ResetDropData();
		}
	}
	
	public void SetNumDirtLayersDroppedMarsbarsToMax()
	{
		numDirtLayersDroppedMarsbars = TARGET_DROPS_PER_TIME_PERIOD;
	}
	
	public void ResetDropData()
	{
		timeRemainingS = TOTAL_TIME_PERIOD_SECONDS;
		timeStarted = System.DateTime.UtcNow;
		numDirtLayersDroppedMarsbars = 0;
	}
}

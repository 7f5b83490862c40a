public static class GameStatTypeWrapper
{
	// A stat's value as the stats screens show it: play time as h:mm:ss, percents with %, others as numbers.
	public static string FormatValueForDisplay(GameStatType gameStatType, double value)
	{
		switch (gameStatType)
		{
			case GameStatType.PLAY_TIME:
				return Helpers.FormatTimeHoursMinutesAndSeconds(value, true);
			case GameStatType.MAX_PERCENT_PROGRESS_MOON:
			case GameStatType.MAX_PERCENT_PROGRESS_MARS:
				return value.SpecialFormat() + "%";
			default:
				return value.SpecialFormat();
		}
	}
}

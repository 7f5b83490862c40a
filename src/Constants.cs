using UnityEngine;

public static class Constants
{
	public const bool LOG_ANALYTICS = true;

	public const int MAX_DIAMOND_ITEM_DROPS_FOR_PACKS = 20;

	// Minimum gaps between offers of the same ad, in seconds
	public const int MIN_SECONDS_BETWEEN_DOUBLE_AWAY_COIN_AD_OFFERS = 3600 * 4;
	public const int MIN_SECONDS_BETWEEN_BUILD_TIME_HOURS_REDUCED_AD_OFFERS = 3600;
	public const int MIN_SECONDS_BETWEEN_ARTIFACT_REROLL_AD_OFFERS = 3600;
	public const int MIN_SECONDS_BETWEEN_BOSS_RUBY_DROP_INCREASE_AD_OFFERS = 3600 * 4;

	// The random pack offer is shown at most once a day
	public const int SECONDS_BEFORE_CAN_SHOW_RANDOM_IAP_DIALOG = 3600 * 24;

	public const string URL_EULA = "https://example.com/digger/eula";
	public const string URL_PRIVACY_POLICY = "https://example.com/digger/privacy-policy";
	public const string URL_RATE_GAME = "https://example.com/digger/rate";

	public static void OpenUrlRateGame()
	{
		Application.OpenURL(URL_RATE_GAME);
	}
}

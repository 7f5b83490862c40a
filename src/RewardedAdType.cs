/// <summary>
/// Names the two rewarded-ad providers, Unity Ads and AdGem, as values.
/// </summary>
public enum RewardedAdType {
	UnityAds,
	AdGem
}

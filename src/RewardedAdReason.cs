// Why a rewarded ad was watched (AnalyticsManager.LogRewardedAdReason).
public enum RewardedAdReason {
	AD_REWARD,
	AD_OFFER,
	DOUBLE_AWAY_COINS,
	BUILDING_BUILD_TIME_REDUCED,
	ARTIFACT_REROLL,
	BOSS_RUBY_DROP_INCREASE
}

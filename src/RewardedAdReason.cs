// Why a rewarded ad was watched (AnalyticsManager.LogRewardedAdReason). Nothing logs a reason, so
// none is named.
public enum RewardedAdReason {
}

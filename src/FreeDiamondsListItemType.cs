/// <summary>
/// Lists the free diamonds rows; each name also forms that row's sprite name and text keys, so
/// renaming one needs matching assets and strings.
/// </summary>
public enum FreeDiamondsListItemType {
	FACEBOOK,
	TWITTER,
	MORE_GAMES,
	TAPJOY_OFFERWALL
}

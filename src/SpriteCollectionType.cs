/// <summary>
/// Kinds of sprite collection; Planet is the only value.
/// </summary>
public enum SpriteCollectionType {
	Planet
}

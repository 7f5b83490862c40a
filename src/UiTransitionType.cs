/// <summary>
/// Kinds of UI transition: None or Grow.
/// </summary>
public enum UiTransitionType {
	None,
	Grow
}

using UnityEngine;

/// <summary>
/// The digger character shown idling in the digger details popup, placed at the popup's anchor
/// plus its own offset.
/// </summary>
public class DiggerForDetailsPopup : SpineCharacterBase
{
	public float offsetX;
	public float offsetY;

	protected override void Awake()
	{
		base.Awake();
		AddAnimation("idle", true, string.Empty);
	}

	private void Start()
	{
		PlayAnimation("idle", true);
	}
}

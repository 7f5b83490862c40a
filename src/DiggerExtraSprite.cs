using UnityEngine;

/// <summary>
/// An extra sprite drawn with the hero for one skin (Hero.extraSpritesBySkinIndex); it sorts with
/// the hero by height on screen.
/// </summary>
public class DiggerExtraSprite : MonoBehaviour
{
	// Drawn just in front of the character it belongs to.
	private const int SORTING_ORDER_OFFSET = 1;

	public int sortingOrder { get; private set; }

	public void UpdateSortingOrder()
	{
		sortingOrder = Mathf.RoundToInt(-transform.position.y) + SORTING_ORDER_OFFSET;
	}
}

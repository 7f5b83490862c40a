using UnityEngine;

/// <summary>
/// An extra sprite drawn with the hero for one skin (Hero.extraSpritesBySkinIndex).
/// </summary>
public class DiggerExtraSprite : MonoBehaviour
{
	// Draw order (just in front of the hero); nothing in the game reads one.
	public void UpdateSortingOrder()
	{
	}
}

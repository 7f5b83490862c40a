using UnityEngine;

/// <summary>
/// Scene manager for the timed ad offers; created by ClickGame from adOfferManagerPrefab.
/// </summary>
public class AdOfferManager : MonoBehaviour
{
}

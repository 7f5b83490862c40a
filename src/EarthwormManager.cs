using UnityEngine;

/// <summary>
/// The earthworm enemies of the dig area. They only come out once the scene allows them
/// (ClickGame.CheckAllowEarthworms through DirtTopArea.SetAllowEarthworms).
/// </summary>
public class EarthwormManager : MonoBehaviour
{
	public bool allowEarthworms { get; set; }
}

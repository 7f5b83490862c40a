using UnityEngine;

/// <summary>
/// Signs the player in to the platform's games service (Google Play Games) at start and tells
/// the listeners (PlayFabManager) when the player signs in or out.
/// </summary>
public class GameCenterManagerAndroid : PersistentSingleton<GameCenterManagerAndroid>
{
	public delegate void PlayerSignedIn(bool success);
	public static event PlayerSignedIn OnPlayerSignedIn;

	public delegate void PlayerSignedOut();
	public static event PlayerSignedOut OnPlayerSignedOut;

	private void Start()
	{
		Social.localUser.Authenticate(HandleAuthenticated);
	}

	private void HandleAuthenticated(bool success)
	{
		Session.Log("GameCenterManagerAndroid: sign in {0}", success ? "succeeded" : "failed");
		if (OnPlayerSignedIn != null)
		{
			OnPlayerSignedIn(success);
		}
	}
}

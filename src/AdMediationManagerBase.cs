/*
 * Persistent singleton that creates and initializes the mobile mediation manager on Awake, exposes
 * it statically, and forwards enable and disable to it.
 */
using UnityEngine;

public class AdMediationManagerBase : PersistentSingleton<AdMediationManagerBase> {
	protected IAdMediationManager mManager;

	public static IAdMediationManager manager { get { return Instance.mManager; } }

	public override void Awake() {
		base.Awake();
		Instance.mManager = new AdMediationManagerMobile();
		Instance.mManager.Init();
	}
	
	public void OnEnable() {
		mManager.OnEnable();
	}
	
	public void OnDisable() {
		mManager.OnDisable();
	}

	public void OnDestroy() {
	}
}

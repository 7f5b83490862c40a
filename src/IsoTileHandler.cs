using UnityEngine;

/// <summary>
/// The dirt blocks of the dig site. Destroying a layer runs a short transition
/// (dirtLayerBeingDestroyed, shorter when digging fast); when it ends OnDirtLayerDestroyed tells
/// ClickGame to bring up the next layer.
/// </summary>
public class IsoTileHandler : MonoBehaviour
{
	private const float LAYER_DESTROY_TIME_S = 0.3f;
	private const float LAYER_DESTROY_TIME_DIGGING_FAST_S = 0.05f;

	public delegate void DirtLayerDestroyed();
	public static event DirtLayerDestroyed OnDirtLayerDestroyed;

	private bool mDirtLayerBeingDestroyed;
	private bool mDiggingFast;
	private float mDestroyTimeLeftS;

	// ClickGame passes the top layer, the planet and the top area; the destroy transition needs none of them.
	public void Init(int layerIndex, PlanetTimeline planetTimeline, DirtTopArea dirtTopArea)
	{
	}

	public void DestroyBlockLayer(bool diggingFast)
	{
		mDirtLayerBeingDestroyed = true;
		mDiggingFast = diggingFast;
		mDestroyTimeLeftS = diggingFast ? LAYER_DESTROY_TIME_DIGGING_FAST_S : LAYER_DESTROY_TIME_S;
	}

	private void Update()
	{
		if (!mDirtLayerBeingDestroyed)
			return;

		mDestroyTimeLeftS -= Time.deltaTime;
		if (mDestroyTimeLeftS <= 0f)
		{
			mDirtLayerBeingDestroyed = false;

			if (OnDirtLayerDestroyed != null)
				OnDirtLayerDestroyed();
		}
	}

	public bool dirtLayerBeingDestroyed { get { return mDirtLayerBeingDestroyed; } }
	public bool diggingFast { get { return mDiggingFast; } }
}

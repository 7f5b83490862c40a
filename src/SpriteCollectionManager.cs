using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the sprite collection of each SpriteCollectionType, one per type, made on first use
/// (under this manager) and kept.
/// </summary>
public class SpriteCollectionManager : Singleton<SpriteCollectionManager>
{
    private readonly Dictionary<SpriteCollectionType, tk2dSpriteCollectionData> mSpriteCollections = new Dictionary<SpriteCollectionType, tk2dSpriteCollectionData>();

    public tk2dSpriteCollectionData GetSpriteCollection(SpriteCollectionType spriteCollectionType)
    {
        tk2dSpriteCollectionData spriteCollection;
        if (!mSpriteCollections.TryGetValue(spriteCollectionType, out spriteCollection))
        {
            GameObject collectionObject = new GameObject(spriteCollectionType.ToString());
            collectionObject.transform.SetParent(transform, false);
            spriteCollection = collectionObject.AddComponent<tk2dSpriteCollectionData>();
            mSpriteCollections[spriteCollectionType] = spriteCollection;
        }
        return spriteCollection;
    }
}

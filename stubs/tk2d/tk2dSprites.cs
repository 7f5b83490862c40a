// Stand-in for the 2D Toolkit sprites (tk2dSprite, tk2dSlicedSprite, tk2dClippedSprite and the sprite
// collection): a sprite keeps the name it was set to; its art is a blank of a fixed size.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    // A blank collection: a name gets the next id the first time it is asked for.
    private readonly List<string> mSpriteNames = new List<string>();

    public int GetSpriteIdByName(string name)
    {
        int id = mSpriteNames.IndexOf(name);
        if (id < 0)
        {
            id = mSpriteNames.Count;
            mSpriteNames.Add(name);
        }
        return id;
    }

    public string GetSpriteNameById(int id)
    {
        return id >= 0 && id < mSpriteNames.Count ? mSpriteNames[id] : null;
    }
}

public class tk2dBaseSprite : MonoBehaviour
{
    public const float BLANK_ART_SIZE = 64f;

    [SerializeField] private string mSpriteName;

    // The name of the sprite shown (null until one is set).
    public string spriteName { get { return mSpriteName; } }

    public void SetSprite(string name)
    {
        mSpriteName = name;
    }

    public void SetSprite(tk2dSpriteCollectionData collection, int spriteId)
    {
        mSpriteName = collection.GetSpriteNameById(spriteId);
    }
}

public class tk2dSprite : tk2dBaseSprite
{
    public float GetSpriteWidth()
    {
        return BLANK_ART_SIZE;
    }

    public float GetSpriteHeight()
    {
        return BLANK_ART_SIZE;
    }
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions = new Vector2(BLANK_ART_SIZE, BLANK_ART_SIZE);

    public float GetHeight()
    {
        return dimensions.y;
    }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Vector2 clipTopRight = new Vector2(1f, 1f);

    public float GetSpriteHeightUntrimmed()
    {
        return BLANK_ART_SIZE;
    }
}

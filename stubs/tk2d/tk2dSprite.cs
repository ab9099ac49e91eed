// Stand-in for 2D Toolkit's sprites, sprite collections and animator (the plug-in is not here):
// a sprite keeps its collection, sprite id, colour, scale and sorting order; ids are looked up by
// name in the collection. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class tk2dSpriteDefinition
{
	public string name;
	// Local bounds of the sprite: centre and size.
	public Vector3[] boundsData = new Vector3[] { Vector3.zero, Vector3.zero };
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	// Definition 0 is the blank sprite a new tk2dSprite shows; tk2d answers 0 for a name it does not hold.
	public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition> { new tk2dSpriteDefinition { name = "" } };

	public int Count
	{
		get { return spriteDefinitions.Count; }
	}

	// The id of the definition with this name. Definitions are blank placeholders (no art is here),
	// so a name not yet in the collection is added after the blank one and keeps its id from then on.
	public int GetSpriteIdByName(string name)
	{
		for (int i = 0; i < spriteDefinitions.Count; i++)
		{
			if (spriteDefinitions[i].name == name)
			{
				return i;
			}
		}
		tk2dSpriteDefinition definition = new tk2dSpriteDefinition();
		definition.name = name;
		spriteDefinitions.Add(definition);
		return spriteDefinitions.Count - 1;
	}

	public tk2dSpriteDefinition GetDefinition(int id)
	{
		if (id < 0 || id >= spriteDefinitions.Count)
		{
			return null;
		}
		return spriteDefinitions[id];
	}
}

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int SortingOrder;
	private static tk2dSpriteCollectionData sharedCollection;
	[SerializeField]
	private int _spriteId;

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return SharedIfNone().GetDefinition(_spriteId); }
	}

	public int GetSpriteIdByName(string name)
	{
		return SharedIfNone().GetSpriteIdByName(name);
	}

	private tk2dSpriteCollectionData SharedIfNone()
	{
		if (Collection == null)
		{
			// A sprite set up without a collection shares one blank collection.
			if (sharedCollection == null)
			{
				GameObject holder = new GameObject("tk2dSharedSpriteCollection");
				Object.DontDestroyOnLoad(holder);
				sharedCollection = holder.AddComponent<tk2dSpriteCollectionData>();
			}
			Collection = sharedCollection;
		}
		return Collection;
	}

	public void SetSprite(int newSpriteId)
	{
		_spriteId = newSpriteId;
	}

	public bool SetSprite(string spriteName)
	{
		_spriteId = GetSpriteIdByName(spriteName);
		return true;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		Collection = newCollection;
		_spriteId = newSpriteId;
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		Collection = newCollection;
		_spriteId = GetSpriteIdByName(spriteName);
		return true;
	}

	// Local bounds of the current sprite, scaled.
	public Bounds GetBounds()
	{
		tk2dSpriteDefinition definition = CurrentSprite;
		if (definition == null)
		{
			return new Bounds(Vector3.zero, Vector3.zero);
		}
		Vector3 c = definition.boundsData[0];
		Vector3 s = definition.boundsData[1];
		return new Bounds(new Vector3(c.x * scale.x, c.y * scale.y, c.z * scale.z), new Vector3(s.x * Mathf.Abs(scale.x), s.y * Mathf.Abs(scale.y), s.z * Mathf.Abs(scale.z)));
	}
}

// The animator is only looked up by the game; no clips play.
public class tk2dSpriteAnimator : MonoBehaviour
{
}

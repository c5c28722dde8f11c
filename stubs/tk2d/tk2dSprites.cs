// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite) and sprite collections; the art is missing, so each sprite is a blank one unit square that keeps its name.
using System;
using UnityEngine;

/// <summary>One sprite of a collection: its name and, with no art here, a blank one unit square.</summary>
[Serializable]
public class tk2dSpriteDefinition
{
	public string name;

	public Bounds GetUntrimmedBounds() { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); }
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
}

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] string spriteName;
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] int sortingOrder;

	public Color color { get { return _color; } set { _color = value; } }

	/// <summary>Scale of the sprite's mesh, apart from its transform's; a negative x mirrors it.</summary>
	public Vector3 scale { get { return _scale; } set { _scale = value; } }

	public int SortingOrder { get { return sortingOrder; } set { sortingOrder = value; } }

	public tk2dSpriteDefinition CurrentSprite { get { return new tk2dSpriteDefinition { name = spriteName }; } }

	/// <summary>Shows the sprite named so; the collection's art is missing, so any name is taken.</summary>
	public bool SetSprite(string name)
	{
		spriteName = name;
		return true;
	}

	public virtual Bounds GetBounds()
	{
		Vector3 size = CurrentSprite.GetUntrimmedBounds().size;
		return new Bounds(Vector3.zero, new Vector3(size.x * scale.x, size.y * scale.y, 0));
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

/// <summary>A sprite stretched to dimensions (in sprite units) with its borders kept.</summary>
public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = Vector2.one;

	public Vector2 dimensions { get { return _dimensions; } set { _dimensions = value; } }

	public override Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(dimensions.x * scale.x, dimensions.y * scale.y, 0));
	}
}

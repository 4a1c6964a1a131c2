// Stand-in for 2D Toolkit (tk2d): its text meshes, sprites, clipped sprites, buttons, camera
// anchors and sprite collections, as components that keep what the game sets (text, colour,
// scale, sprite name and id, clip rect). Nothing is drawn. A button is pressed by the host or a
// test through Down, Up or Press (stand-in only).
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public float Spacing;

	/// <summary>Builds the mesh from the text in the engine; nothing to build here.</summary>
	public void Commit() { }
}

/// <summary>What tk2dSprite and tk2dClippedSprite share: colour, scale and the sprite shown.</summary>
public class tk2dBaseSprite : MonoBehaviour
{
	static readonly List<string> namesWithoutCollection = new List<string>();

	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	tk2dSpriteCollectionData collection;
	int id;

	public int spriteId { get { return id; } set { id = value; } }
	/// <summary>Stand-in only: the name of the sprite shown.</summary>
	public string spriteName
	{
		get { List<string> names = Names; return id >= 0 && id < names.Count ? names[id] : null; }
	}

	List<string> Names { get { return collection != null ? collection.spriteNames : namesWithoutCollection; } }

	/// <summary>The sprite's id in its collection; a name the collection lacks gets the next id.</summary>
	public int GetSpriteIdByName(string name)
	{
		List<string> names = Names;
		int i = names.IndexOf(name);
		if (i >= 0) return i;
		names.Add(name);
		return names.Count - 1;
	}
	public void SetSprite(int newSpriteId) { id = newSpriteId; }
	public void SetSprite(string spriteName) { id = GetSpriteIdByName(spriteName); }
	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		collection = newCollection;
		SetSprite(spriteName);
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
	/// <summary>The part of the sprite shown, in 0..1 of its width and height.</summary>
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

/// <summary>The sprites a collection holds, by name; a sprite's id is its index here.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
	/// <summary>Stand-in only: the sprite names, as the collection's editor sets them.</summary>
	public List<string> spriteNames = new List<string>();
}

public class tk2dCameraAnchor : MonoBehaviour { }

public class tk2dButton : MonoBehaviour
{
	/// <summary>The object that gets messageName when the button is pressed, as the scene sets it.</summary>
	public GameObject targetObject;
	public string messageName = "";
	// Handlers are internal so that Instantiate does not copy them to a clone, as the engine does not.
	internal Action<tk2dButton> downHandlers, upHandlers;
	internal bool isDown;

	public event Action<tk2dButton> ButtonDownEvent { add { downHandlers += value; } remove { downHandlers -= value; } }
	public event Action<tk2dButton> ButtonUpEvent { add { upHandlers += value; } remove { upHandlers -= value; } }

	/// <summary>Stand-in only: a finger goes down on the button.</summary>
	public void Down()
	{
		isDown = true;
		if (downHandlers != null) downHandlers(this);
	}

	/// <summary>Stand-in only: the finger lifts; a press that went down sends messageName to targetObject.</summary>
	public void Up()
	{
		bool pressed = isDown;
		isDown = false;
		if (upHandlers != null) upHandlers(this);
		if (pressed && targetObject != null && messageName != "") targetObject.SendMessage(messageName);
	}

	/// <summary>Stand-in only: a tap, down then up.</summary>
	public void Press()
	{
		Down();
		Up();
	}
}

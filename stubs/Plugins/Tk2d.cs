// Stand-in for 2D Toolkit (tk2d): sprites and text meshes keep what the game sets in public fields and draw nothing.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : UnityEngine.Object { }
public class tk2dSpriteAnimation : UnityEngine.Object { }
[Serializable] public class tk2dSpriteAnimationClip { }
public class tk2dFontData : UnityEngine.Object { }
public class tk2dFont : MonoBehaviour { }

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public string SpriteName;
	public bool SetSprite(string name) { SpriteName = name; return true; }
	public bool SetSprite(tk2dSpriteCollectionData collection, string name) { return SetSprite(name); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public tk2dFontData font;
}

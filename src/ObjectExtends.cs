/*
 * Extension methods for time values, child lookup, rich-text tags, transform and layer setup, and
 * colour fades on tk2d and mesh components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ObjectExtends
{
	public static int ToSecond(this float time)
	{
		// Gives only the seconds within the current minute, for example 125.7 becomes 5.
		return Mathf.FloorToInt(time % 60);
	}

	/// <summary>
	/// 指定した名前のオブジェクトを取得する。
	/// </summary>
	/// <param name="array">GameObject arrayEnumerator extended method</param>
	/// <param name="name">The object name to be retrieved.</param>
	public static GameObject Find(this IEnumerable array, string name)
	{
		// Each element is cast to GameObject, so a non-GameObject element throws; returns the
		// first match or null.
		foreach (GameObject child in array)
		{
			if (child.name == name)
			{
				return child;
			}
		}
		return null;
	}

	/// <summary>
	/// コンテナ見込みのあるTransformをクリアをする
	/// </summary>
	public static void Clear(this Transform me)
	{
		// Destroy is deferred to the end of the frame, so the children stay in place while this
		// loop walks them.
		foreach (Transform trans in me)
		{
			UnityEngine.Object.Destroy(trans.gameObject);
		}
	}

	/// <summary>
	/// コンテナ見込みのあるTransformをクリアをする
	/// </summary>
	public static void Clear(this Transform me, System.Func<Transform, bool> check)
	{
		foreach (Transform trans in me)
		{
			// Only children for which check returns true are destroyed.
			if (check(trans))
			{
				UnityEngine.Object.Destroy(trans.gameObject);
			}
		}
	}

	/// <summary>
	/// コンテナ見込みのあるTransformをクリアをする
	/// </summary>
	public static void Clear(this Transform me, System.Action<Transform> callback , bool clearing )
	{
		foreach (Transform trans in me)
		{
			// When clearing is true the callback runs before Destroy, otherwise after; either way
			// the deferred Destroy lets the callback still see the child.
			if (clearing)
			{
				callback(trans);
			}
			UnityEngine.Object.Destroy(trans.gameObject);
			if (!clearing)
			{
				callback(trans);
			}
		}
	}

	public static string Encrypt(this string strString)
	{
		return Native.Encrypt(strString);
	}

	public static string Decrypt(this string strString)
	{
		return Native.Decrypt(strString);
	}

	public static string GetValue(this Dictionary<string, string> me , string key)
	{
		// A missing key gives an empty string instead of a KeyNotFoundException.
		if (me.ContainsKey(key))
		{
			return me[key];
		}
		else
		{
			return string.Empty;
		}
	}

	public static string Bold(this string text)
	{
		return "<b>" + text + "</b>";
	}

	public static string Italic(this string text)
	{
		return "<i>" + text + "</i>";
	}

	public static string Size(this string text, int pixel)
	{
		// For example, "Hi".Size(20) gives "<size=20>Hi</size>".
		return "<size="+ pixel + ">" + text + "</size>";
	}

	public static string Color(this string text, Color color)
	{
		// Color32 scales each 0..1 channel to 0..255, so opaque red becomes "#FF0000FF" in
		// RRGGBBAA order.
		Color32 to = color;
		return "<color=#" +  to.r.ToString("X2") + to.g.ToString("X2") + to.b.ToString("X2") + to.a.ToString("X2") + ">" + text + "</color>";
	}

	public static string Color(this string text, string rrggbbaa)
	{
		// The string goes into the tag unchanged, so it must already carry its "#" or be a colour
		// name.
		return "<color="+ rrggbbaa + ">" + text + "</color>";
	}

	public static void SetX(this Transform me, float x)
	{
		// A Vector3 can't be changed in place on position, so SetX, SetY, SetZ and their local
		// forms each rebuild the whole vector.
		me.position = new Vector3(x, me.position.y, me.position.z);
	}

	public static void SetY(this Transform me, float y)
	{
		me.position = new Vector3(me.position.x, y, me.position.z);
	}

	public static void SetZ(this Transform me, float z)
	{
		me.position = new Vector3(me.position.x, me.position.y, z);
	}

	public static void SetLocalX(this Transform me, float x)
	{
		me.localPosition = new Vector3(x, me.localPosition.y, me.localPosition.z);
	}

	public static void SetLocalY(this Transform me, float y)
	{
		me.localPosition = new Vector3(me.localPosition.x, y, me.localPosition.z);
	}

	public static void SetLocalZ(this Transform me, float z)
	{
		me.localPosition = new Vector3(me.localPosition.x, me.localPosition.y, z);
	}

	public static void SetLayer(this GameObject me, LayerMask layer)
	{
		SetLayer(me, layer, false);
	}

	public static void SetLayer(this GameObject me, LayerMask layer, bool recurrence)
	{
		// LayerMask converts to int implicitly before being stored in layer.
		me.layer = layer;
		if (recurrence)
		{
			foreach (Transform trans in me.transform)
			{
				trans.gameObject.layer = layer;
				// Recursion reaches every descendant, not only the direct children.
				SetLayer(trans.gameObject, layer, recurrence);
			}
		}
	}

	/// <summary>
	/// 指定したワールド座標へ向いて回転させる
	/// </summary>
	public static void LookTarget(this Transform me, Vector3 target)
	{
		Vector3 pos = me.transform.position;
		target.x -= pos.x;
		target.y -= pos.y;
		// Only the X and Y offsets count, so the object turns about the Z axis alone.
		float rad = Mathf.Atan2(target.y, target.x);
		// Subtracting 90 points the local +Y axis at the target; a target straight to the right
		// gives 0 - 90 = -90 degrees.
		float deg = rad * Mathf.Rad2Deg - 90;
		me.transform.rotation = Quaternion.Euler(new Vector3(0, 0, deg));
	}

	/// <summary>
	/// tk2dSpriteの色を変更する。
	/// </summary>
	public static void ColorTo(this tk2dBaseSprite me, Color toColor, float time)
	{
		// Each call adds a new animator component, so repeated calls stack animators on the same
		// object.
		tk2dColorAnimator animator = me.transform.gameObject.AddComponent<tk2dColorAnimator>();
		animator.Sprite = me;
		// The fade starts from the sprite's current colour.
		animator.FromColor = me.color;
		animator.ToColor = toColor;
		animator.time = time;
	}

	/// <summary>
	/// tk2dTextMeshの色を変更する。
	/// </summary>
	public static void ColorTo(this tk2dTextMesh me, Color toColor, float time)
	{
		tk2dColorAnimator animator = me.transform.gameObject.AddComponent<tk2dColorAnimator>();
		animator.Text = me;
		// The fade starts from the text mesh's current colour.
		animator.FromColor = me.color;
		animator.ToColor = toColor;
		animator.time = time;
	}

	/// <summary>
	/// tk2dSpriteの色を変更する。
	/// </summary>
	public static void ColorTo(this tk2dBaseSprite me, Color fromColor, Color toColor, float time)
	{
		tk2dColorAnimator animator = me.transform.gameObject.AddComponent<tk2dColorAnimator>();
		animator.Sprite = me;
		animator.FromColor = fromColor;
		animator.ToColor = toColor;
		animator.time = time;
	}

	public static void SetColor(this MeshFilter me, Color color)
	{
		// mesh.colors returns a copy, so the array must be assigned back; a mesh with no vertex
		// colours gives an empty array and nothing changes.
		Color[] colors = me.mesh.colors;

		for (int i=0;i< colors.Length; i++)
		{
			colors[i] = color;
		}

		me.mesh.colors = colors;
	}

	/// <summary>
	/// MeshFilterの色を変更する。
	/// </summary>
	public static void ColorTo(this MeshFilter me, Color toColor, float time)
	{
		MeshColorAnimator animator = me.transform.gameObject.AddComponent<MeshColorAnimator>();
		animator.Sprite = me;
		// The one-colour MeshFilter form always fades from opaque white, not from the mesh's
		// current colour.
		animator.FromColor = new Color(1, 1, 1, 1);
		animator.ToColor = toColor;
		animator.time = time;
	}

	/// <summary>
	/// MeshFilterの色を変更する。
	/// </summary>
	public static void ColorTo(this MeshFilter me, Color fromColor, Color toColor, float time)
	{
		MeshColorAnimator animator = me.transform.gameObject.AddComponent<MeshColorAnimator>();
		animator.Sprite = me;
		animator.FromColor = fromColor;
		animator.ToColor = toColor;
		animator.time = time;
	}

	public static void SetColor(this MeshRenderer me, Color toColor)
	{
		// Reading material gives this renderer its own material instance, so only this renderer's
		// "_Color" changes.
		me.material.SetColor("_Color", toColor);
	}

	/// <summary>
	/// MeshRendererの色を変更する。
	/// </summary>
	public static void ColorTo(this MeshRenderer me, Color toColor, float time)
	{
		MaterialColorAnimator animator = me.transform.gameObject.AddComponent<MaterialColorAnimator>();
		animator.Sprite = me;
		// As with MeshFilter, the fade always starts from opaque white.
		animator.FromColor = new Color(1, 1, 1, 1);
		animator.ToColor = toColor;
		animator.time = time;
	}

	/// <summary>
	/// MeshRendererの色を変更する。
	/// </summary>
	public static void ColorTo(this MeshRenderer me, Color fromColor, Color toColor, float time)
	{
		MaterialColorAnimator animator = me.transform.gameObject.AddComponent<MaterialColorAnimator>();
		animator.Sprite = me;
		animator.FromColor = fromColor;
		animator.ToColor = toColor;
		animator.time = time;
	}
}

/*
 * Serializable shop entry pairing a name and animation clip with an array of counts.
 */
using System;
using UnityEngine;

[Serializable]
public class ShopItemInfo
{
	public string Name;
	public tk2dSpriteAnimationClip Image;
	public int[] Count;
}

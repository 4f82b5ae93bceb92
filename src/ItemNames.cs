/*
 * String constants naming item kinds, giving code one shared spelling per item.
 */
using UnityEngine;

public class ItemNames{
	// 道具
	public const string Magnifier = "Magnifier";
	public const string Golden = "Golden";
	public const string Bomb = "Bomb";
	public const string Power = "Power";
	public const string Diamond = "Diamond";
	public const string Time = "Time";
}

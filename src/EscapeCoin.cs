/*
 * Content holding a coin's ID, value and sprite; it adds no behaviour.
 */
using UnityEngine;

public class EscapeCoin : EscapeContent {
	public string ID;
	public int Value;
	public tk2dBaseSprite Sprite;
}

/*
 * Item content that, on close, runs the base completion and then plays CloseSound if one is set.
 */
using UnityEngine;

public class EscapeItem : EscapeContent {
	public string ID;
	public bool IsItem;
	public tk2dBaseSprite Sprite;
	public string CloseSound;

	public override void OnClosed() {
		base.OnClosed();
		if (!string.IsNullOrEmpty(CloseSound)) {
			GameManager.Sound.PlaySE(CloseSound);
		}
	}
}

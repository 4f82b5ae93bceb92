/*
 * Base for panel content with open and close hooks; closing completes the owning event item when
 * that item needs content completion.
 */
using UnityEngine;

public class EscapeContent : MonoBehaviour {
	public string CompletedKey;
	public bool HideCloseButton;
	public int CoinToUnlock;
	public Panel Parent;
	public EventItem Owner;
	public string LocalizeKey;

	public virtual void OnCreate() { }


	public virtual void OnClosed() {
		if (Owner != null) {
			if (Owner.IsNeedContentComplete) {
				Owner.CompletedByContent();
			}
		}
	}
}

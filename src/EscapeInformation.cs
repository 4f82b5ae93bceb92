/*
 * Information content. Closing starts every event in OnCompleteStarts, then runs the base
 * completion, an optional close sound and an optional save of CompletedKey. GetItem hides the
 * pressed button and opens InnerItem's detail panel.
 */
using UnityEngine;

public class EscapeInformation : EscapeContent {
	public EventItem[] OnCompleteStarts;
	
	public EscapeItem InnerItem;

	public string CloseSound;

	public bool SaveByClose;

	public virtual void OnClosed() {
		foreach (EventItem item in OnCompleteStarts) {
			item.EventStart();
		}

		base.OnClosed();
		if (!string.IsNullOrEmpty(CloseSound)) {
			GameManager.Sound.PlaySE(CloseSound);
		}

		if (SaveByClose) {
			PlayerPrefs.SetInt(CompletedKey, 1);
			PlayerPrefs.Save();
		}
	}

	public virtual void GetItem(Button button) {
		button.gameObject.SetActive(false);
		EscapeGameController.Instance.CallItemDetailPanel(InnerItem);
	}

	public virtual void Unlock() { }

}

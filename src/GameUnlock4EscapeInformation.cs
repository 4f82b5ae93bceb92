/*
 * Unlock purchase prompt: OnCreate stores itself in the static Instance, Yes requests the "unlock"
 * purchase, and No hides the panel and unlocks the chapter.
 */
using UnityEngine;

public class GameUnlock4EscapeInformation : EscapeInformation {
	public static GameUnlock4EscapeInformation Instance;

	public override void OnCreate() {
		base.OnCreate();
		Instance = this;
	}

	public void Yes() {
		Native.RequestPurchase("unlock");
	}

	public void No() {
		((DetailPanel)Parent).Hide();
		EscapeGameController.Instance.CurrentChapter.UnLock();
	}
}

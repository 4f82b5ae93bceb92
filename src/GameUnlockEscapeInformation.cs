/*
 * Unlock purchase prompt: OnCreate stores itself in the static Instance, Yes requests the "unlock"
 * purchase, and No hides the panel and unlocks the chapter.
 */
using UnityEngine;

public class GameUnlockEscapeInformation : EscapeInformation {
	public static GameUnlockEscapeInformation Instance;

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

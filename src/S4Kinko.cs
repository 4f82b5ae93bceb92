/*
 * Four-digit lock. Each number change compares the joined digits with Answer. A match disables the
 * buttons, unlocks an achievement and runs the opening effect, which saves "S4PasswordBox" and
 * after one second swaps Password for Open. A purchased Unlock runs the same effect, OnCreate
 * restores the open state, and closing only completes once item_piece is held.
 */
using UnityEngine;
using System.Collections;

public class S4Kinko : EscapeInformation {
	public string Answer;
	public NumberButton[] Numbers;
	public GameObject Password;
	public GameObject Open;
	public EventItem OnCompleteStart;
	public GameObject ColliderObject;
	public GameObject EventColliderObject;

	public string item_piece = "item_piece";

	public void OnValueChanged() {
		// Each Number's string is joined in order, so 1, 0, 2, 5 gives "1025".
		if (Answer == Numbers[0].Number.ToString() + Numbers[1].Number.ToString() + Numbers[2].Number.ToString() + Numbers[3].Number.ToString()) {
			Numbers[0].collider.enabled = false;
			Numbers[1].collider.enabled = false;
			Numbers[2].collider.enabled = false;
			Numbers[3].collider.enabled = false;
			StartCoroutine(EffectCoroutine());
			Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_S4_PASSWORD");
		}
	}

	IEnumerator EffectCoroutine() {
		PlayerPrefs.SetInt("S4PasswordBox", 1);
		PlayerPrefs.Save();
		// SendMessage calls Start on every component of the owner's object that defines it.
		Owner.SendMessage("Start");
		((DetailPanel)Parent).SetUnlockButton(false);

		yield return new WaitForSeconds(1);

		GameManager.Sound.PlaySE(Sounds.se_keyopen);

		Password.SetActive(false);
		Open.SetActive(true);
	}

	public override void GetItem(Button button) {
		base.GetItem(button);
		ColliderObject.SetActive(false);
		EventColliderObject.SetActive(false);
		OnCompleteStart.EventStart();
	}

	public override void OnCreate() {
		base.OnCreate();
		if (PlayerPrefs.GetInt("S4PasswordBox", 0) == 1) {
			Password.SetActive(false);
			Open.SetActive(true);
			((DetailPanel)Parent).SetUnlockButton(false);
		} else {
			Password.SetActive(true);
			Open.SetActive(false);
		}
	}

	public override void OnClosed() {
		if (ItemController.Instance.Contains(item_piece)) {
			base.OnClosed();
		}
	}

	public override void Unlock() {
		StartCoroutine(EffectCoroutine());
		Track.OnPurchase("s4password", 1, 10);
	}
}

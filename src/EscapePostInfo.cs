/*
 * Content with three stages. The first tap swaps Step1 and Step2. When CanShowFace is set, that
 * tap also starts a timed sequence that moves Girl and plays sounds and hearts, then shows Step3,
 * marks Completed and hides the panel. Closing only takes effect once that sequence has completed
 * or when no sequence applies.
 */
using UnityEngine;
using System.Collections;

public class EscapePostInfo : EscapeInformation {
	public GameObject Step1;
	public GameObject Step2;
	public GameObject Step3;

	public int TouchCount;

	public bool Completed;

	public bool CanShowFace;
	public GameObject Hidden;
	public GameObject Girl;
	public float DelayShowFace = 7.0f;
	public float DelayShowShadow = 2.0f;

	public void OnTouch() {
		// Only the first tap acts; TouchCount is then 1, so the face check depends only on
		// CanShowFace.
		if (TouchCount < 1) {
			Step1.SetActive(!Step1.activeInHierarchy);
			Step2.SetActive(!Step2.activeInHierarchy);
			GameManager.Sound.PlaySE( Sounds.se_post_open );
			TouchCount++;

			if (CanShowFace && TouchCount >= 1) {
				StartCoroutine(ShowFace());
			}
		}
	}

	IEnumerator ShowFace() {
		if (!Completed) {
			// With the defaults, the shock comes 10 seconds after the tap (2 + 1 + 7) and the
			// panel hides 2 seconds later.
			yield return new WaitForSeconds(DelayShowShadow);

			iTween.MoveTo(Girl.gameObject, iTween.Hash("x", -500, "easetype", iTween.EaseType.linear, "time", 1));
			GameManager.Sound.PlaySE(Sounds.se_ghost);

			yield return new WaitForSeconds(1);

			Singleton<EffectController>.Instance.ShowHeartEffect(0.8f, 7);
			yield return new WaitForSeconds(DelayShowFace);

			GameManager.Sound.PlaySE(Sounds.se_shock);
			GameManager.Sound.Vibrate();
			iTween.ShakePosition(GameManager.Display.UICamera.gameObject, iTween.Hash("amount", new Vector3(20, 20, 0), "time", 0.5));
			Step1.SetActive(false);
			Step2.SetActive(false);
			Step3.SetActive(true);
			Completed = true;
			yield return new WaitForSeconds(2f);
			Singleton<EffectController>.Instance.ShowHeartEffect(0.5f, 10);
			Parent.Hide();
		}
	}

	private void Awake() {
		Completed = false;
		Step1.SetActive(true);
		Step2.SetActive(false);
		Step3.SetActive(false);
	}

	public override void OnClosed() {
		if (Completed || !CanShowFace) {
			base.OnClosed();
			Hidden.SetActive(false);
			// Completes the owner only if neither base.OnClosed nor the owner itself already did.
			if (Owner != null && !Owner.IsCompleted) {
				Owner.CompletedByContent();
			}
		}
	}
}

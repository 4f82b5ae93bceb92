/*
 * Two detail-panel contents for a chapter: a paper that switches from a normal to a bloodied look,
 * and a phone call scene. Both store their progress as a PlayerPrefs flag under CompletedKey. The
 * paper reads that flag on creation, so the bloodied state survives reopening the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class S4MotherPaperEscapeInformation : EscapeInformation {
    public GameObject Normal;
    public GameObject Blood;
    public override void OnCreate() {
 base.OnCreate();
 // GetInt returns 0 for a missing key, so a first visit shows the normal version.
 if (PlayerPrefs.GetInt(CompletedKey) == 0) {
   Normal.SetActive(true);
   Blood.SetActive(false);
 } else {
   Normal.SetActive(false);
   Blood.SetActive(true);
 }
    }
    public void ShowBlood() {
 // The flag is saved before the objects are swapped, so any later OnCreate shows the bloodied
 // version.
 PlayerPrefs.SetInt(CompletedKey, 1);
 PlayerPrefs.Save();
 Singleton<AchivementController>.Instance.Unlock ("YOUR_ACHIEVEMENT_ID_BLOOD");
 Normal.SetActive (false);
 Blood.SetActive (true);
 GameManager.Sound.PlaySE(Sounds.se_blad);
 iTween.ShakeRotation (GameManager.Display.UICamera.gameObject, iTween.Hash ("amount", Vector3.forward * 2f, "time", 0.3f, "easetype", iTween.EaseType.linear));
    }
}
public class S4PhoneEscapeInformation : EscapeInformation {
    public GameObject Calling;
    public GameObject Talking;
    public GameObject Broken;
    public int BrokenCount;
    public int CurrentTouchCount;
    public GameObject OffSound;
    public tk2dBaseSprite Face;
    public GameObject Hibi2;
     public void OnTouchTalk() {
   this.Calling.SetActive (false);
   this.Talking.SetActive (true);
   this.StartCoroutine (this.PlaySe ());
    }
    private IEnumerator PlaySe() {
 // The call plays for 13 seconds, then the face fades. The 0.5 second wait matches the fade
 // length, so the panel closes only after the face has vanished.
 yield return new WaitForSeconds (13);
 Face.ColorTo(new Color(1, 1, 1, 0), 0.5f);
 OffSound.SetActive (true);
 yield return new WaitForSeconds(0.5f);
 Face.gameObject.SetActive(false);
 Parent.Hide ();
    }
    public void OnTouchCancel() {
   CurrentTouchCount++;
   // This is an equality test, so the break triggers once: with BrokenCount 3, the third cancel
   // tap shows Broken and later taps change nothing.
   if (BrokenCount == CurrentTouchCount) {
     this.Broken.SetActive (true);
     GameManager.Sound.PlaySE (Sounds.se_hibi);
    PlayerPrefs.SetInt(CompletedKey, 1);
    PlayerPrefs.Save();
   }
    }
    public override void OnCreate() {
 base.OnCreate();
 this.Calling.SetActive (true);
 this.Talking.SetActive (false);
 EscapeGameController.Instance.CurrentChapter.Audio.Stop ();
  if (!GameManager.Sound.IsSEEnabled) {
      // Passing true also collects AudioSources on inactive children, so sounds in the talking
      // view stay muted once it is activated.
      AudioSource[] sources = GetComponentsInChildren<AudioSource>(true);
      foreach (AudioSource source in sources) {
        source.enabled = false;
      }
  }
 GameManager.Sound.Vibrate ();
    }
    public override void OnClosed() {
 base.OnClosed();
 Singleton<EffectController>.Instance.ShowHeartEffect(0.7f, 5);
 if (GameManager.Sound.IsBGMEnabled) {
   EscapeGameController.Instance.CurrentChapter.Audio.Play();
 }
    }
    public void Bili() {
 // activeInHierarchy is also false while a parent is inactive, in which case the guard lets this
 // step run again.
 if (!Hibi2.activeInHierarchy) {
   Hibi2.SetActive(true);
   GameManager.Sound.PlaySE (Sounds.se_hibi);
    PlayerPrefs.SetInt(CompletedKey+"2", 1);
    PlayerPrefs.Save();
 }
    }
}

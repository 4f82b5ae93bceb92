/*
 * A touch event that fades a ghost in with a looping sound when started, and fades both out when
 * touched. EventStart runs a one-second fade and volume ramp. Its completion callback sets
 * IsCompleting and enables the collider, and Complete acts only after that, running the reverse
 * ramp and hiding the ghost at the end.
 */
using UnityEngine;
using System.Linq;
public class GhostTouchEventItem : TouchEventItem{
    public MeshRenderer Ghost;
    public GameObject ColliderObject;
    public AudioSource audioSource;
    public override void EventStart() {
 base.EventStart();
 if (!GameManager.Sound.IsSEEnabled) {
   this.audioSource.enabled = false;
     }
 this.audioSource.loop = true;
 Ghost.SetColor(new Color(1,1,1,0));
 Ghost.gameObject.SetActive(true);
 Ghost.ColorTo(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 1);
 iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "easetype", iTween.EaseType.linear, "onupdate", "OnupdateValue", "oncomplete", "OnShowCompleted", "time", 1));
    }
    void OnShowCompleted() {
 IsCompleting = true;
 ColliderObject.SetActive (true);
    }
    private void OnupdateValue(float v) {
 // Both ValueTo tweens call this, so the volume follows the fade from 0 to 1 and back.
 this.audioSource.volume = v;
    }
    public override void Complete() {
 if (IsCompleting) {
   base.Complete();
   Ghost.ColorTo(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 1);
   if (!string.IsNullOrEmpty (this.UnlockAchivement)) {
     Singleton<AchivementController>.Instance.Unlock (this.UnlockAchivement);
   }
   if (!string.IsNullOrEmpty (this.CompletedKey)) {
     PlayerPrefs.SetInt(CompletedKey, 1);
      PlayerPrefs.Save();
   }
   ColliderObject.SetActive (false);
   iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "easetype", iTween.EaseType.linear, "onupdate", "OnupdateValue", "oncomplete", "OnHideCompleted", "time", 1));
 }
    }
    void OnHideCompleted() {
 Ghost.gameObject.SetActive (false);
    }
}

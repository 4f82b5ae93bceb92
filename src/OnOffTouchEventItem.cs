/*
 * A two-state toggle that shows the On objects and hides the Off objects, or the reverse. It
 * restores IsOn from saved data in Awake and saves it after each touch.
 */
using UnityEngine;
public class OnOffTouchEventItem : TouchEventItem {
    public GameObject[] Off;
    public GameObject[] On;
    public bool IsOn; 
    public float OnIntensity = 1f;
    public float OffIntensity;
    public string OnSound;
    public string OffSound;
    void Awake() {
 IsOn = this.GetData<bool>(SaveKey+"IsOn",IsOn);
 foreach (GameObject off in this.Off) {
   off.SetActive(!IsOn);
 }
 foreach (GameObject on in this.On) {
   on.SetActive(IsOn);
 }
    }
    public override void OnTouch(GameObject gameObject) {
 // The touch sound plays first, followed by the sound for the new state.
 GameManager.Sound.PlaySE(TouchSound);
 if (IsOn) {
   IsOn = false;
   foreach (GameObject off in this.Off) {
     off.SetActive(!IsOn);
   }
   foreach (GameObject on in this.On) {
     on.SetActive(IsOn);
   }
   GameManager.Sound.PlaySE(OffSound);
 } else {
    IsOn = true;
   foreach (GameObject off in this.Off) {
     off.SetActive(!IsOn);
   }
   foreach (GameObject on in this.On) {
     on.SetActive(IsOn);
   }
   GameManager.Sound.PlaySE(OnSound);
 }

 SetData(SaveKey+"IsOn", IsOn);
 SaveData();
    }
}

/*
 * A light switch that toggles a LightController between two intensities, restores its on state
 * from saved data, and completes the event each time it turns on. The collider object is active
 * only while the light is off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LightOnOffTouchEventItem : TouchEventItem {
    public LightController lightController;
    public GameObject LightCollider;
    public GameObject LightObject;
    public bool IsOn; 
    public float OnIntensity = 1f;
    public float OffIntensity;
    public GameObject LightSwitch;
    void Awake() {
 IsOn = this.GetData<bool>(SaveKey+"IsOn",IsOn);
 LightCollider.SetActive(!IsOn);
    if (LightObject != null) {
     LightObject.SetActive (IsOn);
    }
    }
    public override void OnTouch(GameObject gameObject) {
 GameManager.Sound.PlaySE(TouchSound);
 if (IsOn) {
   IsOn = false;
  lightController.SetIntensity(OffIntensity);
   LightCollider.SetActive (true);
   if (LightObject != null) {
     LightObject.SetActive (false);
   }
 } else {
    IsOn = true;
        lightController.SetIntensity(OnIntensity);
   LightCollider.SetActive (false);
   if (LightObject != null) {
    LightObject.SetActive (true);
   }
  // Range(0, 100) returns 0 to 99, so 5 of the 100 values, a 5 percent chance, show the hand
  // effect.
  if (UnityEngine.Random.Range (0, 100) < 5) {
    Singleton<EffectController>.Instance.ShowHandEffect ();
   }
 }
 SetData(SaveKey+"IsOn", IsOn);
 SaveData();
 OnChange(IsOn);
    }
    public virtual void OnChange(bool ison) {
        if (ison) {
            Complete();
        }
    }
    public void Off() {
        if (IsOn) {
            // The light is turned off by replaying a touch, so the sound, collider, save and
            // OnChange steps match a real touch.
            this.OnTouch(LightSwitch);
        }
    }
    public IEnumerator OnLight() {
        // Five off-on cycles of 0.1 seconds each, 0.5 seconds in all, ending at OnIntensity.
        for (int i = 0; i < 5; i++) {
            lightController.light.intensity = this.OffIntensity;
            yield return new WaitForSeconds(0.05f);
            lightController.light.intensity = OnIntensity;
            yield return new WaitForSeconds(0.05f);
        }
    }
}

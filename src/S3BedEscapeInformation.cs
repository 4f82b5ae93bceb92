/*
 * Bed detail content with a coin and a ghost scare. Taking the coin triggers the scare after a
 * second and sets the completed flag. After that, each later opening has a 1 in 10 chance of
 * repeating the scare with the coin hidden. Heed marks a scare so that the ghost fades out a
 * second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class S3BedEscapeInformation : EscapeInformation {
    public MeshRenderer Ghost;
    public GameObject Coin;
    public bool Heed;
    public override void OnCreate() {
 base.OnCreate();
 // With ints, Range(0, 10) returns 0 to 9, so the scare needs a 0 (a 10 percent chance) and a
 // prior coin pickup.
 if (UnityEngine.Random.Range(0,10) == 0 && PlayerPrefs.GetInt(CompletedKey) == 1) {
   Ghost.SetColor(new Color(1,1,1,1));
   Ghost.gameObject.SetActive(true);
   GameManager.Sound.PlaySE(Sounds.se_shock);
   GameManager.Sound.Vibrate();
   Singleton<EffectController>.Instance.ShowHeartEffect(0.5f,5);
   Coin.SetActive(false);
   Heed = true;
   iTween.ShakePosition(GameManager.Display.UICamera.gameObject, iTween.Hash("amount", new Vector3(20, 20, 0), "time", 0.5f));
    if (PlayerPrefs.GetInt(CompletedKey, 0) == 1) {
      Singleton<AchivementController>.Instance.Unlock("YOUR_ACHIEVEMENT_ID_BED");
    }
    PlayerPrefs.SetInt(CompletedKey, 1);
    PlayerPrefs.Save();
 } else {
   Ghost.gameObject.SetActive(false);
   Coin.SetActive(true);
   }
    }
    private void Start() {
 // Only a scare shown before Start runs schedules the fade here. GetCoinC runs its own fade.
 if (Heed) {
   this.StartCoroutine (H ());
 }
    }
    IEnumerator H() { 
 yield return new WaitForSeconds (1);
 Ghost.ColorTo(Color.white, new Color(1, 1, 1, 0), 1);
    }
    public void GetCoin() {
 this.StartCoroutine (GetCoinC ());
    }
    IEnumerator GetCoinC() {
 yield return new WaitForSeconds (1);
   Ghost.SetColor(new Color(1,1,1,1));
 Ghost.gameObject.SetActive (true);
   GameManager.Sound.PlaySE(Sounds.se_shock);
   GameManager.Sound.Vibrate();
   Singleton<EffectController>.Instance.ShowHeartEffect(0.5f,5);
   Coin.SetActive(false);
   Heed = true;
   iTween.ShakePosition(GameManager.Display.UICamera.gameObject, iTween.Hash("amount", new Vector3(20, 20, 0), "time", 0.5f));
   PlayerPrefs.SetInt(CompletedKey, 1);
   PlayerPrefs.Save();
   yield return this.StartCoroutine (H ());
    }
}

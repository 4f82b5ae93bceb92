/*
 * Detail content for a door. It opens with the bar item and stays open through a PlayerPrefs flag,
 * and its buttons appear only after the S52Paper flag is set. GoTop closes the panel and jumps to
 * chapter index 10 behind a fade.
 */
using UnityEngine;
public class S32TopDoorEscapeInformation : EscapeInformation {
    public GameObject Open;
    public GameObject Close;
    public GameObject Buttons;
    public int Count;
    public override void OnCreate() {
 base.OnCreate();
 if (PlayerPrefs.GetInt ("S32TopDoorEscapeInformation", 0) == 1) {
   Open.SetActive (true);
   Close.SetActive (false);
 } else {
   Open.SetActive (false);
   Close.SetActive (true);
 }
 if (PlayerPrefs.GetInt ("S52Paper", 0) == 0) {
   Buttons.SetActive (false);
 } else {
   Buttons.SetActive (true);
 }
    }
    public void GetOpen(Button button) {
 // The selected item is consumed only on success. Any other item shows a description instead.
 if (ItemController.Instance.CurrentItem == "item_bar") {
   Open.SetActive (true);
   Close.SetActive (false);
   PlayerPrefs.SetInt ("S32TopDoorEscapeInformation", 1);
   ItemController.Instance.UseItem ();
   GameManager.Sound.PlaySE (Sounds.se_tobira);
 } else {
   ((DetailPanel)this.Parent).Show("desc_s3oshiire2");
 }
    }
    public void GoTop() {
 Singleton<GUIGroup>.Instance.Fade (delegate {
   GameManager.Sound.PlaySE (Sounds.se_yane);
   Destroy (gameObject);
   Parent.Hide();
   EscapeGameController.Instance.GotoChapter (10);
 }, delegate {
 });
    }
}

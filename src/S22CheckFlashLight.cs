/*
 * Completes once the chapter camera has stayed inside CheckRect for NeedTime seconds while the
 * flashlight is active. A face animation then plays before completion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class S22CheckFlashLight : EventItem {
    public Rect CheckRect;
    public float NeedTime;
    public float CurrentTime;
    public GameObject Face;
    public MeshFilter FaceMesh;
    public GameObject FlashLight;
    void LateUpdate() {
        if (!this.IsCompleted && !this.IsCompleting) {
            if (FlashLight.activeInHierarchy) {
                var p = Chapter.chapterCamera.gameObject.transform.position;
                // The bounds use the rect fields directly: x and y are the lower limits, and width
                // and height are the upper limits.
                if (p.y > CheckRect.y && CheckRect.height > p.y && p.x > CheckRect.x && p.x < CheckRect.width) {
                    CurrentTime += Time.deltaTime;
                } else {
                    // Leaving the area restarts the count. While the flashlight is inactive, the
                    // count is kept.
                    CurrentTime = 0;
                }
                if (CurrentTime >= NeedTime) {
                    IsCompleting = true;
                    StartCoroutine(StartEffect());
                }
            }
        }
    }
    public  IEnumerator StartEffect() {
        GameManager.Sound.PlaySE(Sounds.se_kioku2);
        PlayerPrefs.SetInt(CompletedKey, 1);
        PlayerPrefs.Save();
        iTween.MoveTo(Face, iTween.Hash("y", 100, "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(2f);
        FaceMesh.ColorTo(new Color(1, 1, 1, 0), 2f);
        // IsCompleting is cleared first because Complete returns early for a one-shot item that is
        // still completing.
        IsCompleting = false;
        this.Complete();
    }
}

/*
 * On completion, spawns an explosion at the bird that removes itself after a second, shakes the
 * chapter camera and shows a heart effect.
 */
using UnityEngine;
public class S1BirdBombTouchEventItem : TouchEventItem {
    public GameObject BombPrefab;
    public Transform Bird;
    public override void Complete() {
 base.Complete();
    GameManager.Sound.PlaySE(Sounds.se_bomb);
 GameObject bomb = GameManager.Instantiate(this.BombPrefab);
 // Parenting to the bird with a zero local position places the bomb on it. Reparenting keeps that
 // world position while detaching the bomb from the bird.
 bomb.transform.parent = Bird;
 bomb.transform.localPosition = Vector3.zero;
 bomb.transform.parent = this.transform;
 Destroy (bomb, 1);
    iTween.ShakeRotation (Chapter.chapterCamera.gameObject, iTween.Hash ("amount", Vector3.forward * 2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
    Singleton<EffectController>.Instance.ShowHeartEffect(0.8f,5);
    }
}

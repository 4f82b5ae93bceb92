/*
 * On completion, plays a sound and moves to the next chapter behind a screen fade.
 */
using UnityEngine;
// deguti
public class S1EnterDoorEventItem : TouchEventItem {
    public override void Complete() {
        base.Complete();
    GameManager.Sound.PlaySE(Sounds.se_ashioto);
        Singleton<GUIGroup>.Instance.Fade(() => {
            EscapeGameController.Instance.NextChapter();
        }, () => { });
    }
}

/*
 * Behaves like a plain next-chapter door, plus a static Instance set during Initialize so other
 * code can reach this door. When several exist, the last one initialized is kept.
 */
using UnityEngine;
public class S1EnterDoorEventItemUnlock : TouchEventItem {
    public GameObject TouchObjectLink;
    public static S1EnterDoorEventItemUnlock Instance;
    public override void Initialize() {
 base.Initialize();
 Instance = this;
    }
    public override void OnTouch(GameObject gameObject) {
        base.OnTouch(gameObject);
    }
    public override void Complete() {
        base.Complete();
    GameManager.Sound.PlaySE(Sounds.se_ashioto);
        Singleton<GUIGroup>.Instance.Fade(() => {
            EscapeGameController.Instance.NextChapter();
        }, () => { });
    }
}

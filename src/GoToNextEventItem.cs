/*
 * Moves to the next chapter behind a fade on touch. IsCompleting, set by base.Complete, blocks a
 * second advance.
 */
using UnityEngine;
public class GotoNextEventItem : TouchEventItem {
    public override void Complete() {
        if (!IsCompleting) {
            base.Complete();
            Singleton<GUIGroup>.Instance.Fade(() => {
                EscapeGameController.Instance.NextChapter();
            }, () => { });
        }
    }
}

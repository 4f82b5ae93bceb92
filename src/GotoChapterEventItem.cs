/*
 * Jumps to the chapter at Index behind a fade on touch. IsCompleting guards against repeated
 * touches.
 */
using UnityEngine;
public class GotoChapterEventItem : TouchEventItem {
    public int Index;
    public override void Complete() {
        if (!IsCompleting) {
            base.Complete();
            Singleton<GUIGroup>.Instance.Fade(() => {
                EscapeGameController.Instance.GotoChapter(Index);
            }, () => { });
        }
    }
}

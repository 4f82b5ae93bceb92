/*
 * Moves to the next chapter on touch only if CheckItem is empty or held. Otherwise the touch does
 * nothing.
 */
using UnityEngine;
using System.Linq;
public class S2EnterFloorEventItem : TouchEventItem {
    public string CheckItem;
    public override void Complete() {
        if (string.IsNullOrEmpty(CheckItem) || ItemController.Instance.Contains(CheckItem)) {
            base.Complete();
            Singleton<GUIGroup>.Instance.Fade(() => {
                EscapeGameController.Instance.NextChapter();
            }, () => { });
        }
    }
}

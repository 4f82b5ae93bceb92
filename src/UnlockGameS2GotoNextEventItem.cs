/*
 * Touch event that registers itself as the static Instance in Initialize. On Complete it always
 * unlocks the chapter, but runs the base completion and the fade to EscapeGameController's next
 * chapter only while IsCompleting is false.
 */
using UnityEngine;

public class UnlockGameS2GotoNextEventItem : TouchEventItem
{
    public GameObject TouchObjectLink;

    public static UnlockGameS2GotoNextEventItem Instance;

    /// <summary>
    /// 是否在进行解锁动作
    /// </summary>
    public bool IsUnlocking;

    public GameUnlockEscapeInformation Information;

    public override void Initialize()
    {
        base.Initialize();
        Instance = this;
    }

    public override void OnTouch(GameObject gameObject)
    {
        base.OnTouch(gameObject);
    }

    public override void Complete()
    {
        Chapter.UnLock();
        if (!IsCompleting)
        {
            base.Complete();
            Singleton<GUIGroup>.Instance.Fade(delegate
            {
                EscapeGameController.Instance.NextChapter();
            }, delegate
            {
                
            });
        }
    }
}

/*
 * Tap-driven event. CheckTouch reads the mouse state and turns a short press and release on this
 * object or a child into an OnTouch call. OnTouch counts valid taps. When the count reaches
 * TouchCount, it consumes any required item and completes the event. It also plays touch feedback
 * and shows touch or completion text.
 */
using UnityEngine;

public class TouchEventItem : EventItem {

    /// <summary>
    /// 触发的物品
    /// </summary>
    public string NeedItem;

    /// <summary>
    /// 触摸次数
    /// </summary>
    public int TouchCount;

    public TouchPunchScaleEffect Effect;

    /// <summary>
    /// 触摸音效
    /// </summary>
    public string TouchSound;

    /// <summary>
    /// 当前触摸次数
    /// </summary>
    public int CurrentCount;

    /// <summary>
    /// 触摸提示
    /// </summary>
    public string TouchText;

    public string CompleteText;

    public override EventTypes Type
    {
        get { return EventTypes.Touch; }
    }

    private Vector3 touchPosition;
    private GameObject touchObject;

    public void CheckTouch()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Chapter.chapterCamera.GameCamera.ScreenPointToRay(Input.mousePosition);
            touchPosition = Input.mousePosition;
            RaycastHit hit;
            // The ray is limited by the chapter camera's culling mask, and IsChildOf also accepts
            // this transform itself.
            if (Physics.Raycast(ray, out hit, float.MaxValue, Chapter.chapterCamera.GameCamera.cullingMask))
            {
                if (hit.collider.gameObject.transform.IsChildOf(this.transform))
                {
                    touchObject = hit.collider.gameObject;
                }
            }
        }

        if (Input.GetMouseButton(0))
        {
            // Moving more than 10 pixels from the press point turns it into a drag and cancels the
            // tap.
            if (Vector3.Distance(Input.mousePosition, touchPosition) > 10)//the cancle
            {
                touchObject = null;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (touchObject != null)
            {
                OnTouch(touchObject);
                touchObject = null;
            }
        }
    }

    public override void Initialize()
    {
        base.Initialize();
        CurrentCount = 0;
    }

    /// <summary>
    /// 被touch在执行的方法
    /// </summary>
    public virtual void OnTouch(GameObject gameObject)
    {
        // A tap counts only when no item is needed or that item is equipped; with TouchCount 3 the
        // third counted tap completes, while wrong-item taps still give sound and text without
        // counting.
        if (string.IsNullOrEmpty(NeedItem)
            || NeedItem == ItemController.Instance.CurrentItem)//物品为空或则被触摸物品正确
        {
            CurrentCount++;
            if (CurrentCount >= TouchCount)
            {
                if (!string.IsNullOrEmpty(NeedItem))
                {
                    // NeedItem is cleared before UseItem removes the equipped item, so later taps
                    // no longer require it.
                    NeedItem = null;
                    ItemController.Instance.UseItem();
                }
                Complete();//符合条件完成
            }
        }

        if (!IsCompleted)
        {
            GameManager.Sound.PlaySE(TouchSound);
            if (Effect != null)
            {
                Effect.Excute();
            }
        }

        if (!IsCompleted)
        {
            Singleton<GUIGroup>.Instance.Text.Show(this.TouchText);
        }
        else
        {
            Singleton<GUIGroup>.Instance.Text.Show(this.CompleteText);
        }
    }
}

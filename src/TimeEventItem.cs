/*
 * Time-type event whose EventStart runs the base start logic and then stamps StartTime with the
 * chapter's current PlayTime.
 */
using UnityEngine;

public class TimeEventItem : EventItem {

    /// <summary>
    /// 等待时间
    /// </summary>
    public float Time;

    /// <summary>
    /// 开始时间
    /// </summary>
    public float StartTime;

    public override EventTypes Type
    {
        get { return EventTypes.Time; }
    }

    public override void EventStart()
    {
        base.EventStart();
        StartTime = Chapter.PlayTime;
    }
}

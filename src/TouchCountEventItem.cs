/*
 * Touch-count event that calls Excute whenever CheckTouch receives a count at or above
 * ExcuteTouchCount.
 */
using UnityEngine;

public class TouchCountEventItem : EventItem {

	/// <summary>
	/// 达到触发事件的触摸数量
	/// </summary>
	public int ExcuteTouchCount;
	
	public override EventTypes Type
	{
		get { return EventTypes.TouchCount; }
	}
	
	public void CheckTouch(int count)
	{
		if (count >= this.ExcuteTouchCount)
		{
			this.Excute();
		}
	}
}

using UnityEngine;

// Completes once every CheckItems entry is completed, then beats a heart until PlayHeart is cleared.
// LateUpdate, since an Update here would hide EventItem's.
public class S6CheckAllEventItem : EventItem
{
	public EventItem[] CheckItems;
	public bool PlayHeart;
	public float HeartSpace = 0.5f;

	float time;

	void LateUpdate()
	{
		if (!IsCompleted && !IsCompleting)
		{
			bool all = true;
			foreach (EventItem item in CheckItems)
			{
				if (item != null && !item.IsCompleted)
					all = false;
			}
			if (all)
			{
				PlayHeart = true;
				Complete();
			}
		}
		if (PlayHeart)
		{
			time += Time.deltaTime;
			if (HeartSpace <= time)
			{
				time = 0;
				GameManager.Sound.PlaySE(Sounds.se_heart);
			}
		}
	}
}

/*
 * Shows Current as Bar's x scale; for example, 30 of Max 100 gives 0.3, and Max 0 gives 0.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	public Transform Bar;
	public int Max = 100;

	[SerializeField]
	int current;

	public int Current
	{
		get { return current; }
		set
		{
			current = Mathf.Clamp(value, 0, Max);
			if (Bar != null)
			{
				Vector3 s = Bar.localScale;
				s.x = Max > 0 ? (float)current / Max : 0f;
				Bar.localScale = s;
			}
		}
	}
}

/*
 * Excute punches the object's scale by Amount over Duration seconds.
 */
using UnityEngine;

public class TouchPunchScaleEffect : MonoBehaviour
{
	public Vector3 Amount = new Vector3(0.2f, 0.2f, 0f);
	public float Duration = 0.5f;

	public void Excute()
	{
		iTween.PunchScale(gameObject, Amount, Duration);
	}
}

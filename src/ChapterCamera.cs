using UnityEngine;

// Marks a chapter's room camera; MapController pans it.
public class ChapterCamera : MonoBehaviour
{
	public Camera GameCamera;

	void Awake()
	{
		if (GameCamera == null)
			GameCamera = GetComponent<Camera>();
	}
}

using UnityEngine;

// Marks a chapter's room camera; MapController pans it.
public class ChapterCamera : MonoBehaviour
{
	public Camera GameCamera;
}

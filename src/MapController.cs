using UnityEngine;

// Drags the chapter camera around the room. Range holds the minimum in x/y and the maximum in
// width/height, as InnerRoom does.
public class MapController : MonoBehaviour
{
	public bool IsLock;
	public Rect Range;

	bool dragging;
	Vector3 pressPosition;
	Vector3 cameraPosition;

	void Update()
	{
		ChapterController chapter = GetComponent<ChapterController>();
		if (IsLock || chapter == null || chapter.chapterCamera == null)
		{
			dragging = false;
			return;
		}
		Transform cameraTransform = chapter.chapterCamera.transform;
		Camera cam = chapter.chapterCamera.GameCamera;
		if (Input.GetMouseButtonDown(0))
		{
			// Presses on the UI are not drags, as in ChapterController.
			Camera ui = GameManager.Display.UICamera;
			RaycastHit hit;
			dragging = !Physics.Raycast(ui.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue, ui.cullingMask);
			pressPosition = Input.mousePosition;
			cameraPosition = cameraTransform.position;
		}
		if (dragging && Input.GetMouseButton(0))
		{
			// Both points through the current camera, so the delta is the pointer's own world move.
			Vector3 move = cam.ScreenToWorldPoint(Input.mousePosition) - cam.ScreenToWorldPoint(pressPosition);
			Vector3 p = cameraPosition - move;
			p.x = Mathf.Clamp(p.x, Range.x, Range.width);
			p.y = Mathf.Clamp(p.y, Range.y, Range.height);
			p.z = cameraPosition.z;
			cameraTransform.position = p;
		}
		if (Input.GetMouseButtonUp(0))
			dragging = false;
	}
}

/*
 * Appends a LineRenderer vertex for each LineUpdate point, skipping points nearer than PointSpace
 * to the last kept one.
 */
using UnityEngine;

// One pen stroke of the memo paper.
[RequireComponent(typeof(LineRenderer))]
public class LineRendererTest : MonoBehaviour
{
	public MemoPaper Paper;
	public float PointSpace = 5f;

	int count;
	Vector3 last;

	public void LineUpdate(Vector3 worldPoint)
	{
		// Spacing ignores z because of the Vector2 conversion, and the first point always passes.
		if (count > 0 && Vector2.Distance(worldPoint, last) < PointSpace)
			return;
		last = worldPoint;
		count++;
		LineRenderer line = GetComponent<LineRenderer>();
		line.SetVertexCount(count);
		line.SetPosition(count - 1, new Vector3(worldPoint.x, worldPoint.y, transform.position.z));
	}
}

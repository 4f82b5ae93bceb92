/*
 * Keeps an editable list of line points and mirrors it into the LineRenderer on the same object
 * while the editor is not in play mode. Dragging with the left mouse button adds a point each time
 * the cursor has moved more than PointSpace from the last stored point. Play mode removes the
 * component at Start.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 編集可能なLineRendererです
/// </summary>
[RequireComponent(typeof(LineRenderer))]
[ExecuteInEditMode]
public class AccessibleLineRenderer : MonoBehaviour
{   
    public bool ShowHandle;

    public List<Vector3> vertices;

	public int PointSpace = 10;

    public object EditorObject;

    void Start()
    {
        // In play mode only this component is destroyed; the LineRenderer component stays on the
        // object.
        if (Application.isPlaying)
        {
            Destroy(this);
        }
    }
    
	public void SetPosition(int index,Vector3 position)
	{
        // Syncs the renderer's vertex count to the list first, so the write below lands on a valid
        // renderer index. The index must already exist in vertices.
        UpdateVertexCount();
        vertices[index] = position;
		GetComponent<LineRenderer>().SetPosition(index, position);
    }

    public void UpdateVertexCount()
    {
        GetComponent<LineRenderer>().SetVertexCount(vertices.Count);
    }

    public Vector3 GetPosition(int index)
    {
        return vertices[index];
	}
	
	public List<Vector3> Positions
	{
		get { return vertices; }
	}
    void OnGUI()
    {
        // Dragging only extends a line that already has at least two points.
        if (Positions.Count > 1 && Input.GetMouseButton (0))
        {
            Vector3 lastPosition = Positions[Positions.Count - 1];
            Vector3 cursor = Camera.main.ScreenToWorldPoint((Vector3)Event.current.mousePosition);
            // Negates y of the converted point, since Event.mousePosition measures y downward from
            // the top of the screen.
            cursor.y *= -1;
            // SetPosition stores the point relative to the transform in both the list and the
            // renderer, so the cursor is measured relative to the transform too.
            if( Vector2.Distance((Vector2)lastPosition, (Vector2)(cursor - transform.position)) > PointSpace)
            {
                // Add grows the list with the absolute cursor. The SetPosition call right after
                // overwrites that same entry with the transform-relative point and resizes the
                // renderer.
                Positions.Add (cursor);
                SetPosition(Positions.Count - 1, new Vector3(cursor.x - transform.position.x, cursor.y - transform.position.y, 0));
            }
        }
    }
}

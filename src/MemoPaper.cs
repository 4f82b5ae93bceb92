/*
 * Lets the player draw with the mouse inside the rectangle spanned by LeftTop and RightBottom. A
 * press inside starts a new line from LinePrefab, or in eraser mode removes the most recent line.
 * Holding the button then feeds clamped points to the current line.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemoPaper : MonoBehaviour {
    public Camera MemoCamera;
    public LineRendererTest LinePrefab;
    public LineRendererTest CurrentLine;

    public List<LineRendererTest> Lines;

    public bool IsEraserMode;

    public Transform LeftTop;
    public Transform RightBottom;

    void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            // Reset on every press, so a press outside the paper ends the previous stroke instead
            // of extending it.
            CurrentLine = null;
            var point = MemoCamera.ScreenToWorldPoint(Input.mousePosition);
            if (point.x < LeftTop.transform.position.x) return;
            if (point.y > LeftTop.transform.position.y) return;
            if (point.x > RightBottom.transform.position.x) return;
            if (point.y < RightBottom.transform.position.y) return;

            if (IsEraserMode)
            {
                if(Lines.Count > 0)
                {
                    Destroy(Lines[Lines.Count - 1].gameObject);
                    Lines.RemoveAt(Lines.Count - 1);
                }
            }
            else
            {
                CurrentLine = GameManager.Instantiate<LineRendererTest>(LinePrefab);
                CurrentLine.Paper = this;
                Lines.Add(CurrentLine);
                CurrentLine.transform.parent = transform;
                CurrentLine.transform.localPosition = Vector3.back;
            }
        }
        // In eraser mode, erasing happens only on the press and drags draw nothing.
        if (IsEraserMode) return;
        if (CurrentLine != null && Input.GetMouseButton(0))
        {
            var point = MemoCamera.ScreenToWorldPoint(Input.mousePosition);
            // A drag that leaves the paper is clamped to the nearest edge rather than dropped, so
            // the stroke runs along the border.
            if (point.x < LeftTop.transform.position.x) point.x = LeftTop.transform.position.x;
            if (point.y > LeftTop.transform.position.y) point.y = LeftTop.transform.position.y;
            if (point.x > RightBottom.transform.position.x) point.x = RightBottom.transform.position.x;
            if (point.y < RightBottom.transform.position.y) point.y = RightBottom.transform.position.y;
            
            CurrentLine.LineUpdate(point);
        }
    }

    public void Clear()
    {
        transform.Clear();
        Lines.Clear();
    }
}

/*
 * Lets the player drag this object with the left mouse button in UI-camera world space, clamped to
 * Range.
 */
using UnityEngine;

public class InnerRoom : MonoBehaviour {
    public Vector3 touchPosition;

    public Rect Range;
    private Vector3 mousePosion;

    public Vector3 OringinPosition;
    public Vector3 OringinOffset;

	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            // The press stores the start position and pointer point, so dragging applies total
            // pointer displacement instead of snapping the object to the pointer.
            OringinPosition = this.transform.position;
            OringinOffset = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButton(0))
        {
            var move = OringinPosition + (GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition) - OringinOffset);
            move.z = this.transform.parent.position.z;
            // Range.x and Range.y act as minimums and Range.width and Range.height as maximums;
            // with Range (-100, -50, 100, 50), x stays in -100..100 and y in -50..50.
            if (move.x < Range.x)
            {
                move.x = Range.x;
            }
            if (move.x > Range.width)
            {
                move.x = Range.width;
            }
            if (move.y < Range.y)
            {
                move.y = Range.y;
            }
            if (move.y > Range.height)
            {
                move.y = Range.height;
            }
            this.transform.position = move;
        }
	}

}

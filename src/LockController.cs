/*
 * Drag-the-key puzzle. A left click that hits a collider named "Key" picks it up, holding the
 * button drags it in the z = 0 plane, and releasing drops it. GameStart resets the board by
 * clearing this transform and spawning LockItemPrefab 50 units above it. Clear sets IsClear, which
 * stops all further input handling.
 */
using UnityEngine;

public class LockController : MonoBehaviour {

    public Camera GameCamera;

    public Transform StartPoint;

    /// <summary>
    /// 方向
    /// </summary>
    public Vector3 Direction;

    public GameObject Key;

    public Vector3 KeyOffset;

    public GameObject LockItemPrefab;
    public bool IsClear;

    public void GameStart()
    {
        this.transform.Clear();
        GameObject item = GameManager.Instantiate(LockItemPrefab) as GameObject;
        item.transform.parent = transform;
        item.transform.localPosition = Vector3.up * 50;
        IsClear = false;
    }

    public void Clear()
    {
        IsClear = true;
    }

    void Update()
    {
        if (!IsClear)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = GameCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.name == "Key")
                    {
                        Key = hit.collider.gameObject;
                        // The grab offset stops the key's center snapping to the pointer; zeroing
                        // its z keeps the drag in x and y only.
                        KeyOffset = ray.origin - Key.transform.position;
                        KeyOffset.z = 0;
                    }
                }
            }

            if (Input.GetMouseButton(0))
            {
                if (Key != null)
                {
                    Vector3 pos = GameCamera.ScreenToWorldPoint(Input.mousePosition) - KeyOffset;

                    pos.z = 0;
                    Key.transform.position = pos;
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                Key = null;
            }
        }
    }
}

/*
 * Data for one puzzle tile: grid column X, row Y, tile Number and its renderer.
 */
using UnityEngine;

public class PuzzleItem : MonoBehaviour
{
    public int X;
    public int Y;
    public int Number;
    public Renderer Sprite;
}

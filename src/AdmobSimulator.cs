/*
 * Holds a width, height and tk2d sprite; its per-frame Update does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AdmobSimulator : MonoBehaviour 
{
    public int Width;
    public int Height;
    public tk2dSprite Sprite;

    void Update()
    {
    }
}

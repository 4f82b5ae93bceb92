/*
 * Carries one input point: its position, its touch phase and a flag for marking it handled.
 */
using UnityEngine;

public class InputArgs
{
    public bool Handled;

    public Vector3 Position = Vector3.zero;

    public TouchPhase TouchPhase = TouchPhase.Stationary;
}

/*
 * Serializable RotateAdd step: angle amount, duration and ease type, linear by default.
 */
using UnityEngine;

[System.Serializable]
public class RotationMotion
{
    public Vector3 Angle;

    public float Time;

    public iTween.EaseType EaseType = iTween.EaseType.linear;
}

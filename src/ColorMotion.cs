/*
 * Serializable force, angle, duration and iTween ease type, linear by default.
 */
using UnityEngine;

[System.Serializable]
public class ColorMotion
{
    public Vector3 Force;

    public Vector3 Angle;

    public float Time;

    public iTween.EaseType EaseType = iTween.EaseType.linear;
}

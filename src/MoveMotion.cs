/*
 * Serializable MoveAdd step: offset amount, duration and ease type, linear by default.
 */
using UnityEngine;

[System.Serializable]
public class MoveMotion
{
    public Vector3 Force;

    public float Time;

    public iTween.EaseType EaseType = iTween.EaseType.linear;
}

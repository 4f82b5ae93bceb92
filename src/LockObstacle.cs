/*
 * Animates Sprite through two independent looping chains: MoveMotions applied with iTween.MoveAdd
 * and RotationMotions applied with iTween.RotateAdd. Each tween's completion callback advances its
 * own index and starts the next step. Stop sets IsStop and halts the sprite's tweens. Because both
 * start methods check IsStop, the chains do not resume after Stop.
 */
using UnityEngine;

public class LockObstacle : MonoBehaviour
{
    public MoveMotion[] MoveMotions;
    public RotationMotion[] RotationMotions;
    public int CurrentMoveMotion;
    public int CurrentRotationMotion;

    public tk2dBaseSprite Sprite;

    /// <summary>
    /// 是否存在关卡中
    /// </summary>
    public bool IsTarget;

    public bool IsStop;
    // Use this for initialization
    void Start()
    {
        // Both chains start before IsStop is reset, so an IsStop left true in the inspector
        // suppresses them for this Start.
        StartMoveMotions();
        StartRotationMotions();
        IsStop = false;
    }

    public void StartMoveMotions()
    {
        if (!IsStop && MoveMotions.Length > 0)
        {
            // With three motions, finishing step 2 raises the index to 3, which is reset to 0 here
            // so the cycle repeats.
            if (MoveMotions.Length <= CurrentMoveMotion)
            {
                CurrentMoveMotion = 0;
            }

            var motion = MoveMotions[CurrentMoveMotion];
            iTween.MoveAdd(Sprite.gameObject, iTween.Hash(
                "amount", motion.Force,
                "time", motion.Time,
                "easetype", motion.EaseType,
                "oncomplete", "OnMoveAddCompleted",
                "oncompletetarget", this.gameObject));
        }
    }

    public void StartRotationMotions()
    {
        if (!IsStop && RotationMotions.Length > 0)
        {
            if (RotationMotions.Length <= CurrentRotationMotion)
            {
                CurrentRotationMotion = 0;
            }

            var motion = RotationMotions[CurrentRotationMotion];
            iTween.RotateAdd(Sprite.gameObject, iTween.Hash(
                "amount", motion.Angle,
                "time", motion.Time,
                "easetype", motion.EaseType,
                "oncomplete", "OnRotateAddCompleted",
                "oncompletetarget", this.gameObject));
        }
    }

    public void OnMoveAddCompleted()
    {
        CurrentMoveMotion++;
        StartMoveMotions();
    }

    public void OnRotateAddCompleted()
    {
        CurrentRotationMotion++;
        StartRotationMotions();
    }

    public void Stop()
    {
        IsStop = true;
        iTween.Stop(Sprite.gameObject);
    }
}

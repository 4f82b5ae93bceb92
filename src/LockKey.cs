/*
 * Key trigger that acts only while the lock game is not cleared: hitting "Door" stops the
 * LockObstacle two parents up, hitting "Target" clears the game, and hitting an "Obstacle"
 * restarts it.
 */
using UnityEngine;

public class LockKey : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (!EscapeGameController.Instance.LockGame.IsClear)
        {
            if (other.gameObject.name == "Door")//与door相交，则door无法移动
            {
                LockObstacle obj = other.gameObject.transform.parent.parent.GetComponent<LockObstacle>();
                obj.Stop();
            }
            else if (other.gameObject.name == "Target")//与目标相交,则赢得游戏
            {
                EscapeGameController.Instance.LockGame.Clear();
            }
            else if (other.gameObject.name == "Obstacle")
            {
                LockObstacle obj = other.gameObject.transform.parent.GetComponent<LockObstacle>();
                // An obstacle already stopped by a door contact no longer resets the game.
                if (obj != null && !obj.IsStop)
                {
                    EscapeGameController.Instance.LockGame.GameStart();
                }
            }
        }
    }
}

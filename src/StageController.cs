/*
 * Awake sets the static Instance to this object, so the most recently awakened controller is the
 * one reached through it. The class also holds CurrentScenario and CurrentStage indexes, both
 * starting at zero.
 */
using UnityEngine;

public class StageController : SaveLoadMonoBehaviour, IGameController
{
    public static StageController Instance;

    public int CurrentScenario = 0;
    public int CurrentStage = 0;

    void Awake()
    {
        Instance = this;
    }

    public void UnLock(int scenario, int stage)
    {
    }

    public override void Save(bool commit)
    {

    }

    public override void Load()
    {

    }


    public void GameStart()
    {
    }

    public void GameClear()
    {
    }

    public void GameOver()
    {
    }

    public void GamePause()
    {
    }

    public void GameQuit()
    {
    }

    public void GameBack()
    {
    }
}

/*
 * Drives the basic game state flow. Start marks the status as Initialize and chains GameInitialize
 * into GameStartup, which hands off to the display; GameStart resumes time and shows the HUD.
 * Clear, game over and pause freeze the game by setting the time scale to 0. Each step is virtual
 * so a subclass can extend it.
 */
using UnityEngine;

public class GameControllerBase : MonoBehaviour, IGameController 
{
    public GameStatus Status;

    public GameObject GameRegion;

    public virtual void Start()
    {        
        Status = GameStatus.Initialize;
        GameInitialize();
    }

    public virtual void GameInitialize()
    {
        Debug.Log("GameInitialize");
        GameStartup();
    }

    public virtual void GameStartup()
    {
        Debug.Log("GameStartup");

        GameManager.Display.GameStartup();
    }

    public virtual void GameStart()
    {
        Debug.Log("GameStart");

        // Time始動
        Time.timeScale = 1f;

        // シーンのGUIを起動
        GUIGroup.Instance.Startup.Hide();
        GUIGroup.Instance.Pause.Hide();
        GUIGroup.Instance.Result.Hide();
        GUIGroup.Instance.HUD.Show();

        // GameRegion must be assigned, or this line throws.
        GameRegion.SetActive(true);
    }

    public virtual void GameClear()
    {
        Debug.Log("GameClear");

        Time.timeScale = 0f;
        
        // The status is written on GameController.Instance, not on this object's Status field.
        GameController.Instance.Status = GameStatus.Clear;

        GUIGroup.Instance.Result.Show();
    }

    public virtual void GameOver()
    {
        Debug.Log("GameOver");

        Time.timeScale = 0f;
        
        GameController.Instance.Status = GameStatus.Over;

        GUIGroup.Instance.Result.Show();
    }

    public virtual void GamePause()
    {
        Debug.Log("GamePause");

        Status = GameStatus.Pause;
        Time.timeScale = 0f;
        GUIGroup.Instance.Pause.Show();
    }
    
    public virtual void GameResume()
    {
        Debug.Log("GameResume");

        // Restores time and status but does not hide the pause GUI that GamePause showed.
        Time.timeScale = 1f;
        Status = GameStatus.Playing;
    }
    
    public virtual void GameQuit()
    {
        Debug.Log("GameQuit");
    }
}

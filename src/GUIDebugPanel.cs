/*
 * Debug actions: ShowDebugPanel toggles the Foreground object, AddDiamond calls
 * GameManager.GameSave, and Initialize deletes every PlayerPrefs key and quits the application.
 */
using UnityEngine;
using Formats;
using ApplicationCommons;

public class GUIDebugPanel : Panel
{
    public void ShowDebugPanel()
    {
        Foreground.gameObject.SetActive(!Foreground.gameObject.activeInHierarchy);
    }

    public void ItemAdd()
    {
    }

    public void AddDiamond()
    {
        var gm = Singleton<GameManager>.Instance;
        gm.GameSave();
    }

    public void AddGolden()
    {
    }

    public void Initialize()
    {
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }
}

/*
 * Central singleton that holds the other managers, exposes static shortcuts to some of them, and
 * drives saving and loading of every SaveLoadMonoBehaviour listed in the inspector. Loading runs
 * on Start and on resume from pause, and saving runs on pause and on quit when the matching
 * Properties flags are set. The helper region loads prefabs from Resources and instantiates them,
 * returning either the GameObject or a requested component.
 */
using System;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
	public GameController Game;
	
	public SoundManager sound;
	public DisplayManager display;
	public LocalizeManager localize;
	public InputManager Input;
	public ServiceManager service;

//	保存类
	public SaveLoadMonoBehaviour[] SaveLoadMonoBehaviours;
	
	public static ServiceManager Service{ get{return Singleton<GameManager>.Instance.service; }}

	public static DisplayManager Display { get { return Singleton<GameManager>.Instance.display; } }
	
	public static LocalizeManager Localize { get { return Singleton<GameManager>.Instance.localize; } }

	public static SoundManager Sound { get { return Singleton<GameManager>.Instance.sound; } }

	void Start ()
	{
		GameLoad ();
	}
	
	public void GameSave(){
		// Save(false) stores each value without flushing; the single PlayerPrefs.Save below writes
		// them all at once.
		foreach (var save in SaveLoadMonoBehaviours) {
			save.Save(false);
		}
		PlayerPrefs.Save ();
	}
	
	public void GameLoad(){
		foreach (var load in SaveLoadMonoBehaviours) {
			load.Load();
		}
	}
	
	public void ClearData ()
	{
		SaveLoadMonoBehaviour.ClearDate (1);
	}

	public void GameReset(){
		// Deletes every PlayerPrefs key, achievement flags included.
		PlayerPrefs.DeleteAll ();
	}

	/// <summary>
	/// Pausing saves and resuming reloads, both only when AutoSaveOnPause is set.
	/// </summary>
	void OnApplicationPause(bool pause){
		if(Properties.AutoSaveOnPause)
		{
			if(pause){
				GameSave ();
			}else{
				GameLoad ();
			}
		}
	}

	void OnApplicationQuit(){
		if (Properties.AutoSaveOnQuit) {
			GameSave ();
		}
	}

	#region Helper 加载资源
	
	
	public static GameObject LoadInstance (string name)
	{
		var prefab = (GameObject)Resources.Load (name, typeof(GameObject));
		var instance = (GameObject)UnityEngine.Object.Instantiate (prefab);
		return instance;
	}
	
	public static T Load<T> (string name) where T : Component
	{
		var prefab = (GameObject)Resources.Load (name, typeof(GameObject));
		var instance = (GameObject)UnityEngine.Object.Instantiate (prefab);
		return instance.GetComponent<T> ();
	}
	
	public static GameObject Instantiate (GameObject prefab)
	{
		var instance = (GameObject)UnityEngine.Object.Instantiate (prefab);
		return instance;
	}
	
	/// <summary>
	/// A GameObject prefab is cloned and the component is fetched from the clone; any other object
	/// is cloned directly and cast to T.
	/// </summary>
	public static T Instantiate<T> (UnityEngine.Object prefab)where T : Component
	{
		if (prefab is GameObject) {
			var instance = (GameObject)UnityEngine.Object.Instantiate (prefab);
			return instance.GetComponent<T> ();
		} else {
			var instance = (T)UnityEngine.Object.Instantiate (prefab);
			return instance;
		}
	}
	
	public static T Instantiate<T> (UnityEngine.Object prefab, Vector3 position)where T : Component
	{
		// Uses no rotation.
		return Instantiate<T> (prefab, position, Quaternion.identity);
	}
	
	public static T Instantiate<T> (UnityEngine.Object prefab, Vector3 position, Quaternion rotation)where T : Component
	{
		if (prefab is GameObject) {
			var instance = (GameObject)UnityEngine.Object.Instantiate (prefab, position, rotation);
			return instance.GetComponent<T> ();
		} else {
			var instance = (T)UnityEngine.Object.Instantiate (prefab, position, rotation);
			return instance;
		}
	}
	#endregion
	
}

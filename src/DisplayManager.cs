/*
 * Toggles and persists landscape orientation, and slows or restores game time. Save writes the
 * orientation name through SetData, writing to storage only when commit is true; Load parses the
 * name back, defaulting to LandscapeRight when nothing was saved. GameStartup shows the startup
 * panel and deactivates each non-null object listed in HiddenAtStart.
 */
using UnityEngine;

public class DisplayManager : SaveLoadMonoBehaviour
{
	public Camera UICamera;
	public Camera GameCamera;
	
	public GameObject[] HiddenAtStart;

	public GUIGroup GUIGroup;
	public Panel Statup;
	
	public void ScreenChange(){
		if(Screen.orientation == ScreenOrientation.LandscapeRight){
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		}else
		{
		Screen.orientation = ScreenOrientation.LandscapeRight;
		}

		// Commits at once so the new orientation is stored.
		Save (true);
	}
	float newTimeScale;
	float slowFactor =4f;

	/// <summary>
	/// newTimeScale is derived from the current time scale, so at scale 1 with factor 4 it becomes
	/// 0.25.
	/// </summary>
	public void SetSlowFactor(float slowFactor){
		this.slowFactor = slowFactor;
		newTimeScale = Time.timeScale / slowFactor;
	}

	void SlowDown()
	{
		// Slows only from normal speed, and divides fixed and maximum delta times by the same
		// factor so physics steps shrink with time.
		if (Time.timeScale == 1.0f) {
			Time.timeScale = newTimeScale;
			Time.fixedDeltaTime /= slowFactor;
			Time.maximumDeltaTime /= slowFactor;
		}
	}

	void SlowRestore()
	{
		// Restores only while the scale still equals the slowed value, multiplying back what
		// SlowDown divided.
		if (Time.timeScale == newTimeScale) {
			Time.timeScale = 1.0f;
			Time.fixedDeltaTime*= slowFactor;
			Time.maximumDeltaTime*= slowFactor;
		}
	}

	// Use this for initialization
	public void GameStartup ()
	{
		if(Statup != null)
		{
		Statup.gameObject.SetActive(false);
			Statup.GetComponent<Panel> ().Show();
		}
		
		foreach (var go in HiddenAtStart) {
			if(go != null) go.SetActive (false);
		}
	}

	public override void Save (bool commit)
	{
		SetData("ScreenOrientation",Screen.orientation.ToString());
		
		if(commit) SaveData();
	}

	public override void Load ()
	{
		var screenOrientation = GetData("ScreenOrientation", ScreenOrientation.LandscapeRight.ToString());
		Screen.orientation = (ScreenOrientation)System.Enum.Parse(typeof(ScreenOrientation), screenOrientation);
	}
}

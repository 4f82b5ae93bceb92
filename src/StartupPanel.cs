/*
 * Title panel that chooses between a first-run sequence and the normal menu, and handles the menu
 * buttons. On first run, while GamePlayFlag is 0, an alert shows until it is tapped away or 30
 * seconds pass; CloseAlert then fades it out and starts the opening text scroll, and when that
 * scroll ends the flag is set and the game starts. Starting a new game wipes saved prefs except
 * earned achievements and the unlock flag, reloads items and shows the panel again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartupPanel : Panel {
	
	public GameObject Opening;
	public GameObject Content;
	public GameObject Alert;
	public GameObject Text;
	public GameObject MoreAppsButton;

	private bool closing = false;
	
	public GameObject GooglePlay;
	public GameObject GameCenter;
	public GameObject ContinueButton;
	
	protected override void Start ()
	{
		base.Start ();
		// One store button is shown and the other hidden on start.
		GooglePlay.SetActive (true);
		GameCenter.SetActive (false);
	}

	public void GameStart ()
	{
		GameManager.Sound.StopBGM ();
		Singleton<GUIGroup>.Instance.Fade (() => {
			GameController.Instance.GameStart ();
		}, () => {
		});
	}

	public void GameNew()
	{
		// A cleared game skips the confirmation dialog and resets straight away.
		if(PlayerPrefs.GetInt("GameCleared",0) == 1){
			RestGame ();
			return;
		}

		var dialog = MessageDialog.Show(Localize.Format(Strings.msg_newgame),DialogButtons.YesNo);
		dialog.Callback = (b)=>{
			if(b == DialogButtons.Yes)
			{
				RestGame();
			}
		};
	}

	private void RestGame ()
	{
		var items = new  List<string>{ 
				"ACHIEVEMENT_ID_01",
				"ACHIEVEMENT_ID_02",
				"ACHIEVEMENT_ID_03",
				"ACHIEVEMENT_ID_04",
				"ACHIEVEMENT_ID_05",
				"ACHIEVEMENT_ID_06",
				"ACHIEVEMENT_ID_07",
				"ACHIEVEMENT_ID_08",
				"ACHIEVEMENT_ID_09",
				"ACHIEVEMENT_ID_10",
				"ACHIEVEMENT_ID_11",
				"ACHIEVEMENT_ID_12",
				"ACHIEVEMENT_ID_13",
				"ACHIEVEMENT_ID_14",
				"ACHIEVEMENT_ID_15",
				"ACHIEVEMENT_ID_16",
				"ACHIEVEMENT_ID_17",
				"ACHIEVEMENT_ID_18",
				"ACHIEVEMENT_ID_19",
				"ACHIEVEMENT_ID_20"
			};
			// Achievements whose pref is 1 are collected before DeleteAll so they can be written
			// back, and IsGameAllUnlock is kept the same way.
			List<string> achivements = new List<string>();
			
			foreach(var item in items){
			if(PlayerPrefs.GetInt(item,0) == 1)
				{
				achivements.Add(item);
				}
			}

			int isGameAllUnlock = PlayerPrefs.GetInt("IsGameAllUnlock", 0);
			PlayerPrefs.DeleteAll ();
			foreach(var item in achivements){
				PlayerPrefs.SetInt(item,1);
			}
			PlayerPrefs.SetInt("IsGameAllUnlock", isGameAllUnlock);
			PlayerPrefs.Save();

			// Items reload from the cleared prefs, and the bag icon and chapter progress are reset
			// so the next game starts fresh.
			ItemController.Instance.Load ();
			Singleton<GUIGroup>.Instance.HUD.BagIcon.SetSprite("btn_item");

			if (EscapeGameController.Instance != null) {
				EscapeGameController.Instance.CurrentChapterIndex = 0;
				EscapeGameController.Instance.PlayTime = 0;
			}
			// Inside the fade, closing is cleared, the alert is set back to opaque white and
			// OnPanelShowing runs again, which replays the first-run alert because GamePlayFlag
			// was deleted.
			Singleton<GUIGroup>.Instance.Fade (() => {
				closing = false;
				GameManager.Sound.StopBGM ();
				OnColorUpdate (Color.white);
				OnPanelShowing ();
			}, () => {
			});
		}

	protected override void OnPanelShowing ()
	{
		// Continue is hidden once the game has been cleared.
		if(PlayerPrefs.GetInt("GameCleared",0) == 1){
			ContinueButton.SetActive (false);
		}else
		{
			ContinueButton.SetActive (true);
		}

		// 第一次进入游戏需要显示opening
		if (PlayerPrefs.GetInt ("GamePlayFlag", 0) == 0) {
			StartCoroutine (StartAlert ());
		} else {
			GameManager.Sound.PlayBGM (Musics.bgm_title);
			Content.gameObject.SetActive (true);
			Opening.gameObject.SetActive (false);
			Alert.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 在弹出窗口的30秒钟后，直接进入opening
	/// </summary>
	/// <returns>The alert.</returns>
	IEnumerator StartAlert ()
	{	
		Alert.gameObject.SetActive (true);
		Content.gameObject.SetActive (false);
		Opening.gameObject.SetActive (false);
		yield return new WaitForSeconds (30);
		CloseAlert();
	}

	public void CloseAlert()
	{
		// closing stops the timeout and a tap from both starting the fade; StopAllCoroutines
		// cancels the pending 30-second wait.
		if(!closing){
			closing = true;
		StopAllCoroutines ();
		// Animates a color from opaque to transparent over 1 second, calling OnColorUpdate each
		// step and StartOpening at the end.
		iTween.ValueTo (gameObject, iTween.Hash ("from", new Color (1, 1, 1, 1), "to", new Color (1, 1, 1, 0), "onupdate", "OnColorUpdate", "time", 1, "oncomplete", "StartOpening"));
		}
	}

	public void StartOpening(){
		GameManager.Sound.PlayBGM (Musics.bgm_telop);
		Alert.gameObject.SetActive (false);
		Content.gameObject.SetActive (false);
		Opening.gameObject.SetActive (true);
		// The text starts 700 units below and scrolls linearly up to y 700 over 20 seconds, then
		// OnOpeningCompleted runs on this panel.
		Text.transform.localPosition = Vector3.down * 700;
		iTween.MoveTo (Text, iTween.Hash("y", 700, "islocal", true, "time", 20, "easetype", iTween.EaseType.linear, "oncomplete", "OnOpeningCompleted", "oncompletetarget", gameObject));
	}

	void OnOpeningCompleted(){
		PlayerPrefs.SetInt ("GamePlayFlag", 1);
		GameStart ();
	}

	public void OnColorUpdate(Color color){
		// Children are searched including inactive ones, so every sprite and text mesh under Alert
		// takes the same color.
		var sprites = Alert.GetComponentsInChildren<tk2dBaseSprite> (true);
		foreach (var sprite in sprites) {
			sprite.color = color;
		}

		var meshList = Alert.GetComponentsInChildren<tk2dTextMesh> (true);
		foreach (var m in meshList) {
			m.color = color;
		}
	}

	protected override void OnPanelHided ()
	{
	}

	public void Setting(){
		Singleton<GUIGroup>.Instance.Setting.TitleButton.SetActive(false);
		Singleton<GUIGroup>.Instance.Setting.Show();
	}
	
	public void Edges(){
		Native.ShowEDGESApps ();
	}
	
	public void Review(){
		Native.GoReview ();
	}
	
	public void MoreGame(){
		AppCCloudService.CallWebActivity ();
	}
	
	public void ShowAchivements(){
		// Achievements are shown only from the sign-in callback.
		GameManager.Service.GooglePlus.SignIn(()=>{
			GameManager.Service.GooglePlus.ShowAchievements();
		});
	}
	
	public void OpenUrl(Button button){
		switch(button.name)
		{
		case "nuko":
			Application.OpenURL("http://stamp.example/");
			break;
		case "treasure":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.treasure");
			break;
		}
	}
}

/*
 * Toggles sound effects, music and vibration, saving each at once through GameManager.Sound, and
 * offers social sharing and a return to the title. Each Off marker is active while its setting is
 * off. Music also starts or stops the current chapter's looping audio sources, and plays title
 * music only while TitleButton is inactive, which HUDPanel.Setting makes active in game.
 */
using UnityEngine;

public class SettingPanel : Panel
{
	/// <summary>
	/// SEミュートオフ
	/// </summary>
	public GameObject OffSound;
	/// <summary>
	/// BGOオフ
	/// </summary>
	public GameObject OffMusic;
	public GameObject OffVibrate;
	public GameObject TitleButton;

	/// <summary>
	/// 開き始めた時イニシャライザ
	/// </summary>
	protected override void OnPanelShowing ()
	{
		base.OnPanelShowing ();

		// 状態がONの時開く。OFFの時閉じる。
		OffMusic.SetActive(!GameManager.Sound.IsBGMEnabled);
		OffSound.SetActive(!GameManager.Sound.IsSEEnabled);
		OffVibrate.SetActive(!GameManager.Sound.IsVibrateEnabled);
	}

	/// <summary>
	/// バイブレーションモードにする。MOでもバイブレーションさせる。
	/// </summary>
	public void Vibrate()
	{
		// 逆の状態にする
		GameManager.Sound.IsVibrateEnabled = !GameManager.Sound.IsVibrateEnabled;
		// 設定を保存
		GameManager.Sound.Save();
		// ONの時開く。OFFの時閉じる。
		OffVibrate.SetActive(!GameManager.Sound.IsVibrateEnabled);
		// ONの時1回行う
		if(GameManager.Sound.IsVibrateEnabled) GameManager.Sound.Vibrate();
	}

	/// <summary>
	/// SE音ミュート
	/// </summary>
	public void Sound()
	{
		// 逆の状態にする
		GameManager.Sound.IsSEEnabled = !GameManager.Sound.IsSEEnabled;
		// 設定を保存
		GameManager.Sound.Save();
		// ONの時開く。OFFの時閉じる。
		OffSound.SetActive(!GameManager.Sound.IsSEEnabled);
	}

	/// <summary>
	/// サウンドソースのミュート
	/// </summary>
	public void Music()
	{
		// 逆の状態にする
		GameManager.Sound.IsBGMEnabled = !GameManager.Sound.IsBGMEnabled;
		// 設定を保存
		GameManager.Sound.Save();
		// ONの時開く。OFFの時閉じる。
		OffMusic.SetActive(!GameManager.Sound.IsBGMEnabled);

		if(GameManager.Sound.IsBGMEnabled)
		{
			// タイトルのときのみBGMを鳴らす
			if(!TitleButton.activeInHierarchy)
			{
				// Title BGM plays only when the panel was opened without the in-game title button.
				GameManager.Sound.PlayBGM(Musics.bgm_title);
			}

			if(EscapeGameController.Instance.CurrentChapter != null)
			{
				AudioSource[] sources = EscapeGameController.Instance.CurrentChapter.GetComponentsInChildren<AudioSource>();
				foreach(var s in sources)
				{
					// Only looping sources are restarted or stopped; one-shot chapter sounds are
					// untouched.
					if(s.loop) s.Play();
				}
			}
		}
		else
		{
			GameManager.Sound.StopBGM();
			if(EscapeGameController.Instance.CurrentChapter != null)
			{
				AudioSource[] sources = EscapeGameController.Instance.CurrentChapter.GetComponentsInChildren<AudioSource>();
				foreach(var s in sources)
				{
					if(s.loop) s.Stop();
				}
			}
		}
	}

	/// <summary>
	/// FB
	/// </summary>
	public void Facebook()
	{
		// Each share posts the localized SNS message, then unlocks the same achievement ID on
		// every press.
		GameManager.Service.Facbook.PostToWall(
				"https://play.google.com/store/apps/details?id=com.example.escapegame",
				Localize.Format(Strings.AppName),
				Localize.Format(Strings.SNSMessage, Localize.Format(Strings.Store)),
				"https://images.example/app_icon.png"
		);

		Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_PLACEHOLDER");
	}
	/// <summary>
	/// Twitter
	/// </summary>
	public void Twitter()
	{
		TwitterService.PostToWall(
				Localize.Format(Strings.SNSMessage, Localize.Format(Strings.Store))
		);
		Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_PLACEHOLDER");
	}
	/// <summary>
	/// LINE
	/// </summary>
	public void Line()
	{
		LineService.PostToWall(
				Localize.Format(Strings.SNSMessage, Localize.Format(Strings.Store))
		);

		Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_PLACEHOLDER");
	}
	/// <summary>
	/// WhatsApp
	/// </summary>
	public void WhatsApp()
	{
		WhatsAppService.PostToWall(
				Localize.Format(Strings.SNSMessage, Localize.Format(Strings.Store))
		);


		Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_PLACEHOLDER");
	}

	/// <summary>
	/// SNSのメッセージ作成
	/// </summary>
	/// <returns>The message.</returns>
	/// <param name="facebook">If set to <c>true</c> facebook.</param>
	public string GetMessage(bool facebook, string sender)
	{
		string message = string.Empty;
		string releaseStore = string.Empty;

		if(!facebook)
		{
			// Facebook leaves the store text empty; other senders get the GooglePlay string
			// formatted with sender.
			releaseStore = Localize.Format(Strings.GooglePlay, sender);

		}

		message = Localize.Format(Strings.SNSMessage, releaseStore);

		return message;
	}

	/// <summary>
	/// 確認ダイアログが出てもう一度ランキングボタンが押された時
	/// </summary>
	public void GoTitle()
	{
		var messageDialog = MessageDialog.Show(Localize.Format(Strings.do_you_go_title), DialogButtons.YesNo);
		messageDialog.Callback = (b) =>
		{

			if(b == DialogButtons.Yes)
			{
				// Yes hides the settings first, then GameInitialize runs in the fade's first
				// callback.
				Hide();
				Singleton<GUIGroup>.Instance.Fade(
					() =>
					{
						GameController.Instance.GameInitialize();
				},
					() =>
				{
					
				});
			}
		};

	}

}

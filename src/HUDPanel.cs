/*
 * Drives the in-game bar: the coin counter, the map icon, and buttons that open the bag, memo,
 * map, settings, hints and the five mini-game controllers. Bag, Memo and Setting do nothing while
 * a Tutorial singleton exists; Map ignores it, and Hint advances it. Coin labels read
 * ItemController.Instance.Coin when refreshed, so callers change the coin value first.
 */
using UnityEngine;

public class HUDPanel : Panel
{
	public tk2dBaseSprite BagIcon;
	public tk2dBaseSprite MapIcon;
	public Transform CoinIcon;
	public GameObject KamcordIcon;
	public GameObject KamcordStartIcon;
	public GameObject KamcordStopIcon;

	/// <summary>
	/// コイン
	/// </summary>
	public tk2dTextMesh CoinLabel;

	/// <summary>
	/// グーグルプレイ
	/// </summary>
	public GameObject GooglePlay;

	/// <summary>
	/// Game center.
	/// </summary>
	public GameObject GameCenter;

	/// <summary>
	/// コインの更新
	/// </summary>
	public void UpdateCoin()
	{
		// 120 coins shows as "x120".
		CoinLabel.text = "x" + ItemController.Instance.Coin.Value.ToString();
	}

	/// <summary>
	/// コイン追加
	/// </summary>
	/// <param name="os">Os.</param>
	public void UpdateCoinPlus(object[] os)
	{
		// Slot 1 of os must hold a GameObject; it is destroyed after the label starts a 1.1 punch
		// scale for 0.5 s.
		CoinLabel.text = "x" + ItemController.Instance.Coin.Value.ToString();
		iTween.PunchScale(CoinLabel.gameObject,Vector3.one * 1.1f, 0.5f);
		Destroy((GameObject)os[1]);
	}

	/// <summary>
	/// スタート関数
	/// </summary>
	protected override void Start ()
	{
		base.Start ();
		UpdateCoin();
		GooglePlay.SetActive(true);
		GameCenter.SetActive(false);
	}

	/// <summary>
	/// ゲームスタート時
	/// </summary>
	public void GameStart()
	{
		// The map icon shows only when the stored MapIcon value is 1; a missing key reads 0, so it
		// stays hidden.
		MapIcon.gameObject.SetActive(PlayerPrefs.GetInt("MapIcon",0) == 1);
	}

	/// <summary>
	/// ゲームによるパネルの表示状態
	/// </summary>
	protected override void OnPanelShowing ()
	{
	}

	/// <summary>
	/// ゲームによるパネルの非表示状態
	/// </summary>
	protected override void OnPanelHided ()
	{

	}

	/// <summary>
	/// ゲーム動作を停止する
	/// </summary>
	public void GamePause()
	{
		GameController.Instance.GamePause();
	}

	/// <summary>
	/// ゲームを終了する
	/// </summary>
	public void GameResult()
	{
		GameController.Instance.GameClear();
	}

	/// <summary>
	/// ライトパズルを表示
	/// </summary>
	public void ShowLightController()
	{
		// Each Show*Controller calls EscapeGameController.Start before activating its game and
		// calling that game's GameStart.
		EscapeGameController.Instance.Start();
		EscapeGameController.Instance.LightGame.gameObject.SetActive(true);
		EscapeGameController.Instance.LightGame.GameStart();
	}
	/// <summary>
	/// ジグソーパズルを表示
	/// </summary>
	public void ShowPuzzleController()
	{
		EscapeGameController.Instance.Start();
		EscapeGameController.Instance.PuzzleGame.gameObject.SetActive(true);
		EscapeGameController.Instance.PuzzleGame.GameStart();
	}
	/// <summary>
	/// 合わせるパズルを表示
	/// </summary>
	public void ShowMatchController()
	{
		EscapeGameController.Instance.Start();
		EscapeGameController.Instance.MatchGame.gameObject.SetActive(true);
		EscapeGameController.Instance.MatchGame.GameStart();
	}
	/// <summary>
	/// 暗号パズルを表示
	/// </summary>
	public void ShowPasswordController()
	{
		EscapeGameController.Instance.Start();
		EscapeGameController.Instance.PasswordGame.gameObject.SetActive(true);
		EscapeGameController.Instance.PasswordGame.GameStart();
	}
	/// <summary>
	/// お札パズルを表示
	/// </summary>
	public void ShowLockController()
	{
		EscapeGameController.Instance.Start();
		EscapeGameController.Instance.LockGame.gameObject.SetActive(true);
		EscapeGameController.Instance.LockGame.GameStart();
	}
	/// <summary>
	/// カバンを表示
	/// </summary>
	public void Bag()
	{
		if(Singleton<Tutorial>.Instance == null)
		{
			// Hides the bag when fully shown; any other status, including mid-animation, shows it.
			if(Singleton<GUIGroup>.Instance.Bag.Status == PanelBase.PanelStatus.Showed)
			{
				Singleton<GUIGroup>.Instance.Bag.Hide();
			}
			else
			{
				Singleton<GUIGroup>.Instance.Bag.Show();
			}
		}
	}

	/// <summary>
	/// メモを表示
	/// </summary>
	public void Memo()
	{
		if(Singleton<Tutorial>.Instance == null)
		{
			Singleton<GUIGroup>.Instance.Memo.Show();
		}
	}
	/// <summary>
	/// マップ
	/// </summary>
	public void Map()
	{
		Singleton<GUIGroup>.Instance.Map.Show();
	}
	/// <summary>
	/// 設定
	/// </summary>
	public void Setting()
	{
		if(Singleton<Tutorial>.Instance == null)
		{
			// SettingPanel.Music checks this button being active to skip the title BGM.
			Singleton<GUIGroup>.Instance.Setting.TitleButton.SetActive(true);
			Singleton<GUIGroup>.Instance.Setting.Show();
		}
	}
	/// <summary>
	/// ヒント
	/// </summary>
	public void Hint()
	{
		// Hint isn't blocked by the tutorial; it steps the tutorial forward first.
		if(Singleton<Tutorial>.Instance != null)
		{
			Singleton<Tutorial>.Instance.Next();
		}

		Singleton<GUIGroup>.Instance.Hint.Show();

	}

	public void KamcordStart()
	{
	}

	public void KamcordStop()
	{
	}

	public void KamcordShare()
	{
	}

	/// <summary>
	/// 実績受賞ボタン表示
	/// </summary>
	public void ShowAchivements()
	{
		// Achievements open only from the sign-in success callback.
		GameManager.Service.GooglePlus.SignIn(
				() =>
				{
					GameManager.Service.GooglePlus.ShowAchievements();
				}
			);
	}
}

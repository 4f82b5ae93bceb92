/*
 * Hosts one EscapeSmallGame mini game in Detail. Show creates, loads and starts it, offers a coin
 * unlock when it has a cost, and shows its localized message. When hiding begins the game is saved
 * and Detail cleared; once hidden, it.OnClosed runs and GUIGroup.ShowTerrifyingPanel is called.
 */
using UnityEngine;

public class GamePanel : UpdateMeshColorPanel
{
	public Transform Detail;
	public EscapeSmallGame it;

	public tk2dTextMesh Message;
	public GameObject UnlockButton;
	public tk2dTextMesh UnlockMessage;

	protected override void Update()
	{
		base.Update();
	}

	public void Show(EscapeSmallGame info)
	{

		Detail.Clear();
		it = GameManager.Instantiate<EscapeSmallGame>(info);


		if(it.CoinToUnlock > 0)
		{
			UnlockButton.SetActive(true);
			UnlockMessage.text = Localize.Format(Strings.coin_unlock_puzzle, it.CoinToUnlock);
		}
		else
		{
			UnlockButton.SetActive(false);
		}
		it.Parent = this;

		if(!string.IsNullOrEmpty(it.LocalizeKey))
			Message.text = Localize.Format(it.LocalizeKey);
		else
			Message.text = string.Empty;

		it.transform.parent = Detail;
		it.transform.localPosition = Vector3.zero;
		it.gameObject.SetActive(true);
		it.transform.localScale = Vector3.one;
		it.gameObject.SetLayer(gameObject.layer, true);
		// LoadGame, GameStart and OnCreate run in this order, after the instance is parented,
		// scaled to one and moved onto the panel's layer.
		it.LoadGame();
		it.GameStart();
		it.OnCreate();

		Show();

		// Runs after Show() with fully transparent white.
		OnShowForeColorUpdate(new Color(1f, 1f, 1f, 0f));

	}

	public void SetUnlockButton(bool ac)
	{
		UnlockButton.SetActive(ac);
	}

	protected override void OnPanelHideing ()
	{
		base.OnPanelHideing ();

		it.SaveGame();
		Detail.Clear();
	}

	protected override void OnPanelHided ()
	{
		base.OnPanelHided ();
		it.OnClosed();
		Singleton<GUIGroup>.Instance.ShowTerrifyingPanel();
	}

	public void Unlock()
	{
		if(it != null)
		{
			// Same flow as DetailPanel.Unlock: Yes deducts it.CoinToUnlock, saves, refreshes the
			// HUD coin label and unlocks; with too few coins Yes opens Shop2.
			if(ItemController.Instance.Coin.Value >= it.CoinToUnlock)
			{
				var messageDialog = MessageDialog.Show(Localize.Format(Strings.do_you_unlock_puzzle, it.CoinToUnlock), DialogButtons.YesNo);
				messageDialog.Callback = (b) =>
				{
					if(b == DialogButtons.Yes)
					{
						GameManager.Sound.PlaySE(Sounds.se_getmoney);
						ItemController.Instance.Coin.Value -= it.CoinToUnlock;
						ItemController.Instance.Save(true);
						Singleton<GUIGroup>.Instance.HUD.UpdateCoin();
						it.Unlock();
					}
				};
			}
			else
			{
				var messageDialog = MessageDialog.Show(Localize.Format(Strings.msg_buy_coin), DialogButtons.YesNo);
				messageDialog.Callback = (b) =>
				{
					if(b == DialogButtons.Yes)
					{
						Singleton<GUIGroup>.Instance.Shop2.Show();
					}
				};
			}
		}
	}


}

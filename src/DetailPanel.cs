/*
 * Displays one EscapeInformation detail inside the Detail transform, with an optional coin-unlock
 * button and a localized message that fades in, stays five seconds and fades out.
 * Show(EscapeInformation) creates the instance and keeps it in it, which OnPanelHided and Unlock
 * later use, so it must run first. Update turns a short press-and-release into a touch effect on
 * this panel's layer. Unlock charges coins behind a confirmation dialog.
 */
using UnityEngine;

public class DetailPanel : UpdateMeshColorPanel
{
	/// <summary>
	/// Instance made by Show(EscapeInformation); closed in OnPanelHided and unlocked by Unlock.
	/// </summary>
	EscapeInformation it;
	public Transform Detail;
	public GameObject HideButton;

	public tk2dTextMesh Message;
	public GameObject UnlockButton;
	public tk2dTextMesh UnlockMessage;

	private Vector3 touchPosition;
	private bool isTouch;

	protected override void Update()
	{
		base.Update();

		if(Input.GetMouseButtonDown(0))
		{
			touchPosition = Input.mousePosition;
			isTouch = true;
		}

		// Moving more than 10 pixels while held turns the press into a drag, so the release draws
		// no effect.
		if(Input.GetMouseButton(0) && Vector3.Distance(Input.mousePosition, touchPosition) > 10f)
		{
			isTouch = false;
		}

		if(Input.GetMouseButtonUp(0) && isTouch)
		{
			isTouch = false;
			// The screen point is mapped through the UI camera, and the effect is moved onto this
			// panel's layer so it sits with the panel.
			GameObject effect = Singleton<EffectController>.Instance.ShowTouchEffect(GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition));
			effect.SetLayer(gameObject.layer, true);
		}

	}

	public void Show(EscapeInformation info)
	{
		Detail.Clear();
		it = GameManager.Instantiate<EscapeInformation>(info);
		HideButton.SetActive(!it.HideCloseButton);


		// A cost of zero or less hides the unlock button; a cost of 3 shows it with
		// coin_unlock_puzzle formatted with 3.
		if(it.CoinToUnlock > 0)
		{
			UnlockButton.SetActive(true);
			UnlockMessage.text = Localize.Format(Strings.coin_unlock_puzzle, it.CoinToUnlock);
		}
		else
		{
			UnlockButton.SetActive(false);
		}

		// With a localize key the detail is raised 70 units (35 × 2); otherwise it sits at the
		// origin.
		if(!string.IsNullOrEmpty(it.LocalizeKey))
			Detail.localPosition = Vector3.up * 35f * 2f;
		else
			Detail.localPosition = Vector3.up * 0f;

		Message.text = string.Empty;

		it.Parent = this;
		it.transform.parent = Detail;
		it.transform.localPosition = Vector3.zero;
		it.gameObject.SetActive(true);
		it.gameObject.SetLayer(gameObject.layer, true);
		it.OnCreate();

		Show();
	}

	public void SetUnlockButton(bool ac)
	{
		UnlockButton.SetActive(ac);
	}

	protected override void OnPanelHided ()
	{
		base.OnPanelHided ();
		it.OnClosed();
		Detail.Clear();
		Singleton<GUIGroup>.Instance.ShowTerrifyingPanel();
	}

	public void ShowMessage(Button button)
	{
		Show(button.name);
	}

	/// <summary>
	/// Cancels every iTween on this object, including a pending fade-out, and leaves the message
	/// hidden, transparent and empty.
	/// </summary>
	public void Stop()
	{
		iTween.Stop(gameObject);
		Message.gameObject.SetActive(false);
		Message.color = new Color(1f, 1f, 1f, 0f);
		Message.text = string.Empty;
	}

	public void Show(string textkey)
	{
		if(!string.IsNullOrEmpty(textkey))
		{
			string key = Localize.Format(textkey);
			// Text that is already showing is left alone, so the fade doesn't restart.
			if(Message.text != key)
			{
				Stop();
				Message.gameObject.SetActive(true);
				Message.text = key;
				iTween.ValueTo(gameObject, iTween.Hash("from", new Color(1f, 1f, 1f, 0f), "to", new Color(1f, 1f, 1f, 0.8f), "time", 0.5, "easetype", iTween.EaseType.linear, "onupdate", "OnColorUpdate", "oncomplete", "OnShowCompleted"));
			}
		}
	}

	void OnColorUpdate(Color a)
	{
		Message.color = a;
	}

	void OnShowCompleted()
	{
		// Holds at alpha 0.8 for 5 seconds, fades to 0 over 0.5 s, then OnHideCompleted clears the
		// text.
		iTween.ValueTo(gameObject, iTween.Hash("delay", 5, "from", new Color(1f, 1f, 1f, 0.8f), "to", new Color(1f, 1f, 1f, 0f), "time", 0.5, "easetype", iTween.EaseType.linear, "onupdate", "OnColorUpdate", "oncomplete", "OnHideCompleted"));
	}

	void OnHideCompleted()
	{
		Message.text = string.Empty;
		Message.gameObject.SetActive(false);
	}

	public void Unlock()
	{
		// Coins are checked before the dialog; the deduction, save, HUD refresh and it.Unlock run
		// only when Yes is chosen.
		if(ItemController.Instance.Coin.Value >= it.CoinToUnlock)
		{
			if(it != null)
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
		}
		else
		{
			// With too few coins, Yes opens Shop2 instead.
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

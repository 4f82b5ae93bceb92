using UnityEngine;

/// <summary>
/// Coin shop used by the unlock dialogs.
/// </summary>
public class Shop2Panel : Panel
{
	/// <summary>
	/// コイン
	/// </summary>
	public tk2dTextMesh CoinLabel;
	
	public void Buy(Button button)
	{
		// The product ID is the name of the button's Tag object.
		Native.RequestPurchase(button.Tag.name);
	}
	
	/// <summary>
	/// 表示されている間
	/// </summary>
	protected override void OnPanelShowing ()
	{
		UpdateCoin();
	}
	
	/// <summary>
	/// 使用可否
	/// </summary>
	void OnEnable()
	{
		// Moves the foreground onto this panel's layer each time it is enabled, so the panel's
		// camera draws it.
		Foreground.gameObject.SetLayer(gameObject.layer, true);
	}
	
	/// <summary>
	/// 非表示
	/// </summary>
	protected override void OnPanelHided ()
	{
		// Turns back on the hint camera that HintPanel.ShowShop turned off.
		Singleton<GUIGroup>.Instance.Hint.NGUICamera.enabled = true;
	}
	
	/// <summary>
	/// コインの更新
	/// </summary>
	public void UpdateCoin()
	{
		CoinLabel.text = "x" + ItemController.Instance.Coin.Value.ToString();
	}
}

using UnityEngine;

/// <summary>
/// Coin shop opened from the hint panel.
/// </summary>
public class ShopPanel : Panel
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
	/// 非表示
	/// </summary>
	protected override void OnPanelHided ()
	{
		// Turns back on the hint camera that ShowShop turned off, so the hint list takes input
		// again.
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

/*
 * Awards an item and shows it enlarged. Show and ShowCoin play the pickup sound, add the item ID
 * to the inventory before anything is drawn, and display an instance titled with the ID's
 * localized name and using the atlas sprite of that ID. On hide the instance is closed, Detail
 * cleared and GUIGroup.ShowTerrifyingPanel called.
 */
using UnityEngine;

public class ItemDetailPanel : BlurEffectPanel
{
	EscapeItem it;
	public Transform Detail;
	public tk2dTextMesh Title;

	/// <summary>
	/// 表示
	/// </summary>
	/// <param name="info">Info.</param>
	public void Show(EscapeItem info)
	{
		GameManager.Sound.PlaySE(Sounds.se_itemget);
		ItemController.Instance.AddItem(info.ID);

		Title.text = Localize.Format(info.ID);

		Detail.Clear();
		it = GameManager.Instantiate<EscapeItem>(info);
		it.Parent = this;
		it.Sprite.SetSprite(ItemController.Instance.ItemAtlas, info.ID);
		it.transform.parent = Detail;
		it.transform.localPosition = Vector3.zero;
		it.gameObject.SetActive(true);
		it.transform.localScale = Vector3.one;
		it.gameObject.SetLayer(gameObject.layer, true);

		Show();

	}
	/// <summary>
	/// Same steps as Show.
	/// </summary>
	public void ShowCoin(EscapeItem info)
	{
		GameManager.Sound.PlaySE(Sounds.se_itemget);
		ItemController.Instance.AddItem(info.ID);
		
		Title.text = Localize.Format(info.ID);
		
		Detail.Clear();
		it = GameManager.Instantiate<EscapeItem>(info);
		it.Parent = this;
		it.Sprite.SetSprite(ItemController.Instance.ItemAtlas, info.ID);
		it.transform.parent = Detail;
		it.transform.localPosition = Vector3.zero;
		it.gameObject.SetActive(true);
		it.transform.localScale = Vector3.one;
		it.gameObject.SetLayer(gameObject.layer, true);
		
		Show();
		
	}

	protected override void OnPanelHided ()
	{
		base.OnPanelHided ();
		it.OnClosed();
		Detail.Clear();
		Singleton<GUIGroup>.Instance.ShowTerrifyingPanel();
	}
}

/*
 * Lists the hints for the current chapter, rebuilding the rows each time the panel starts showing,
 * and won't close while its detail panel is active.
 */
using UnityEngine;

public class HintPanel : Panel
{
	public Transform HintParent;
	public HintItem HintItemPrefab;
	public Camera DialogCamera;
	public UICamera NGUICamera;
	public tk2dTextMesh CoinLabel;
	public HintDetailPanel Detail;

	public override void Hide()
	{
		// 詳細が消えてる時のみ閉じる
		if(!Detail.gameObject.activeInHierarchy)
		{
			base.Hide();
		}
	}

	/// <summary>
	/// ゲーム中の表示状態
	/// </summary>
	protected override void OnPanelShowing ()
	{
		base.OnPanelShowing ();
		CoinLabel.text = "x" + ItemController.Instance.Coin.Value.ToString();

		HintParent.Clear();

		int index = 0;
		for(int i = 0; i < MasterDates.Hints.Count; i++)
		{
			HintData h = MasterDates.Hints[i];
			// Stage -1 marks a hint shown in every chapter.
			if(h.Stage == EscapeGameController.Instance.CurrentChapterIndex || h.Stage == -1)
			{
				HintItem hi = GameManager.Instantiate<HintItem>(HintItemPrefab);
				hi.transform.parent = HintParent;
				hi.Initialize(h);
				// index counts only matched hints, so rows stack 100 units apart: the third match
				// sits at y -200.
				hi.transform.localPosition = new Vector3(0f, index * -100, 0f);
				index ++;
			}
		}
	}

	/// <summary>
	/// ショップ表示
	/// </summary>
	public void ShowShop()
	{
		// ShopPanel turns this camera back on when it finishes hiding.
		Singleton<GUIGroup>.Instance.Hint.NGUICamera.enabled = false;
		Singleton<GUIGroup>.Instance.Shop.Show();
	}
}

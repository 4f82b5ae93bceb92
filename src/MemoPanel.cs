/*
 * Drawing memo with pen and eraser modes; PenObject's active state serves as the mode flag that
 * Pen and Eraser test. Each showing restarts in pen mode, and the paper is active only from fully
 * shown until hiding begins.
 */
using UnityEngine;

public class MemoPanel : Panel
{
	/// <summary>
	/// ペン
	/// </summary>
	public GameObject PenObject;
	/// <summary>
	/// 消しゴム
	/// </summary>
	public GameObject EraserObject;
	public MemoPaper Memo;

	protected override void OnPanelShowing()
	{
		base.OnPanelShowing();
		PenObject.SetActive(true);
		EraserObject.SetActive(false);
		Memo.IsEraserMode = false;
		Memo.gameObject.SetActive(false);
	}

	protected override void OnPanelShowed()
	{
		Memo.gameObject.SetActive(true);
	}

	protected override void OnPanelHideing()
	{
		Memo.gameObject.SetActive(false);
	}

	protected override void OnPanelHided ()
	{
		base.OnPanelHided ();
		Singleton<GUIGroup>.Instance.ShowTerrifyingPanel();
	}

	/// <summary>
	/// 消しゴムに切り替える
	/// </summary>
	public void Pen()
	{
		// Switches from pen to eraser mode when the pen is showing.
		if(PenObject.activeInHierarchy)
		{
			PenObject.SetActive(false);
			EraserObject.SetActive(true);
			Memo.IsEraserMode = true;
		}
	}
	/// <summary>
	/// ペンに切り替える
	/// </summary>
	public void Eraser()
	{
		if(!PenObject.activeInHierarchy)
		{
			PenObject.SetActive(true);
			EraserObject.SetActive(false);
			Memo.IsEraserMode = false;
		}
	}

	/// <summary>
	/// クリア
	/// </summary>
	public void Clear()
	{
		Memo.Clear();
	}
}

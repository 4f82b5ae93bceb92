/*
 * Shows a hint's title and body from its key, so key k reads k_title and k_content, and turns the
 * hint list's NGUI camera off while shown and back on once hidden.
 */
using UnityEngine;

public class HintDetailPanel : Panel
{
	public tk2dTextMesh Title;
	public tk2dTextMesh Content;

	/// <summary>
	/// 表示
	/// </summary>
	/// <param name="data">Data.</param>
	public void Show(HintData data)
	{
		Title.text = Localize.Format(data.Key + "_title");
		Content.text = Localize.Format(data.Key + "_content");

		Show();
	}

	protected override void OnPanelShowing ()
	{
		Singleton<GUIGroup>.Instance.Hint.NGUICamera.enabled = false;
	}

	protected override void OnPanelHided ()
	{
		Singleton<GUIGroup>.Instance.Hint.NGUICamera.enabled = true;
	}
}

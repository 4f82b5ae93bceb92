/*
 * A panel that hides itself on Awake and slides its PullBar up or down with iTween, moving its
 * local y to OpenY or CloseY over half a second.
 */
using UnityEngine;

public class PullBarPanel : Panel
{
	public GameObject PullBar;
	public PullBarPageController PageController;

	public float CloseX;
	public float CloseY;

	public float OpenX;
	public float OpenY;

	public bool IsOpen;
	public bool IsInitialized;

	private void Awake()
	{
		this.gameObject.SetActive(false);
	}

	public void Pull()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleDeveloper");
	}

	public void BarOpen()
	{
		iTween.MoveTo(this.PullBar.gameObject, iTween.Hash("y", OpenY, "time", 0.5, "islocal", true));
	}

	public void BarClose()
	{
		iTween.MoveTo(this.PullBar.gameObject, iTween.Hash("y", CloseY, "time", 0.5, "islocal", true));
	}
}

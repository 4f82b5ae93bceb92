/*
 * Shows a localized message over a dark backing that fades in, stays for 2 seconds and fades out.
 * Show localizes the key, sizes the backing by line count and starts two parallel color tweens;
 * OnShowCompleted starts the delayed fade-out, and OnHideCompleted clears the text and hides both
 * objects. Stop cancels this object's tweens and resets everything to hidden and transparent.
 */
using System;
using UnityEngine;

public class TextPanel : Panel
{
	public tk2dTextMesh Title;
	public tk2dSlicedSprite Back;
	
	protected override void Start ()
	{
		base.Start ();
		Stop ();
	}

	public void Stop(){
		iTween.Stop (gameObject);
		Title.gameObject.SetActive (false);
		Back.gameObject.SetActive (false);
		Title.color = new Color(1,1,1,0);
		Back.color = new Color(1,1,1,0);
		Title.text = string.Empty;
	}

	public void Show(Strings key){
		Show (key.ToString ());
	}
	
	public void Show (string textkey)
	{
		if(!string.IsNullOrEmpty(textkey)){
		var title = Localize.Format(textkey);
		// Repeating the text already on screen is ignored, so its current fade is not restarted.
		if(Title.text != title){
		Stop ();
		Title.gameObject.SetActive (true);
		Back.gameObject.SetActive (true);
		Title.text = title;
			// Backing height is 60 per line, so a two-line message gives 800 by 120.
			Back.dimensions = new Vector2(800,60*title.Split('\n').Length);
		iTween.ValueTo (gameObject, iTween.Hash ("from", new Color (1, 1, 1, 0), "to", new Color (1, 1, 1, 0.8f), "time", 0.5, "easetype", iTween.EaseType.linear, "onupdate", "OnColorUpdate", "oncomplete", "OnShowCompleted"));
		iTween.ValueTo (gameObject, iTween.Hash ("from", new Color (0, 0, 0, 0), "to", new Color (0, 0, 0, 0.6f), "time", 0.5, "easetype", iTween.EaseType.linear, "onupdate", "OnBackColorUpdate"));
			}
		}
	}
	
	void OnColorUpdate (Color a)
	{
		Title.color = a;
	}

	void OnBackColorUpdate(Color a){
		Back.color = a;
	}

	void OnShowCompleted ()
	{
		iTween.ValueTo (gameObject, iTween.Hash ("delay",2, "from", new Color (1, 1, 1, 0.8f), "to", new Color (1, 1, 1, 0), "time", 0.5, "easetype", iTween.EaseType.linear, "onupdate", "OnColorUpdate", "oncomplete", "OnHideCompleted"));
		iTween.ValueTo (gameObject, iTween.Hash ("delay",2,"from", new Color (0, 0, 0, 0.6f), "to", new Color (0, 0, 0, 0), "time", 0.5, "easetype", iTween.EaseType.linear, "onupdate", "OnBackColorUpdate"));
	}

	void OnHideCompleted ()
	{
		Title.text = string.Empty;
		Title.gameObject.SetActive (false);
		Back.gameObject.SetActive (false);
	}
	
	protected override void OnPanelHided ()
	{
	}
	
	protected override void OnPanelShowing ()
	{
		// Showing the panel also locks EscapeGameController's current chapter.
		EscapeGameController.Instance.CurrentChapter.Lock ();
	}
}

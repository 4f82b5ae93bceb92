/*
 * When shown, plays a ghost sound and sends Shadow across the panel in a random direction, then
 * hides the panel when the move completes.
 */
using UnityEngine;

public class TerrifyingPanel : Panel {
	public float MoveSpeed;
	public GameObject Shadow;
	protected override void OnPanelShowing ()
	{
	}
	
	protected override void OnPanelHided ()
	{
	}

	protected override void OnPanelShowed ()
	{
		base.OnPanelShowed ();
			GameManager.Sound.PlaySE(Sounds.se_ghost);
		// Random.Range with ints excludes 2, giving 0 or 1 with even odds; 0 keeps a positive x
		// scale and moves from 700 to -700, otherwise the scale is mirrored and it moves from -700
		// to 700, taking MoveSpeed seconds either way.
		if(Random.Range(0,2) == 0){

			Shadow.transform.localScale = new Vector3(Mathf.Abs( Shadow.transform.localScale.x),Shadow.transform.localScale.y,1);
			Shadow.transform.localPosition = new Vector3(700,0,0);
			iTween.MoveTo(Shadow.gameObject, iTween.Hash("x", -700, "time",MoveSpeed, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompletetarget", gameObject));
		}else
		{
			Shadow.transform.localScale = new Vector3(Mathf.Abs( Shadow.transform.localScale.x)*-1,Shadow.transform.localScale.y,1);
			Shadow.transform.localPosition = new Vector3(-700,0,0);
			iTween.MoveTo(Shadow.gameObject, iTween.Hash("x", 700, "time",MoveSpeed, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompletetarget", gameObject));
		}
	}
}

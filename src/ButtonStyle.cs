/*
 * Shared asset that describes how a button looks when pressed or normal. SetButtonState applies
 * the matching scale, either at once or through an iTween tween, plays the press sound and
 * enlarges the BoxCollider while pressed. It also sets the local position. Scale, sound and
 * collider changes happen only with EnableScale on, and position only with EnablePosition on.
 * OnEnable turns the OnPressedPlay name into the Sounds value used at press time.
 */
using UnityEngine;
using System;

public class ButtonStyle: ScriptableObject {
	public Sounds onPressedPlay;
	
	public bool EnableImage = false;
	

	public ButtonImageInfo ImageInfo;

	public bool EnableScale;

	
	// scaleの挙動
	public Vector3 NormalScale;

	[Serializable]
	public class ButtonScaleTween{
		public bool Enable;
		public float time;
		public iTween.EaseType easeType;
	}

	public ButtonScaleTween NormalScaleTween;


	public Vector3 PressedScale;
	public ButtonScaleTween PressedScaleTween;


	// posの挙動
	public bool EnablePosition = false;
	public Vector3 NormalPosition;
	public Vector3 PressedPosition;

	public string OnPressedPlay;

	#region MonoBehaviour
	/// <summary>
	/// OnPressedPlay must match a Sounds member name or Enum.Parse throws; when it is empty the
	/// serialized onPressedPlay value is kept.
	/// </summary>
	void OnEnable() {
		if( !string.IsNullOrEmpty( OnPressedPlay ) ) {
			onPressedPlay = ( Sounds )Enum.Parse( typeof( Sounds ), OnPressedPlay );
		}
	}

	#endregion

	#region interface
	/// <summary>
	/// 押下状態、通常状態のボタンのステージをセットします。
	/// </summary>
	/// <param name="button"></param>
	/// <param name="pressed"></param>
	public void SetButtonState( ButtonBase button, bool pressed, bool user ) {
		// Scale
		if( EnableScale ) {
			if( pressed ) {
				if( PressedScaleTween.Enable ) {
					iTween.ScaleTo( button.gameObject, iTween.Hash(
						"scale", PressedScale,
						"time", PressedScaleTween.time,
						"easetype", PressedScaleTween.easeType,
						"islocal", true ) );
				} else {
					button.transform.localScale = PressedScale;
				}
			} else {
				if( NormalScaleTween.Enable ) {
					iTween.ScaleTo( button.gameObject, iTween.Hash(
						"scale", NormalScale,
						"time", NormalScaleTween.time,
						"easetype", NormalScaleTween.easeType,
						"islocal", true ) );
				} else {
					button.transform.localScale = NormalScale;
				}
			}


			if( pressed ) {
				// The press sound lives inside the EnableScale branch, so a style without scaling
				// is silent.
				if( onPressedPlay != Sounds.None ) {
					GameManager.Sound.PlaySE( onPressedPlay );
				}
			}

			// The collider grows by 10 while the button shows pressed and shrinks back once it shows
			// normal, also when OnEnable resets a button whose release was missed.
			if(pressed != button.IsColliderGrown){
				// The cast relies on the BoxCollider that ButtonBase requires on every button.
				var boxColSize = ( ( BoxCollider )button.transform.collider ).size;
				if(!pressed){
					boxColSize.x-=10;
					boxColSize.y-=10;
				}else{
					boxColSize.x+=10;
					boxColSize.y+=10;
				}
				( ( BoxCollider )button.transform.collider ).size = boxColSize;
				// Recording the state makes repeated calls with the same pressed value leave the
				// size alone, so it never grows or shrinks twice in a row.
				button.IsColliderGrown = pressed;
			}

		}

		// Position
		if( EnablePosition ) {
			button.transform.localPosition = pressed ? PressedPosition : NormalPosition;
		}
	}
	#endregion
}

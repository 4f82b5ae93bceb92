/*
 * Label whose text comes from Localize.Format of the localize key, or of the object's name when
 * the key is empty. Its font follows the current LocalizeManager package. Start records the
 * original scale or font size so size factors always apply to that base.
 */
using UnityEngine;

public class LocalizeLabel : Label {
	[HideInInspector]
	public string localize;//!< ローカライズ名

	Vector3 oldSize;
	int oldfontSize;

	void Start() {
		if (ex != null) {
			oldSize = ex.scale;
		} else if (nguiLabel != null) {
			oldfontSize = nguiLabel.fontSize;
		} 

		UpdateLocalizeString(true);
	}


	public void UpdateLocalizeString( bool updateFont ) {
		if( updateFont ) {
			UpdateLocalizeFont();
		}

		if( string.IsNullOrEmpty( localize ) ) {
			Text = Localize.Format( name );
		} else {
			Text = Localize.Format( localize );
		}
	}

	public void UpdateLocalizeFont() {
		FontPackage font = Singleton<LocalizeManager>.Instance.CurrentPackage.Font;
		if (ex != null) {
			ex.font = font.BitmapFont;
			// A Size of 0 leaves the size unchanged; otherwise 1.5 on a scale of (1,1,1) gives
			// (1.5,1.5,1.5).
			if( font.Size != 0 ) {
				ex.scale = oldSize * font.Size;
			}
		} else if (nguiLabel != null) {
			nguiLabel.font = font.NGUIFont;
			if( font.Size != 0 ) {
				// The product is truncated to int: 20 with Size 1.3 gives 26.
				nguiLabel.fontSize = ( int )( oldfontSize * font.Size );
			}
		} else if( mesh != null ) {
			mesh.font = font.MeshFont;
		}
	}
}

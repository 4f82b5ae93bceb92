/*
 * Applies the current LocalizeManager font package to a label without changing its text. Start
 * stores the original scale or font size, then the font is swapped and the stored size multiplied
 * by any nonzero package Size.
 */
using UnityEngine;

public class LocalizeLabelStyle : Label {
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

	/// <summary>
	/// With false this does nothing, since there is no text to refresh; only true swaps the font.
	/// </summary>
	public void UpdateLocalizeString( bool updateFont ) {
		if( updateFont ) {
			UpdateLocalizeFont();
		}
	}

	public void UpdateLocalizeFont() {
		FontPackage font = Singleton<LocalizeManager>.Instance.CurrentPackage.Font;
		if (ex != null) {
			ex.font = font.BitmapFont;
			if( font.Size != 0 ) {
				ex.scale = oldSize * font.Size;
			}
		} else if (nguiLabel != null) {
			nguiLabel.font = font.NGUIFont;
			if( font.Size != 0 ) {
				nguiLabel.fontSize = ( int )( oldfontSize * font.Size );
			}
		} else if( mesh != null ) {
			mesh.font = font.MeshFont;
		}
	}
}

using UnityEngine;

/// <summary>
/// Wraps whichever text component exists, trying tk2d first, then NGUI, then TextMesh.
/// </summary>
public class Label: MonoBehaviour {

	protected tk2dTextMesh ex;
	protected TextMesh mesh;
	protected UILabel nguiLabel;

	void Awake() {
		ex = GetComponent<tk2dTextMesh>();
		mesh = GetComponent<TextMesh>();
		nguiLabel = GetComponent<UILabel>();

		// A Label with no supported text component fails in Awake.
		if( ex == null && mesh == null && nguiLabel == null ) {
			throw new System.NullReferenceException( "Text object is null." );
		}
	}

	public string Text {
		get {
			if( ex != null ) {
				return ex.text;
			} else if( nguiLabel != null ) {
				return nguiLabel.text;
			} else if( mesh != null ) {
				return mesh.text;
			} else {
				return string.Empty;
			}
		}
		set {
			if( ex != null ) {
				ex.text = value;
			} else if( nguiLabel != null ) {
				nguiLabel.text = value;
			} else if( mesh != null ) {
				mesh.text = value;
			} else {
				// Text may be set before Awake has run. In that case the components are looked up
				// here and the set is retried once one is found.
				ex = GetComponent<tk2dTextMesh>();
				mesh = GetComponent<TextMesh>();
				nguiLabel = GetComponent<UILabel>();
				if( ex != null || mesh != null || nguiLabel != null ) {
					Text = value;
				}
			}
		}
	}
}

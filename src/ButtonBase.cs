using UnityEngine;

/// <summary>
/// ButtonStyle casts the collider to BoxCollider and resizes it on user presses.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public abstract class ButtonBase: Control {

	public ButtonStyle Style;

	[System.NonSerialized]
	public tk2dSprite Image;

	public GameObject Tag;

	[System.NonSerialized]
	public bool IsColliderGrown;

	void Awake() {
		Image = GetComponent<tk2dSprite>();
	}

	#region MonoBehaviour
	/// <summary>
	/// Resets the normal look with user false; the collider shrinks back only if a missed release
	/// left it grown.
	/// </summary>
	void OnEnable() {
		if( Style != null ) {
			Style.SetButtonState( this, false, false );
		}
	}
	#endregion

	#region interface
	protected virtual void SetButtonState( bool pressed ) {
		if( Style != null ) {
			Style.SetButtonState( this, pressed, true );
		}
	}
	#endregion

	#region Control
	public override void OnPressed() {
		SetButtonState( true );
	}

	public override void OnRelease() {
		// The normal look is restored only while the button is active in the hierarchy.
		if (gameObject.activeInHierarchy) {
			SetButtonState( false );
		}
	}

	// OnPressと同じタイミングだが、こちらの方が処理をした感がはっきりしているので、基本的な処理は、こちらに記述する
	public virtual void OnClick( GameObject sender ) {
	}

	public override bool IsEnable( GameObject obj ) {
		return true;
	}

	#endregion
}

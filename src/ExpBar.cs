/*
 * Holds an experience amount clamped to 0..Max and draws it by scaling Bar along x to current/max,
 * either at once or through an iTween value tween that ends by invoking an optional callback.
 */
using UnityEngine;
using System;

/// <summary>
/// ExpBarに表示する情報のControler
/// </summary>
public class ExpBar: MonoBehaviour {

	public Transform Bar;
	public float Speed = 10f;

	[SerializeField]
	float current;

	public float max = 100;

	public float Max {
		get { return max; }
		// Max stays at least 1 so the ratio never divides by zero; Current is not re-clamped when
		// Max later shrinks.
		set { max = Mathf.Clamp( value, 1, int.MaxValue ); }
	}

	public float Current {
		get { return current; }
		set { current = Mathf.Clamp( value, 0, max ); }
	}

	public void UpdateProgress() {
		Bar.localScale = new Vector3(current/max,1,1);
	}
	public void UpdateProgress( Action callback ) {
		iTween.ValueTo( gameObject, iTween.Hash(
			"from",Bar.localScale,
			"to", new Vector3(current/max,1,1),
			"speed", 0.5,
			"easetype",iTween.EaseType.linear,
			"onupdate","OnScaleUpdate",
			"oncomplete" , "OnOperationComplete",
	        "oncompleteparams", callback
	        ) );
	}


	private void OnScaleUpdate( Vector3 scale ) {
		Bar.localScale = scale;
	}

	/// <summary>
	/// iTween calls this on completion with the callback passed as oncompleteparams; a null
	/// callback is ignored.
	/// </summary>
	private void OnOperationComplete( Action callback ) {
		if( callback != null ) {
			callback();
		}
	}
}

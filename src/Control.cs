using UnityEngine;

/// <summary>
/// Base for touch controls. IsEnable lets a subclass decline input for a given object.
/// </summary>
public abstract class Control: MonoBehaviour {
	/// <summary>
	/// Touch開始時の挙動
	/// </summary>
	public abstract void OnPressed();
	/// <summary>
	/// Touch終了時の挙動
	/// </summary>
	public abstract void OnRelease();
	/// <summary>
	/// 操作を有効化するかどうか
	/// </summary>
	/// <returns></returns>
	public virtual bool IsEnable( GameObject obj ) {
		return true;
	}
}

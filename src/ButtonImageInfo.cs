using UnityEngine;

/// <summary>
/// Button画像情報
/// </summary>
[System.Serializable]
public class ButtonImageInfo {
	/// <summary>
	/// ボタン用画像
	/// </summary>
	public tk2dSpriteAnimationClip Images;

	/// <summary>
	/// 通常状態のIndex
	/// </summary>
	public int Normal = 0;

	/// <summary>
	/// 押下状態のIndex
	/// </summary>
	public int Pressed = 1;

	/// <summary>
	/// 操作不可状態のIndex
	/// </summary>
	public int Disable = 2;
}

using UnityEngine;

// Project-own (not 2D Toolkit): ObjectExtends.ColorTo fills the fields after AddComponent.
public class tk2dColorAnimator : ColorAnimator
{
	public tk2dBaseSprite Sprite;
	public tk2dTextMesh Text;

	protected override void Apply(Color c)
	{
		if (Sprite != null)
			Sprite.color = c;
		if (Text != null)
			Text.color = c;
	}
}

using UnityEngine;

// ObjectExtends.ColorTo fills the fields after AddComponent.
public class MaterialColorAnimator : ColorAnimator
{
	public MeshRenderer Sprite;

	protected override void Apply(Color c)
	{
		Sprite.SetColor(c);
	}
}

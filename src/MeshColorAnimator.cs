using UnityEngine;

// ObjectExtends.ColorTo fills the fields after AddComponent.
public class MeshColorAnimator : ColorAnimator
{
	public MeshFilter Sprite;

	// One colour per vertex, so a mesh that had no colours yet is tinted too.
	protected override void Apply(Color c)
	{
		Color[] colors = new Color[Sprite.mesh.vertices.Length];
		for (int i = 0; i < colors.Length; i++)
			colors[i] = c;
		Sprite.mesh.colors = colors;
	}
}

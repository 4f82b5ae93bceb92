using UnityEngine;

// ObjectExtends.ColorTo fills the fields after AddComponent.
public class MeshColorAnimator : MonoBehaviour
{
	public MeshFilter Sprite;
	public Color FromColor;
	public Color ToColor;
	public float time;

	float elapsed;

	void Start()
	{
		Apply(FromColor);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp(elapsed / time, 0f, 1f) : 1f;
		Apply(Color.Lerp(FromColor, ToColor, t));
		if (t >= 1f)
			Destroy(this);
	}

	// One colour per vertex, so a mesh that had no colours yet is tinted too.
	void Apply(Color c)
	{
		Color[] colors = new Color[Sprite.mesh.vertices.Length];
		for (int i = 0; i < colors.Length; i++)
			colors[i] = c;
		Sprite.mesh.colors = colors;
	}
}

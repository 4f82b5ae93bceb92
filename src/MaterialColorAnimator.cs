using UnityEngine;

// ObjectExtends.ColorTo fills the fields after AddComponent.
public class MaterialColorAnimator : MonoBehaviour
{
	public MeshRenderer Sprite;
	public Color FromColor;
	public Color ToColor;
	public float time;

	float elapsed;

	void Start()
	{
		Sprite.SetColor(FromColor);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp(elapsed / time, 0f, 1f) : 1f;
		Sprite.SetColor(Color.Lerp(FromColor, ToColor, t));
		if (t >= 1f)
			Destroy(this);
	}
}

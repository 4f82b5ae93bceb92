using UnityEngine;

// Project-own (not 2D Toolkit): ObjectExtends.ColorTo fills the fields after AddComponent.
public class tk2dColorAnimator : MonoBehaviour
{
	public tk2dBaseSprite Sprite;
	public tk2dTextMesh Text;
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

	void Apply(Color c)
	{
		if (Sprite != null)
			Sprite.color = c;
		if (Text != null)
			Text.color = c;
	}
}

using UnityEngine;

// What the ColorTo animators share: a fade from FromColor to ToColor over time seconds, then the animator goes.
public abstract class ColorAnimator : MonoBehaviour
{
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

	protected abstract void Apply(Color c);
}

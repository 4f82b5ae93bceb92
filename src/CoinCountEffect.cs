using UnityEngine;

// The "+N" label of a coin pickup: rises and fades out, then removes itself.
public class CoinCountEffect : MonoBehaviour
{
	public tk2dTextMesh Count;
	public float Rise = 100f;
	public float Duration = 1f;

	float time;
	Vector3 from;

	void Start()
	{
		from = transform.position;
	}

	void Update()
	{
		time += Time.deltaTime;
		float t = Mathf.Clamp(time / Duration, 0f, 1f);
		transform.position = from + Vector3.up * (Rise * t);
		if (Count != null)
		{
			Color c = Count.color;
			c.a = 1f - t;
			Count.color = c;
		}
		if (t >= 1f)
			Destroy(gameObject);
	}
}

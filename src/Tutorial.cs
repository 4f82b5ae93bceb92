using UnityEngine;

// First-run guidance: Steps show one at a time. Once the last is passed the object is destroyed,
// so Instance compares == null and the HUD unblocks; the PlayerPrefs flag keeps it from coming back.
public class Tutorial : Singleton<Tutorial>
{
	public GameObject[] Steps;

	int step = -1;

	protected override void Initialize()
	{
		if (PlayerPrefs.GetInt("TutorialDone", 0) == 1)
			Destroy(gameObject);
	}

	// Start, not Initialize: Steps may be assigned after AddComponent.
	void Start()
	{
		if (step < 0)
			Next();
	}

	public void Next()
	{
		step++;
		for (int i = 0; i < Steps.Length; i++)
		{
			if (Steps[i] != null)
				Steps[i].SetActive(i == step);
		}
		if (step >= Steps.Length)
		{
			PlayerPrefs.SetInt("TutorialDone", 1);
			PlayerPrefs.Save();
			Destroy(gameObject);
		}
	}
}

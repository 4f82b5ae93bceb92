using UnityEngine;

// One row of the hint list; its button opens the hint's detail.
public class HintItem : MonoBehaviour
{
	public tk2dTextMesh Title;

	HintData data;

	public void Initialize(HintData data)
	{
		this.data = data;
		if (Title != null)
			Title.text = Localize.Format(data.Key + "_title");
		// Without a receiver the click would go to the hint panel.
		foreach (Button button in GetComponentsInChildren<Button>(true))
		{
			if (button.Receiver == null)
			{
				button.Receiver = gameObject;
				button.Method = "ShowDetail";
			}
		}
	}

	void ShowDetail()
	{
		Singleton<GUIGroup>.Instance.Hint.Detail.Show(data);
	}
}

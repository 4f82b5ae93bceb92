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
	}

	void ShowDetail()
	{
		Singleton<GUIGroup>.Instance.Hint.Detail.Show(data);
	}
}

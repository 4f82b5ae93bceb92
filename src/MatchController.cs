using UnityEngine;

public class MatchController : MonoBehaviour {
    public Camera GameCamera;

    public MatchItem MatchItemPrefab;
    public MatchItem MatchItem;
    public int AnswerCount;

    public void GameStart()
    {
        this.transform.Clear();
        this.AnswerCount = 0;
        // Clears previous children, resets the count and spawns a fresh answer set.
        this.MatchItem = GameManager.Instantiate<MatchItem>(this.MatchItemPrefab);
        this.MatchItem.transform.parent = this.transform;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = GameCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (this.MatchItem.Answers.Contains(hit.collider.gameObject))
                {
                    // Counts every tap on an answer object, so repeated taps on one answer also
                    // add up.
                    this.AnswerCount++;
                    if (this.AnswerCount >= this.MatchItem.Answers.Count)
                    {
                        Debug.Log("Clear");
                    }
                }
            }
        }
    }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spot-the-answer game. GameStart resets the counters and spawns a fresh MatchItem under this
/// transform. Update raycasts each left click through GameCamera. A hit on one of the MatchItem's
/// answer objects counts toward AnswerCount, and reaching the number of answers logs "Clear".
/// </summary>
public class MatchController : MonoBehaviour {
    public Camera GameCamera;

    public MatchItem MatchItemPrefab;
    public MatchItem MatchItem;
    public int AnswerCount;
    private List<GameObject> foundAnswers = new List<GameObject>();

    public void GameStart()
    {
        this.transform.Clear();
        this.AnswerCount = 0;
        this.foundAnswers.Clear();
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
                // MatchItem is read here, so GameStart must have run before any click hits a
                // collider.
                if (this.MatchItem.Answers.Contains(hit.collider.gameObject) && !this.foundAnswers.Contains(hit.collider.gameObject))
                {
                    // Each answer counts once, however often it is tapped.
                    this.foundAnswers.Add(hit.collider.gameObject);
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

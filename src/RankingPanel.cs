using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the ranking list rows and fills in Facebook profiles when they arrive.
/// </summary>
public class RankingPanel : MonoBehaviour 
{
	public FacebookRankingItem RankingItemPrafab;
	public Transform RankingItemParent;

	public List<FacebookRankingItem> RankingItems;

	/// <summary>
	/// ランキング表示
	/// </summary>
	public void ShowRanking()
	{
		GameManager.Service.Ranking.GetRanking(0, CreateRankingList);
	}

	/// <summary>
	/// ランキングリスト作成
	/// </summary>
	/// <param name="datas">Datas.</param>
	public void CreateRankingList(List<RankingData> datas)
	{
		// A new list replaces the rows of the last one.
		RankingItems.ForEach(item => Destroy(item.gameObject));
		RankingItems.Clear();
		for(int i = 0; i < datas.Count; i++)
		{
			// Ranks start at 1, in the order the service returns them.
			CreateRankingItem(i + 1, datas[i].Socre, datas[i].FacebookID);
		}
	}

	/// <summary>
	/// ランキングリスト作成
	/// </summary>
	/// <param name="users">Users.</param>
	public void CreateRankingList(List<FacebookUserData> users)
	{
		RankingItems.ForEach(item => Destroy(item.gameObject));
		RankingItems.Clear();
		for(int i = 0; i < users.Count; i++)
		{
			// Friend lists are shown with a score of 0.
			CreateRankingItem(i + 1, 0, users[i].uid).Refresh(users[i]);
		}
	}

	/// <summary>
	/// ランキングアイテムを作成
	/// </summary>
	/// <param name="no">No.</param>
	/// <param name="score">Score.</param>
	/// <param name="facebookID">Facebook ID.</param>
	public FacebookRankingItem CreateRankingItem(int no, int score, long facebookID)
	{
		FacebookRankingItem item = GameManager.Instantiate<FacebookRankingItem>(RankingItemPrafab);
		item.transform.parent = RankingItemParent;
		// Removes the prefab's own UIPanel so the row draws within the parent's panel.
		Destroy(item.GetComponent<UIPanel>());

		item.transform.localScale = Vector3.one;
		// Rows are 50 units apart, starting one row below the parent; rank 3 goes to y = -150.
		item.transform.localPosition = Vector3.down * no * 50;
		item.UID = facebookID.ToString();
		item.Score.text = score.ToString();
		// The rank is padded to two digits, so 7 shows as "07".
		item.No.text = no.ToString("D2");
		item.Name.gameObject.SetActive(false);
		item.Photo.gameObject.SetActive(false);

		RankingItems.Add(item);

		return item;
	}

	/// <summary>
	/// Ons the facebook profile comin.
	/// </summary>
	/// <param name="users">Users.</param>
	public void OnFacebookProfileComin(List<FacebookUserData> users)
	{
		foreach(FacebookUserData user in users)
		{
			foreach(FacebookRankingItem item in RankingItems)
			{
				// Matched by the ID as a string; every row with that ID is refreshed.
				if(user.uid.ToString().Equals(item.UID))
				{
					item.Refresh(user);
					item.Photo.Refresh();
				}
			}
		}
	}
}

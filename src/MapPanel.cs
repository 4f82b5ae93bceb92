/*
 * Shows the house map with the current room pulsing red and moves the player to another room
 * behind a fade.
 */
using UnityEngine;

public class MapPanel : Panel
{
	public Color Red;
	public Color Yellow;
	public tk2dBaseSprite[] Rooms;

	protected override void OnPanelShowing ()
	{
		base.OnPanelShowing ();
		for(int i = 0; i < Rooms.Length; i++)
		{
			iTween.Stop(Rooms[i].gameObject);
			// Rooms[i] stands for chapter i + 6: chapter 8 highlights Rooms[2], while chapter 5
			// (Doors) matches no room and leaves all yellow.
			Rooms[i].color = EscapeGameController.Instance.CurrentChapterIndex - 6 == i ? Red : Yellow;

			if(EscapeGameController.Instance.CurrentChapterIndex - 6 == i)
			{
				// The current room is drawn forward at z -20 (others at -10) and its colour
				// ping-pongs to dark red each second.
				Rooms[i].gameObject.transform.SetLocalZ (-20f);
				iTween.ValueTo(Rooms[i].gameObject, iTween.Hash(
						"from", Red,
						"to", new Color(0.63f, 0f, 0f, 1f),
						"onupdate", "OnColorUpdate",
						"time", 1,
						"easetype", iTween.EaseType.linear,
						"looptype", iTween.LoopType.pingPong
				));


			}
			else
			{
				Rooms[i].gameObject.transform.SetLocalZ (-10f);
			}
		}
	}

	/// <summary>
	/// 玄関へ移動
	/// </summary>
	void Genkan()
	{
		RoomChange(6);
	}
	/// <summary>
	/// 扉へ移動
	/// </summary>
	void Doors()
	{
		RoomChange(5);
	}
	/// <summary>
	/// 風呂へ移動
	/// </summary>
	void Bathroom()
	{
		RoomChange(9);
	}
	/// <summary>
	/// 子供部屋へ移動
	/// </summary>
	void ChildrenRoom()
	{
		RoomChange(7);
	}
	/// <summary>
	/// 居間へ移動
	/// </summary>
	void Living()
	{
		RoomChange(8);
	}

	/// <summary>
	/// ルームを変更
	/// </summary>
	/// <param name="index">Index.</param>
	void RoomChange(int index)
	{
		Singleton<GUIGroup>.Instance.Fade(
			() =>
			{
				// In the fade's first callback the map is deactivated and the chapter changed.
				GameManager.Sound.PlaySE(Sounds.se_ashioto);
				gameObject.SetActive(false);
				EscapeGameController.Instance.GotoChapter(index);
			},
			() =>
			{
			});
	}
}

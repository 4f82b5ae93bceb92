/*
 * Builds a horizontal row of pages from the service reply and lets the user swipe between them.
 * CreatePages fills PageParent with one child object per page. While the mouse is held, Update
 * drags PageParent; once it is released, Update eases PageParent to the slot of CurrentPage. Next,
 * Previous and the swipe code all write CurrentPage, which Update reads on every frame without
 * input.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class PullBarPageController : MonoBehaviour
{
	public PullBarService Service = new PullBarService();

	public Camera GUICamera;

	public LinkButton LinkButtonPrefab;
	public AppLinkButton AppLinkButtonPrefab;
	public Image ImagePrefab;

	public Vector2 StageButtonSize;
	public float SpaceOfPage;
	public Transform PageParent;

	public int StageCount;
	public int PageCount;

	public Vector3 StartPosition;
	public Vector3 StartPagesPosition;
	public int CurrentPage;
	public int StartPage;
	public float MoveSpeed;
	public float ActiveMoveTime;
	public float ActiveDistance;

	public PageButton[] PageButtons;
	public bool IsCreated;

	public float MoveTime;

	public GameObject[] Pages;

	public void CreatePages()
	{
		Service.RequestApps( pages =>
		{
			// A null reply, as given for a "*" response, returns before PageCount or PageParent
			// are touched.
			if( pages == null ) return;
			PageCount = pages.Count;

			PageParent.Clear();

			int page = 0;
			List<int> keys = pages.Keys.ToList();
			// Pages are laid out in sorted key order, not by key value: keys 2 and 5 get x
			// positions 0 and SpaceOfPage.
			keys.Sort();
			foreach( int key in keys)
			{
				GameObject go = new GameObject("page" + (page + 1));
				go.transform.parent = PageParent;
				go.transform.localPosition = new Vector3(page * SpaceOfPage, 0, 0f);

				foreach( var element in pages[key])
				{
					GameObject instance = null;
					if (element.type == PullBarService.ElementTypes.AppLinkButton) 
					{
						AppLinkButton button = GameManager.Instantiate<AppLinkButton>((UnityEngine.Object)AppLinkButtonPrefab);
						button.SetTexture(element.icon, element.label, element.version);
						button.Url = element.googleplay;
						instance = button.gameObject;
					}
					else if (element.type == PullBarService.ElementTypes.LinkButton) 
					{
						LinkButton button = GameManager.Instantiate<LinkButton>((UnityEngine.Object)LinkButtonPrefab);
						instance = button.gameObject;
						button.SetTexture(element.texture, element.textureversion);
						button.Url = element.link;

						// An empty link falls back to the element's googleplay value.
						if (string.IsNullOrEmpty(button.Url))
						{
							button.Url = element.googleplay;
						}
					}
					else if (element.type == PullBarService.ElementTypes.Image) 
					{
						Image button = GameManager.Instantiate<Image>((UnityEngine.Object)ImagePrefab);
						instance = button.gameObject;
						button.SetTexture(element.texture, element.textureversion);
					}

					instance.transform.parent = go.transform;
					instance.transform.localPosition = new Vector3(element.x, element.y, element.z);
				}

				page++;
			}
		});
	}

	public void FormatPages()
	{
		IsCreated = true;

		// Expects Pages to hold at least PageCount entries; fewer throw an index error.
		for(int i = 0; i < PageCount; i++)
		{
			Pages[i].transform.localPosition = new Vector3(i * SpaceOfPage, 0, 0f);
		}

		CurrentPage = 0;
	}

	public void Next()
	{
		// Next and Previous wrap around: with 3 pages, Next from 2 gives 0 and Previous from 0
		// gives 2.
		if(CurrentPage < PageCount - 1)
		{
			CurrentPage++;
		}
		else
		{
			CurrentPage = 0;
		}
	}
	
	public void Previous()
	{
		if(CurrentPage > 0)
		{
			CurrentPage--;
		}
		else
		{
			CurrentPage = PageCount - 1;
		}
	}

	private void Update ()
	{
		if( Input.GetMouseButtonDown(0) )
		{
			StartPosition = GUICamera.ScreenToWorldPoint(Input.mousePosition);
			StartPagesPosition = PageParent.transform.position;
			StartPage = CurrentPage;
			MoveTime = 0;
		}
		else if( Input.GetMouseButton(0) )
		{
			MoveTime += Time.deltaTime;
			Vector3 position = GUICamera.ScreenToWorldPoint(Input.mousePosition);
			float dx = position.x - StartPosition.x;

			if (MoveTime > ActiveMoveTime)
			{
				// After ActiveMoveTime the page follows a half-page threshold. With SpaceOfPage 10
				// and the row resting at page 1 (x -10), dx -6 gives (-10-6+10)/-5 = 1.2,
				// truncated to 1, plus 1 is page 2; dx -4 gives 0.8, truncated to 0, staying on
				// page 1.
				CurrentPage = (int)((StartPagesPosition.x + dx + (StartPage * SpaceOfPage))/(-SpaceOfPage/2)) + StartPage;
				
				int page = Mathf.Clamp(CurrentPage, 0, PageCount - 1);
				if(CurrentPage != page)
				{
					CurrentPage = page;
				}

			}

			Vector3 pos = new Vector3(StartPagesPosition.x + dx, PageParent.transform.position.y, PageParent.transform.position.z);
			
			// Moves under 0.1 units leave the position unchanged.
			if (Vector3.Distance(pos, PageParent.transform.position) > 0.1)
			{
				PageParent.transform.position = pos;
			}
		} 
		else if( Input.GetMouseButtonUp(0) )
		{
			// A short press that travelled more than ActiveDistance counts as a one-page flick;
			// swiping left goes to the next page.
			if(MoveTime < ActiveMoveTime)
			{
				Vector3 position = GUICamera.ScreenToWorldPoint(Input.mousePosition);

				if (Mathf.Abs(StartPosition.x - position.x) > ActiveDistance)
				{
					if( StartPosition.x > position.x )
					{
						CurrentPage = Mathf.Clamp(CurrentPage + 1, 0, PageCount - 1);
					}
					else
					{
						CurrentPage = Mathf.Clamp(CurrentPage - 1, 0, PageCount - 1);
					}
				}
			}
		}
		else
		{
			// With no button held, Lerp by Time.deltaTime * MoveSpeed closes a fraction of the gap
			// each frame, so the row eases toward x = -CurrentPage * SpaceOfPage.
			Vector3 pos = new Vector3(CurrentPage * -SpaceOfPage, PageParent.transform.position.y, PageParent.transform.position.z);
			
			if (Vector3.Distance(pos, PageParent.transform.position) > 0.1)
			{
				PageParent.transform.position = Vector3.Lerp(PageParent.transform.position, pos, Time.deltaTime * MoveSpeed);
			}
		}
	}
}

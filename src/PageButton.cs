/*
 * Marks a page indicator as current by toggling its FocusIcon.
 */
using UnityEngine;

public class PageButton : MonoBehaviour
{
	public GameObject FocusIcon;
	
	public void SetFocus(bool b)
	{
		FocusIcon.SetActive (b);
	}
}

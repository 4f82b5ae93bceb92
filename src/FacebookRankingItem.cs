/*
 * Fills one ranking row from FacebookUserData by setting and showing the name and storing the
 * photo URL; the photo downloads only once Photo.Refresh is called.
 */
using UnityEngine;

public class FacebookRankingItem : MonoBehaviour
{
	public string UID;
	public UILabel Score;
	public UILabel No;
	public UILabel Name;
	public FacebookProfilePhoto Photo;

	public void Refresh (FacebookUserData u)
	{
		Name.text = u.name;
		Name.gameObject.SetActive (true);
		Photo.Url = u.pic_square;
	}
}

public class FacebookUserData
{
	public long uid;
	public string name;
	public string pic_square;
}

using System.Collections;
using UnityEngine;

public class FacebookProfilePhoto : MonoBehaviour
{
	public string Url;

	public void Refresh ()
	{
		// The photo starts hidden (inactive), so the download runs on the service object.
		if (!string.IsNullOrEmpty (Url))
			GameManager.Service.StartCoroutine (Download (Url));
	}

	IEnumerator Download (string url)
	{
		WWW request = new WWW (url);
		yield return request;
		if (this != null && string.IsNullOrEmpty (request.error) && request.isDone)
		{
			var r = GetComponent<Renderer> ();
			if (r != null)
				r.material.SetTexture ("_MainTex", request.texture);
			gameObject.SetActive (true);
		}
	}
}

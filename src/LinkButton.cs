/*
 * A tappable button that opens its Url and can load its own picture, sizing both sprite and
 * collider to the downloaded texture.
 */
using UnityEngine;
using System.Collections;

public class LinkButton : Button
{
	public string Url;
	public MeshRenderer Sprite;
	public GameObject Loading;

	public void OnClick()
	{
		Application.OpenURL (Url);
	}

	public void Open()
	{
		// Open skips a null or empty Url and also records a page view, unlike OnClick.
		if (!string.IsNullOrEmpty(Url))
		{
			Application.OpenURL (Url);
			Native.TrackPageView(Url);
		}
	}

	public void SetTexture(string url, int version)
	{
		StartCoroutine (RequestAppsCoroutine (url, version));
	}

	private IEnumerator RequestAppsCoroutine(string url, int version)
	{
		// 通信開始
		WWW request = new WWW(url);
		
		yield return request;
		
		// On failure Loading stays active and no texture is applied; Dispose below still runs.
		if(string.IsNullOrEmpty(request.error) && request.isDone)
		{
			// データ解析
			Loading.SetActive(false);
			// Each read of request.texture makes a new texture, so it is read once.
			Texture2D texture = request.texture;
			Sprite.material.SetTexture("_MainTex", texture);
			Vector3 size = new Vector3(texture.width, texture.height, 1);
			((BoxCollider)collider).size = size;
			Sprite.transform.localScale = size;
		}
		request.Dispose();
	}
}

using UnityEngine;
using System.Collections;

public class Image : MonoBehaviour
{
	public GameObject Loading;
	public MeshRenderer Sprite;
	
	/// <summary>
	/// The version argument is passed along but never used for the download.
	/// </summary>
	public void SetTexture(string url, int version)
	{
		StartCoroutine (RequestAppsCoroutine (url, version));
	}

	private IEnumerator RequestAppsCoroutine(string url, int version)
	{
		// 通信開始
		WWW request = new WWW(url);

		yield return request;
		
		// On failure the Loading object stays active and the sprite keeps its old texture.
		if(string.IsNullOrEmpty(request.error) && request.isDone)
		{
			// データ解析
			Loading.SetActive(false);
			// Each read of request.texture makes a new texture, so it is read once.
			Texture2D texture = request.texture;
			Sprite.material.SetTexture("_MainTex", texture);
			// The quad is scaled to the picture's pixel size, so a 128x64 image becomes 128 by 64
			// world units.
			Sprite.transform.localScale = new Vector3(texture.width, texture.height, 1);
		}
		request.Dispose();
	}
}

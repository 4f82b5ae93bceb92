/*
 * Shows an app link button by downloading its icon and then its label image, running the coroutine
 * on GameManager.Service rather than on this object.
 */
using UnityEngine;
using System.Collections;

public class AppLinkButton : LinkButton
{
	public MeshRenderer Label;

	public void SetTexture(string icon, string label, int version)
	{
		GameManager.Service.StartCoroutine (RequestAppsCoroutine (icon, label, version));
	}

	// 画像呼び出し
	private IEnumerator RequestAppsCoroutine(string icon, string label, int version)
	{
		// 通信開始
		WWW request = new WWW(icon);
		
		yield return request;
		
		if(string.IsNullOrEmpty(request.error) && request.isDone)
		{
			// データ解析
			Loading.SetActive(false);
			Sprite.material.SetTexture("_MainTex", request.texture);
			// Scale and collider size equal the texture's pixel size, so a 64x32 icon gets a 64 by
			// 32 collider.
			Sprite.transform.localScale = new Vector3(request.texture.width, request.texture.height, 1);
			
			Vector3 size = new Vector3(request.texture.width, request.texture.height, 1);
			((BoxCollider)collider).size = size;
			Sprite.transform.localScale = size;
		}

		// The label request starts only after the icon request has ended, whether or not the icon
		// loaded.
		request = new WWW(label);
		yield return request;
		
		if(string.IsNullOrEmpty(request.error) && request.isDone)
		{
			// データ解析
			Loading.SetActive(false);
			Label.material.SetTexture("_MainTex", request.texture);
			Label.transform.localScale = new Vector3(request.texture.width, request.texture.height, 1);
		}

	}

}

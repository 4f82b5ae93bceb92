/*
 * Fetches the pull-bar layout from a web service and hands it to a callback, grouped by page
 * number. RequestApps runs the coroutine on GameManager.Service. The coroutine posts the JSON of a
 * PullBarPostData, passed through Encrypt, as the form field "data". A reply starting with "*"
 * gives a null callback; any other reply is passed through Decrypt and read as a JSON array of
 * elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PullBarService
{
	public enum ElementTypes
	{
		AppLinkButton,
		LinkButton,
		Image
	}

	public class Page
	{
		public List<Element> Elements;
	}

	public class Element
	{
		public string bundleid;
		public int page;
		public ElementTypes type;
		public float x;
		public float y;
		public float z;
		public string link;
		public string appid;
		public string icon;
		public string label;
		public int version;
		public string appstore;
		public string googleplay;
		public string texture;
		public int textureversion;
	}

	public void RequestApps(Action<Dictionary<int, List<Element>>> callback)
	{
		GameManager.Service.StartCoroutine (RequestAppsCoroutine (callback));
	}

	private IEnumerator RequestAppsCoroutine(Action<Dictionary<int, List<Element>>> callback)
	{
		// ポスト情報
		WWWForm form = new WWWForm ();
		PullBarPostData data = new PullBarPostData();
		form.AddField ("data", JsonMapper.ToJson(data).Encrypt());

		// 通信開始
		WWW request = new WWW( "https://services.example", form );
		
		yield return request;

		// A failed request ends without calling the callback, as a "#" reply does.
		if(request.isDone && string.IsNullOrEmpty(request.error))
		{
			// With no callback the reply is not parsed at all.
			if(callback != null)
			{
				if (request.text.StartsWith("*")) 
				{
					callback(null);
					yield break;
				}
				else if (request.text.StartsWith("#"))
				{
					yield break;
				}
			
				// データ解析

				string json = request.text.Decrypt();
				Dictionary<int, List<Element>> pages = new Dictionary<int, List<Element>>();

				JsonData jd = JsonMapper.ToObject(json);

				// Each array item becomes one Element; an empty array still yields an empty
				// dictionary passed to the callback.
				for(int i = 0; i < jd.Count; i++)
				{
					JsonData elem = jd[i];

					Element element = new Element();

					element.bundleid = Convert.ToString(elem["bundleid"]);
					element.page = Convert.ToInt32(elem["page"].ToString());
					// Enum.Parse here is case-sensitive and throws on an unknown type name.
					element.type = (ElementTypes)Enum.Parse(typeof(ElementTypes), Convert.ToString(elem["type"]));
					element.x = Convert.ToSingle(elem["x"].ToString());
					element.y = Convert.ToSingle(elem["y"].ToString());
					element.z = Convert.ToSingle(elem["z"].ToString());
					element.link = Convert.ToString(elem["link"]);
					element.appid = Convert.ToString(elem["appid"]);
					element.icon = Convert.ToString(elem["icon"]);
					element.label = Convert.ToString(elem["label"]);
					element.appstore = Convert.ToString(elem["appstore"]);
					element.googleplay = Convert.ToString(elem["googleplay"]);
					element.texture = Convert.ToString(elem["texture"]);
					element.version = Convert.ToInt32(elem["version"].ToString());
					element.textureversion = Convert.ToInt32(elem["textureversion"].ToString());

					// Elements with the same page value share one list, kept in reply order.
					if (!pages.ContainsKey(element.page))
					{
						pages.Add(element.page, new List<Element>());
					}
					
					pages[element.page].Add(element);
				}
				
				callback(pages);
			}
		}
	}
}

public class PullBarPostData : PostData
{
	public string RequestDate;
	public string Store;
	public string Language;

	public PullBarPostData()
	{
		// Stamps local time, the store and the system language name into the posted data.
		RequestDate	= System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
		Language = Application.systemLanguage.ToString();

		Service = "pullbar";
		Store = "googleplay";
	}
}

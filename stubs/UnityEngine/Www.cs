// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient; env WWW_REDIRECT="prefix=replacement;..." rewrites URLs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine;

public class WWW : IDisposable
{
	static readonly HttpClient http = new HttpClient(new SocketsHttpHandler { UseCookies = false }) { Timeout = TimeSpan.FromSeconds(30) };

	class Result
	{
		public string error;
		public byte[] bytes = new byte[0];
		public Dictionary<string, string> headers = new Dictionary<string, string>();
	}

	// Published in one write, so isDone and error never disagree on the main thread.
	volatile Result result;
	internal static int Pending;
	readonly CancellationTokenSource cancel = new CancellationTokenSource();
	Texture2D tex;

	public string url { get; }
	public bool isDone => result != null;
	public string error => result?.error;
	public byte[] bytes => result?.bytes ?? new byte[0];
	public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
	/// <summary>
	/// Jumps from 0 straight to 1 when the whole response is in, where Unity's WWW reports values
	/// in between while downloading.
	/// </summary>
	public float progress => isDone ? 1f : 0f;
	public int size => bytes.Length;
	public Dictionary<string, string> responseHeaders => result?.headers ?? new Dictionary<string, string>();
	public Texture2D texture => tex ??= Image();

	public WWW(string url) : this(url, (byte[])null, null) { }
	public WWW(string url, WWWForm form) : this(url, form.data, null) { }
	public WWW(string url, byte[] postData, Hashtable headers)
	{
		this.url = url;
		Interlocked.Increment(ref Pending);
		string to = Redirect(url);
		Task.Run(() => Fetch(to, postData, headers));
	}

	static string Redirect(string url)
	{
		foreach (string rule in (Environment.GetEnvironmentVariable("WWW_REDIRECT") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
		{
			int i = rule.IndexOf('=');
			if (i > 0 && url != null && url.StartsWith(rule.Substring(0, i), StringComparison.Ordinal)) return rule.Substring(i + 1) + url.Substring(i);
		}
		return url;
	}

	async Task Fetch(string url, byte[] postData, Hashtable headers)
	{
		var r = new Result();
		try
		{
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				r.bytes = await File.ReadAllBytesAsync(new Uri(url).LocalPath, cancel.Token);
			}
			else
			{
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (DictionaryEntry h in headers)
					{
						if (h.Value == null) continue;
						string key = h.Key.ToString(), value = Convert.ToString(h.Value, CultureInfo.InvariantCulture);
						if (!request.Headers.TryAddWithoutValidation(key, value) && request.Content != null)
						{
							request.Content.Headers.Remove(key);
							request.Content.Headers.TryAddWithoutValidation(key, value);
						}
					}
				using var response = await http.SendAsync(request, cancel.Token);
				r.bytes = await response.Content.ReadAsByteArrayAsync(cancel.Token);
				foreach (var h in response.Headers.Concat(response.Content.Headers))
					// Like Unity, several Set-Cookie headers leave only the last one.
					r.headers[h.Key.ToUpperInvariant()] = h.Key.Equals("Set-Cookie", StringComparison.OrdinalIgnoreCase) ? h.Value.Last() : string.Join(", ", h.Value);
				r.headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
				if (!response.IsSuccessStatusCode) r.error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
		}
		catch (Exception e)
		{
			r = new Result { error = string.IsNullOrEmpty(e.Message) ? e.GetType().Name : e.Message };
		}
		result = r;
		Interlocked.Decrement(ref Pending);
	}

	Texture2D Image()
	{
		var t = new Texture2D(8, 8) { name = Path.GetFileName(url) };
		t.LoadImage(bytes);
		return t;
	}

	public void LoadImageIntoTexture(Texture2D texture) => texture?.LoadImage(bytes);

	public void Dispose() => cancel.Cancel();
}

public class WWWForm
{
	readonly List<string> fields = new List<string>();
	public void AddField(string fieldName, string value) => fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value));
	public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
}

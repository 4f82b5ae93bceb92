using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class CommonMethod
{
	/// <summary>
	/// 分単位、秒単位で制限時間を表示する文字列に変換する。
	/// </summary>
	/// <returns>制限時間（文字列）</returns>
	/// <param name="time">Time.</param>
	/// <param name="showHour">If set to <c>true</c> show hour.</param>
	/// <param name="showMinute">If set to <c>true</c> show minute.</param>
	internal static string FormatTime(float time, bool showHour, bool showMinute)
	{
		string value = string.Empty;

		int hour, minute, seconds;
		if (showHour)
		{
			// Hours wrap at 24, so 90000 seconds shows "01" for the hour.
			hour = Mathf.FloorToInt(time / 3600 % 24);
			// A value of 10 or more is two digits; anything lower gets a leading zero. For
			// example, 3725 seconds with both flags gives "01:02:05".
			if (hour / 10 >= 1)
			{
				value += string.Empty + hour + ":";
			}
			else
			{
				value += "0" + hour + ":";
			}
		}

		if (showMinute)
		{
			// Minutes wrap at 60 even when hours are hidden, so 3725 seconds with only showMinute
			// gives "02:05", not "62:05".
			minute = Mathf.FloorToInt(time / 60 % 60);
			if (minute / 10 >= 1)
			{
				value += minute + ":";
			}
			else
			{
				value += "0" + minute + ":";
			}
		}

		seconds = Mathf.FloorToInt(time % 60);
		if (seconds / 10 >= 1)
		{
			value += seconds;
		}
		else
		{
			value += "0" + seconds;
		}

		return value;
	}

	/// <summary>
	/// urlのパラメータを取得する
	/// </summary>
	/// <returns>パラメータ</returns>
	/// <param name="url">Url.</param>
	/// <param name="key">Key.</param>
	internal static string GetURLParameter(string url, string key)
	{
		string parameter = string.Empty;
		// No query string gives the same empty result as a missing key or an empty value.
		if (!url.Contains("?")) return parameter;
		// Only the text between the first and a second "?" is read, and values are returned
		// without URL decoding.
		string query = url.Split('?')[1];
		foreach (string split in query.Split('&'))
		{
			string[] p = split.Split('=');
			if (p[0] == key)
			{
				// A bare "key" gives an empty string. "a=b=c" gives "b", because only the part
				// after the first "=" and before the next is kept.
				parameter = p.Length > 1 ? p[1] : string.Empty;
				break;
			}
		}
		return parameter;
	}

	/// <summary>
	/// URLのパラメータを取得する。
	/// </summary>
	/// <returns>The UR lparameter.</returns>
	/// <param name="url">URL.</param>
	internal static Dictionary<string,string > GetURLParameter(string url)
	{
		Dictionary<string,string> parameter = new Dictionary<string, string>();
		if (!url.Contains("?")) return parameter;
		string query = url.Split('?')[1];
		foreach (string split in query.Split('&'))
		{
			string[] p = split.Split('=');
			// The first of a repeated key wins, as in GetURLParameter(url, key).
			if (!parameter.ContainsKey(p[0])) parameter.Add( p[0] , p.Length > 1 ? p[1] : string.Empty );
		}
		return parameter;
	}

	/// <summary>
	/// TimeScaleに依存しないWaitForSecondsを作る
	/// </summary>
	/// <returns>The for seconds ignore time scale.</returns>
	/// <param name="time">Time.</param>
	internal static IEnumerator WaitForSecondsIgnoreTimeScale(float time)
	{
		// Uses real time, so it still finishes while Time.timeScale is 0. It checks once per
		// frame, so it can overrun by up to one frame.
		float targetTime = Time.realtimeSinceStartup + time;
		while (Time.realtimeSinceStartup < targetTime)
		{
			yield return new WaitForEndOfFrame();
		}
	}
}

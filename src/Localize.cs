/*
 * Maps a text key to the string for the system language. The table is JSON of key, then language
 * name, then text, read from the Strings TextAsset in Resources. A missing language falls back to
 * English, and any other gap gives the key back.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class Localize
{
	// text by key, then by SystemLanguage name
	static Dictionary<string, Dictionary<string, string>> table;

	public static void Load ()
	{
		var asset = Resources.Load<TextAsset> ("Strings");
		table = asset == null ? new Dictionary<string, Dictionary<string, string>> ()
			: JsonMapper.ToObject<Dictionary<string, Dictionary<string, string>>> (asset.text);
	}

	public static string Format (Strings key, params object[] args)
	{
		return Format (key.ToString (), args);
	}

	public static string Format (string key, params object[] args)
	{
		// Loaded on first use: Typewriter.OnEnable can run before LocalizeManager's Initialize.
		if (table == null)
			Load ();
		Dictionary<string, string> texts;
		string text;
		if (key == null || !table.TryGetValue (key, out texts) || texts == null
			|| !texts.TryGetValue (Application.systemLanguage.ToString (), out text) && !texts.TryGetValue ("English", out text) || text == null)
			return key;
		// Without args the text is returned as is, so braces in it are not parsed; a text "{0}
		// coins" with args 5 gives "5 coins".
		return args != null && args.Length > 0 ? string.Format (text, args) : text;
	}
}

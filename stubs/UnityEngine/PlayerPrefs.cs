// Stand-in for UnityEngine.PlayerPrefs: kept in a JSON file (env UNITY_PLAYERPREFS, default ./playerprefs.json) written by Save().
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine;

public static class PlayerPrefs
{
	class Store
	{
		public Dictionary<string, int> ints = new Dictionary<string, int>();
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		public Dictionary<string, string> strings = new Dictionary<string, string>();
	}
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
	static Store store;
	static string path;

	static Store S
	{
		get
		{
			if (store != null) return store;
			string p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
			path = Path.GetFullPath(string.IsNullOrEmpty(p) ? "playerprefs.json" : p);
			try { if (File.Exists(path)) store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options); }
			catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message); }
			store ??= new Store();
			store.ints ??= new Dictionary<string, int>();
			store.floats ??= new Dictionary<string, float>();
			store.strings ??= new Dictionary<string, string>();
			return store;
		}
	}

	public static void Reload() => store = null;

	/// <summary>
	/// Prefs reach the file only through this call, unlike Unity, which also saves them when the
	/// application quits, so changes made since the last Save are lost at exit.
	/// </summary>
	public static void Save()
	{
		try
		{
			string json = JsonSerializer.Serialize(S, options);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, json);
		}
		catch (Exception e) { Debug.LogError("PlayerPrefs: cannot write " + path + ": " + e.Message); }
	}

	public static bool HasKey(string key) => S.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key);
	public static void DeleteKey(string key) { S.ints.Remove(key); store.floats.Remove(key); store.strings.Remove(key); }
	public static void DeleteAll() { S.ints.Clear(); store.floats.Clear(); store.strings.Clear(); }

	// A key holds one kind at a time; getting it as another kind gives the default.
	public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
	public static float GetFloat(string key, float defaultValue = 0f) => S.floats.TryGetValue(key, out var v) ? v : defaultValue;
	public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out var v) ? v : defaultValue;
	public static void SetInt(string key, int value) { DeleteKey(key); store.ints[key] = value; }
	public static void SetFloat(string key, float value) { DeleteKey(key); store.floats[key] = value; }
	public static void SetString(string key, string value) { DeleteKey(key); store.strings[key] = value ?? ""; }
}

// Stand-in for UnityEngine.Resources: registered objects, else data files in Resources/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
		static readonly string[] textExtensions = { ".txt", ".json", ".csv", ".xml", ".bytes", ".html", ".htm", ".yaml" };

		public static void Register(string path, Object obj) => registered[path] = obj;
		internal static void Clear() { registered.Clear(); cache.Clear(); }
		/// <summary>
		/// Does nothing here and returns nothing, unlike Unity, where it unloads unreferenced
		/// assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type type)
		{
			if (registered.TryGetValue(path, out var r) && r)
			{
				if (type.IsInstanceOfType(r)) return r;
				if (r is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
			}
			if (cache.TryGetValue((path, type), out var o) && o) return o;
			o = Make(path, type);
			if (o) cache[(path, type)] = o;
			return o;
		}

		static string Find(string path, string[] extensions)
		{
			foreach (var e in extensions)
			{
				var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + e);
				if (File.Exists(f)) return f;
			}
			return null;
		}

		static Object Make(string path, Type type)
		{
			var name = Path.GetFileName(path);
			var text = Find(path, textExtensions);
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				if (text == null || type.IsAbstract) return null;
				var so = ScriptableObject.New(type);
				Serial.Fill(so, JsonMapper.ToObject(File.ReadAllText(text)));
				so.name = name;
				Engine.Call(so, "OnEnable", false, null, true, out _);
				return so;
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
				return text == null ? null : new TextAsset(File.ReadAllText(text)) { name = name };
			// Here a texture, and below a placeholder for other types, comes back even with no
			// file found; Unity gives null for a missing asset.
			if (type.IsAssignableFrom(typeof(Texture2D)))
			{
				var tex = new Texture2D(1, 1) { name = name };
				var image = Find(path, new[] { ".png", ".jpg", ".jpeg" });
				if (image != null) tex.LoadImage(File.ReadAllBytes(image));
				return tex;
			}
			if (type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
			var placeholder = (Object)Serial.Create(type);
			placeholder.name = name;
			return placeholder;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// The player: builds the scene, runs the frames, and reads one command a line from stdin or the file given.
public static class Program
{
	static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Scene.Build();
		Engine.Wait(0.1f);
		string line;
		while (!Application.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			var a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (!Run(a)) return;
			}
			catch (Exception e)
			{
				Console.WriteLine("! " + e.GetType().Name + ": " + e.Message);
			}
		}
		Quit();
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// One command line, as typed; false after quit. Tests drive the game through this too.
	public static bool Run(string line) => Run(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));

	static bool Run(string[] a)
	{
		switch (a[0])
		{
			case "show": Show(); break;
			case "tap": Tap(string.Join(" ", a.Skip(1))); break;
			case "tapat": Press(new Vector3(F(a[1]), F(a[2]), 0), Vector3.zero); break;
			case "drag": Drag(string.Join(" ", a.Skip(1).Take(a.Length - 3)), F(a[a.Length - 2]), F(a[a.Length - 1])); break;
			case "wait": Engine.Wait(F(a[1])); break;
			case "pause": Engine.Broadcast("OnApplicationPause", true); break;
			case "resume": Engine.Broadcast("OnApplicationPause", false); break;
			case "quit": Quit(); return false;
			default: Console.WriteLine("? commands: show, tap NAME, tapat X Y, drag NAME DX DY, wait SECONDS, pause, resume, quit"); break;
		}
		return true;
	}

	static void Quit()
	{
		Engine.Broadcast("OnApplicationQuit");
		PlayerPrefs.Save();
	}

	#region input
	static void Tap(string name)
	{
		var p = ScreenPoint(name);
		if (p.HasValue) Press(p.Value, Vector3.zero);
	}

	static void Drag(string name, float dx, float dy)
	{
		var p = ScreenPoint(name);
		if (!p.HasValue) return;
		var go = Find(o => o.name == name);
		var at = go != null ? go.transform.position : Vector3.zero;
		Press(p.Value, new Vector3(dx, dy, 0));
		// Where a dragged object went (or the new one of that name, if the game replaced it).
		var now = Find(o => o.name == name);
		if (now != null && (now != go || now.transform.position != at))
			Console.WriteLine(name + " at " + now.transform.position.x.ToString("0", CultureInfo.InvariantCulture) + ", " + now.transform.position.y.ToString("0", CultureInfo.InvariantCulture));
	}

	// Press at p, move by `move` over 10 frames (none for a tap), release.
	static void Press(Vector3 p, Vector3 move)
	{
		Input.SetMouse(p, true);
		Engine.Frame();
		if (move != Vector3.zero)
			for (int i = 1; i <= 10; i++)
			{
				Input.SetMouse(p + move * (i / 10f), true);
				Engine.Frame();
			}
		Input.SetMouse(p + move, false);
		Engine.Frame();
	}

	// The collider centre of the live active object NAME (or whose path ends with NAME, or that shows the sprite,
	// text or mesh texture NAME), through the camera that renders its layer.
	static Vector3? ScreenPoint(string name)
	{
		var go = Find(o => o.name == name || name.Contains("/") && Path(o.transform).EndsWith(name))
			?? Find(o => o.GetComponent<tk2dBaseSprite>() != null && o.GetComponent<tk2dBaseSprite>().SpriteName == name
				|| o.GetComponent<tk2dTextMesh>() != null && o.GetComponent<tk2dTextMesh>().text == name
				|| o.GetComponent<MeshRenderer>() != null && o.GetComponent<MeshRenderer>().sharedMaterial.mainTexture != null
					&& o.GetComponent<MeshRenderer>().sharedMaterial.mainTexture.name == name);
		if (go == null)
		{
			Console.WriteLine("! no active object " + name);
			return null;
		}
		var box = go.GetComponent<BoxCollider>();
		var world = go.transform.position + (box != null ? box.center : Vector3.zero);
		var cam = Camera.allCameras.Where(c => (c.cullingMask & (1 << go.layer)) != 0)
			.OrderByDescending(c => Shared(c.transform, go.transform)).FirstOrDefault();
		if (cam == null)
		{
			Console.WriteLine("! no camera renders " + name);
			return null;
		}
		var p = cam.WorldToScreenPoint(world);
		return new Vector3(p.x, p.y, 0);
	}

	// Prefers an enabled collider, then the front-most (smallest z).
	static GameObject Find(Func<GameObject, bool> match)
	{
		return Engine.Objects.Where(o => o.activeInHierarchy && match(o))
			.OrderBy(o => o.GetComponent<BoxCollider>() != null && o.GetComponent<BoxCollider>().enabled ? 0 : 1)
			.ThenBy(o => o.transform.position.z).FirstOrDefault();
	}

	// Depth of the deepest common ancestor: a room's own camera wins over the scene's.
	static int Shared(Transform a, Transform b)
	{
		var up = new List<Transform>();
		for (var t = b; t != null; t = t.parent) up.Add(t);
		for (var t = a; t != null; t = t.parent)
		{
			int i = up.IndexOf(t);
			if (i >= 0) return up.Count - i;
		}
		return 0;
	}
	#endregion

	#region show
	static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

	static void Show()
	{
		var panels = Engine.Objects.Select(o => o.GetComponent<Panel>()).Where(p => p != null && p.gameObject.activeInHierarchy).ToList();
		Console.WriteLine("panels: " + string.Join(", ", panels.Select(p =>
			p.name + (p.Status == PanelBase.PanelStatus.Showed ? "" : "(" + p.Status + ")"))));
		var roots = new List<Transform> { Scene.UIRoot };
		var chapter = EscapeGameController.Instance != null ? EscapeGameController.Instance.CurrentChapter : null;
		if (chapter != null && chapter.gameObject.activeInHierarchy)
		{
			Console.WriteLine("chapter " + EscapeGameController.Instance.CurrentChapterIndex + ": " + chapter.name);
			roots.Add(chapter.transform);
		}
		foreach (var p in panels)
			if (!roots.Any(r => p.transform.IsChildOf(r))) roots.Add(p.transform);
		foreach (var r in roots)
		{
			var lines = new List<KeyValuePair<string, string>>();
			Collect(r, null, lines);
			// One line per parent: its showing children, comma-separated.
			for (int i = 0; i < lines.Count; i++)
			{
				var s = "  " + lines[i].Key + ": " + lines[i].Value;
				while (i + 1 < lines.Count && lines[i + 1].Key == lines[i].Key && s.Length < 110)
					s += ", " + lines[++i].Value;
				Console.WriteLine(s);
			}
		}
	}

	// Each active object that shows a text or sprite: (parent path, name "text" [sprite] rgb=tint a=alpha).
	static void Collect(Transform t, string parent, List<KeyValuePair<string, string>> lines)
	{
		if (!t.gameObject.activeInHierarchy) return;
		var s = "";
		var text = t.GetComponent<tk2dTextMesh>();
		if (text != null && !string.IsNullOrEmpty(text.text)) s += " \"" + Clip(text.text) + "\"" + Alpha(text.color);
		var label = t.GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(label.text)) s += " \"" + Clip(label.text) + "\"" + Alpha(label.color);
		var sprite = t.GetComponent<tk2dBaseSprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.SpriteName)) s += " [" + sprite.SpriteName + "]" + Tint(sprite.color);
		// Meshes show their texture (alpha from the material and vertex colours), strokes their points, lights their intensity.
		var mesh = t.GetComponent<MeshRenderer>();
		if (mesh != null && mesh.sharedMaterial.mainTexture != null)
		{
			var c = mesh.sharedMaterial.color;
			var f = t.GetComponent<MeshFilter>();
			if (f != null && f.sharedMesh != null && f.sharedMesh.colors.Length > 0) c.a *= f.sharedMesh.colors[0].a;
			s += " [" + mesh.sharedMaterial.mainTexture.name + "]" + Alpha(c);
		}
		var line = t.GetComponent<LineRenderer>();
		if (line != null) s += " line(" + line.VertexCount + " points)";
		var light = t.GetComponent<Light>();
		if (light != null && light.enabled) s += " light=" + light.intensity.ToString("0.00", CultureInfo.InvariantCulture);
		if (s.Length > 0) lines.Add(new KeyValuePair<string, string>(parent ?? "", t.name + s));
		var path = parent == null ? t.name : parent + "/" + t.name;
		foreach (Transform c in t) Collect(c, path, lines);
	}

	static string Clip(string s)
	{
		s = s.Replace("\n", "\\n");
		return s.Length > 70 ? s.Substring(0, 67) + "..." : s;
	}

	static string Tint(Color c) => (c.r < 1f || c.g < 1f || c.b < 1f ? " rgb=" + string.Join(",", new[] { c.r, c.g, c.b }.Select(v => v.ToString("0.00", CultureInfo.InvariantCulture))) : "") + Alpha(c);

	static string Alpha(Color c) => c.a < 1f ? " a=" + c.a.ToString("0.00", CultureInfo.InvariantCulture) : "";
	#endregion
}

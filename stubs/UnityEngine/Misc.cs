// Stand-in for UnityEngine's Debug, Application, Screen, Handheld, Android bridge, animation and editor-GUI APIs (Unity is not available here).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Debug
{
	public static void Log(object message) => Console.Out.WriteLine(message ?? "Null");
	public static void LogError(object message) => Console.Out.WriteLine("ERROR: " + (message ?? "Null"));
}

public enum SystemLanguage
{
	Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
	French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish,
	Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
	ChineseSimplified, ChineseTraditional, Unknown
}

public static class Application
{
	public static bool QuitRequested;
	static SystemLanguage? language;
	public static bool isPlaying => true;
	public static string persistentDataPath => Directory.CreateDirectory(Path.GetFullPath("persistent")).FullName;
	// Settable so the host can pick the language; the default comes from UNITY_LANGUAGE.
	public static SystemLanguage systemLanguage
	{
		get => language ??= Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;
		set => language = value;
	}
	public static void OpenURL(string url) => Debug.Log("[OpenURL] " + url);
	public static void Quit() { QuitRequested = true; Debug.Log("[Application] Quit"); }
	public static void LoadLevel(int index) => Debug.Log("[Application] LoadLevel " + index);
	// Nothing is rendered, so the screenshot is a blank image of the screen's size.
	public static void CaptureScreenshot(string filename)
	{
		try { File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height).EncodeToPNG()); }
		catch (Exception e) { Debug.LogError("CaptureScreenshot: " + e.Message); }
	}
}

public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

public static class Screen
{
	public static int width = 960, height = 640;
	public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
}

public static class Handheld
{
	public static void Vibrate() => Debug.Log("[vibrate]");
}

public class AndroidJavaClass : IDisposable
{
	public static List<string> Calls = new List<string>();
	readonly string className;
	public AndroidJavaClass(string className) { this.className = className; }
	public void CallStatic(string methodName, params object[] args) => Record(methodName, args);
	public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return default; }
	void Record(string method, object[] args)
	{
		Calls.Add(className + "." + method + "(" + string.Join(",", args ?? new object[0]) + ")");
		// Billing never charges here, so a purchase stays unpaid.
		Debug.Log(method == "requestPurchase" ? "[billing] requestPurchase " + args[0] + ": unpaid" : "[android] " + className + "." + method);
	}
	public void Dispose() { }
}

public class AnimationClip : Object
{
	public float length;
}

public class Animation : Behaviour
{
	// A clip plays for its length in scaled time; its curves are not sampled (the host sets what they would drive).
	public AnimationClip clip;
	float end = -1;
	public bool isPlaying => Time.time < end;
	public bool Play()
	{
		if (clip == null) return false;
		end = Time.time + clip.length;
		return true;
	}
}

public class Animator : Behaviour
{
}

public class Event
{
	public Vector2 mousePosition;
	// GUI coordinates count down from the top of the screen.
	public static Event current => new Event { mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) };
}

public static class GUI
{
	public static bool Button(Rect position, string text) => false;
}

public static class Gizmos
{
	public static void DrawSphere(Vector3 center, float radius) { }
}

using System;
using System.IO;
using UnityEngine;

// A test that plays the example's scene: Start() builds it as the host does, Do() runs host commands and returns what they printed.
public abstract class Play : Fresh
{
	protected const string Index = "Record0#EscapeGameController_EscapeGameControllerCurrentChapterIndex";
	protected const string Items = "Record0#ItemController_ItemControllerItems";

	protected static void Start()
	{
		Scene.Build();
		Engine.Wait(0.1f);
	}

	protected static string Do(params string[] lines)
	{
		var was = Console.Out;
		var o = new StringWriter();
		Console.SetOut(o);
		try { foreach (var l in lines) Program.Run(l); }
		finally { Console.SetOut(was); }
		return o.ToString();
	}

	// Continues a saved game in chapter `index` (tutorial seen) holding `items`, up to the end of the chapter's opening.
	protected static string At(int index, params string[] items)
	{
		Played();
		PlayerPrefs.SetInt("IsStartChapter", 1);
		PlayerPrefs.SetInt(Index, index);
		if (items.Length > 0) PlayerPrefs.SetString(Items, "[\"" + string.Join("\",\"", items) + "\"]");
		return Continue();
	}

	// Starts again and continues the saved game. The random scare after closing a panel is off: it would swallow the next tap.
	protected static string Continue()
	{
		Start();
		Singleton<GUIGroup>.Instance.TerrifyingRate = 0;
		return Do("tap Continue", "wait 6");
	}

	// The saved state of a first run that has seen the opening.
	protected static void Played()
	{
		PlayerPrefs.SetInt("GamePlayFlag", 1);
	}
}

using System;
using System.IO;
using UnityEngine;

// A test that plays the example's scene: Start() builds it as the host does, Do() runs host commands and returns what they printed.
public abstract class Play : Fresh
{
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

	// The saved state of a first run that has seen the opening.
	protected static void Played()
	{
		PlayerPrefs.SetInt("GamePlayFlag", 1);
	}
}

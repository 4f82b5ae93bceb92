using System;
using System.IO;
using UnityEngine;

// Each test starts on an empty engine and its own empty prefs file.
public abstract class Fresh
{
	protected Fresh()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"));
		PlayerPrefs.Reload();
		Engine.Reset();
	}
}

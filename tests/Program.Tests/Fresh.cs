using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// Each test starts on an empty engine and its own empty prefs file.
public abstract class Fresh
{
	protected Fresh()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"));
		PlayerPrefs.Reload();
		Engine.Reset();
		// Persistence reads the sound settings once per process: back to their defaults without writing them.
		foreach (var f in new[] { "isEnableSound", "isEnableMusic" })
			typeof(SystemSettingsPersistence).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Persistence.SystemSettings, true);
	}
}

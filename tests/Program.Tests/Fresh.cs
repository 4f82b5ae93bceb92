using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// Each test starts on an empty engine, its own empty prefs file and the same random draws.
public abstract class Fresh
{
	protected Fresh()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"));
		PlayerPrefs.Reload();
		Environment.SetEnvironmentVariable("UNITY_RANDOM_SEED", "1");
		Engine.Reset();
		// Persistence reads the sound settings once per process: back to their defaults without writing them.
		foreach (var f in new[] { "isEnableSound", "isEnableMusic" })
			typeof(SystemSettingsPersistence).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Persistence.SystemSettings, true);
	}
}

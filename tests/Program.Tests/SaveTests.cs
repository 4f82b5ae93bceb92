using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveTests : Fresh
{
	class Probe : SaveLoadMonoBehaviour
	{
		public override void Save(bool commit) { }
		public override void Load() { }
		public void Set(string key, object value) { SetData(key, value); }
		public T Get<T>(string key, T fallback) { return GetData<T>(key, fallback); }
	}

	[Fact]
	public void SaveLoadMonoBehaviour_keys_by_record_and_type_and_round_trips_each_kind()
	{
		var probe = new GameObject("p").AddComponent<Probe>();
		SaveLoadMonoBehaviour.Record = 2;
		probe.Set("i", 7);
		probe.Set("b", true);
		probe.Set("f", 1.5f);
		probe.Set("s", "text");
		probe.Set("l", new List<string> { "a", "b" });
		Assert.Equal(7, PlayerPrefs.GetInt("Record2#Probe_i"));
		Assert.Equal(1, PlayerPrefs.GetInt("Record2#Probe_b"));
		Assert.Equal("[\"a\",\"b\"]", PlayerPrefs.GetString("Record2#Probe_l"));
		PlayerPrefs.Save();
		PlayerPrefs.Reload();
		Assert.Equal(7, probe.Get("i", 0));
		Assert.True(probe.Get("b", false));
		Assert.Equal(1.5f, probe.Get("f", 0f));
		Assert.Equal("text", probe.Get("s", ""));
		Assert.Equal(new List<string> { "a", "b" }, probe.Get<List<string>>("l", null));
		SaveLoadMonoBehaviour.Record = 0;
		Assert.Equal(-1, probe.Get("i", -1));
	}
}

/*
 * Checks the save layer against PlayerPrefs: SaveLoadMonoBehaviour and Persistence write keys of
 * the form Record<n>#<Type>_<key> and read them back after a save and reload. With MultiData on,
 * every touched key is also pooled, so ClearDate can delete a single record. Further tests cover
 * SystemSettings writing only on a change, MasterData lookup, RuntimeData values flowing to
 * binders, and OutParam disposal. Dispose returns the static MultiData switch and both Record
 * counters to their defaults, so a record number set by one test never reaches the next.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SaveTests : Fresh, IDisposable
{
	/// <summary>
	/// xUnit calls this after each test, so it resets the statics even when a test fails before
	/// reaching its own reset.
	/// </summary>
	public void Dispose()
	{
		Properties.MultiData = false;
		SaveLoadMonoBehaviour.Record = 0;
		Persistence.Record = 0;
	}

	/// <summary>
	/// Exposes the protected SetData and GetData so the tests can call them directly; Save and Load
	/// are empty because only the key scheme is under test.
	/// </summary>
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
		// Keys below carry this record: key "i" becomes Record2#Probe_i, the component's class
		// name joined to the key.
		SaveLoadMonoBehaviour.Record = 2;
		probe.Set("i", 7);
		probe.Set("b", true);
		probe.Set("f", 1.5f);
		probe.Set("s", "text");
		probe.Set("l", new List<string> { "a", "b" });
		Assert.Equal(7, PlayerPrefs.GetInt("Record2#Probe_i"));
		// A bool is stored as an int, 1 for true.
		Assert.Equal(1, PlayerPrefs.GetInt("Record2#Probe_b"));
		// A list of strings is stored as a JSON array string.
		Assert.Equal("[\"a\",\"b\"]", PlayerPrefs.GetString("Record2#Probe_l"));
		PlayerPrefs.Save();
		// Save then Reload make the gets below read what reached the prefs file, not only values
		// held in memory.
		PlayerPrefs.Reload();
		Assert.Equal(7, probe.Get("i", 0));
		Assert.True(probe.Get("b", false));
		Assert.Equal(1.5f, probe.Get("f", 0f));
		Assert.Equal("text", probe.Get("s", ""));
		Assert.Equal(new List<string> { "a", "b" }, probe.Get<List<string>>("l", null));
		// Record 0 has no Record0#Probe_i key, so the fallback -1 comes back.
		SaveLoadMonoBehaviour.Record = 0;
		Assert.Equal(-1, probe.Get("i", -1));
	}

	[Fact]
	public void MultiData_pools_the_keys_read_or_written_and_ClearDate_deletes_only_that_records()
	{
		// With MultiData on, each key read or written is appended to UnitySaveDataKeyPool, which
		// starts with a comma.
		Properties.MultiData = true;
		var probe = new GameObject("p").AddComponent<Probe>();
		SaveLoadMonoBehaviour.Record = 1;
		probe.Set("i", 1);
		SaveLoadMonoBehaviour.Record = 2;
		probe.Set("i", 2);
		// Reading a missing key also adds it to the pool, as Record2#Probe_r shows.
		probe.Get("r", 0);
		Persistence.Record = 1;
		// Persistence shares the same pool and key form, using the class name Thing.
		Persistence.SetData(new Thing(), "n", 3);
		var pool = ",Record1#Probe_i,Record2#Probe_i,Record2#Probe_r,Record1#Thing_n";
		Assert.Equal(pool, PlayerPrefs.GetString("UnitySaveDataKeyPool"));
		// Deletes the pooled keys of record 1 from both writers; the Record2 key survives, and the
		// pool string itself is left unchanged.
		SaveLoadMonoBehaviour.ClearDate(1);
		Assert.False(PlayerPrefs.HasKey("Record1#Probe_i") || PlayerPrefs.HasKey("Record1#Thing_n"));
		Assert.Equal(2, PlayerPrefs.GetInt("Record2#Probe_i"));
		Persistence.ClearDate(2);
		Assert.False(PlayerPrefs.HasKey("Record2#Probe_i"));
		Assert.Equal(pool, PlayerPrefs.GetString("UnitySaveDataKeyPool"));
		Properties.MultiData = false;
		// With MultiData off, ClearDate removes the pool key itself.
		Persistence.ClearDate(5);
		Assert.False(PlayerPrefs.HasKey("UnitySaveDataKeyPool"));
	}

	/// <summary>
	/// Fields marked Saveable are stored; an empty name falls back to the field name
	/// (Record3#Thing_On), a null name still round trips, and Unsaved has no attribute.
	/// </summary>
	class Thing
	{
		[Saveable("n")] public int Count;
		[Saveable("")] public bool On;
		[Saveable(null)] public float Rate;
		[Saveable("s")] public string Text;
		[Saveable("l")] public List<string> List;
		public int Unsaved;
	}

	[Fact]
	public void Persistence_Save_then_FillData_round_trips_each_Saveable_field_under_the_Record()
	{
		Persistence.Record = 3;
		Persistence.Save(new Thing { Count = 7, On = true, Rate = 1.5f, Text = "text", List = new List<string> { "a" }, Unsaved = 9 });
		Assert.Equal(1, PlayerPrefs.GetInt("Record3#Thing_On"));
		PlayerPrefs.Reload();
		var back = new Thing();
		Persistence.FillData(back);
		// Unsaved was 9 when saved but reads back 0, because a fresh Thing is filled and the field
		// is never stored.
		Assert.Equal((7, true, 1.5f, "text", 0), (back.Count, back.On, back.Rate, back.Text, back.Unsaved));
		Assert.Equal(new List<string> { "a" }, back.List);
		Persistence.Record = 0;
		// Record 0 has no keys, so FillData sets each field to its default and overwrites what
		// back already held.
		Persistence.FillData(back);
		Assert.Equal((0, false, (List<string>)null), (back.Count, back.On, back.List));
	}

	[Fact]
	public void SystemSettings_setter_saves_to_disk_only_on_a_change()
	{
		// The in-memory value differs, so the set writes and saves; after DeleteAll the in-memory
		// value is already false, so the same set writes nothing.
		Persistence.SystemSettings.IsEnableSound = false;
		PlayerPrefs.Reload();
		Assert.Equal(0, PlayerPrefs.GetInt("Record0#SystemSettingsPersistence_IsEnableSound", 1));
		PlayerPrefs.DeleteAll();
		Persistence.SystemSettings.IsEnableSound = false;
		Assert.False(PlayerPrefs.HasKey("Record0#SystemSettingsPersistence_IsEnableSound"));
	}

	/// <summary>
	/// A concrete subclass, so Resources.Load can return a MasterData keyed by string with ItemData
	/// rows.
	/// </summary>
	class Rows : MasterData<string, ItemData> { }

	[Fact]
	public void MasterData_loaded_from_resources_finds_by_key_rows_added_later_and_none_after_Clear()
	{
		var rows = Resources.Load<Rows>("ItemTable");
		Assert.Equal("item_piece2", rows.FindByKey("item_photo").FromB);
		var added = new ItemData { ID = "item_new" };
		rows.AddRange(new[] { added });
		Assert.Same(added, rows.FindByKey("item_new"));
		// After Clear, a lookup throws KeyNotFoundException instead of returning null.
		rows.Clear();
		Assert.Throws<KeyNotFoundException>(() => rows.FindByKey("item_photo"));
	}

	/// <summary>
	/// The HP setter raises OnPropertyChanged with the property name, and the binders listen for
	/// that.
	/// </summary>
	class Stats : RuntimeData
	{
		int hp = 30;
		public int HP { get { return hp; } set { hp = value; OnPropertyChanged("HP", value); } }
		public override void Save(bool commit) { }
		public override void Load() { }
		public override void Initialize() { }
	}

	/// <summary>
	/// Sets the private Source and Property fields by reflection, as the inspector would, before
	/// the binder's first frame.
	/// </summary>
	static T Bind<T>(string name, RuntimeData source, string property) where T : DataBinder
	{
		var binder = new GameObject(name).AddComponent<T>();
		typeof(DataBinder).GetField("Source", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(binder, source);
		typeof(DataBinder).GetField("Property", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(binder, property);
		return binder;
	}

	[Fact]
	public void RuntimeData_values_reach_a_LabelBinder_by_Property_and_a_ProgressBinder_by_name()
	{
		var stats = new GameObject("stats").AddComponent<Stats>();
		var label = Bind<LabelBinder>("label", stats, "HP").GetComponent<tk2dTextMesh>();
		// With an empty Property, the ProgressBinder matches by its GameObject name, HP.
		var bar = Bind<ProgressBinder>("HP", stats, "").GetComponent<ProgressBar>();
		// One frame lets both binders start and pull the initial 30.
		Engine.Frame();
		Assert.Equal(("30", 30), (label.text, bar.Current));
		stats.HP = 45;
		Assert.Equal(("45", 45), (label.text, bar.Current));
		// Once the label is destroyed and a frame has run, it stops updating while the bar still
		// follows HP.
		UnityEngine.Object.Destroy(label.gameObject);
		Engine.Frame();
		stats.HP = 50;
		Assert.Equal(("45", 50), (label.text, bar.Current));
	}

	[Fact]
	public void OutParam_drops_its_value_when_disposed()
	{
		var p = new OutParam { ReturnValue = "v" };
		using (p) { }
		Assert.Null(p.ReturnValue);
	}
}

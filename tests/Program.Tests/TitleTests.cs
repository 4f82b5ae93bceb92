/*
 * Covers the title screen across restarts: the first start's alert and opening, continuing with a
 * one-time tutorial dialog, New game keeping or wiping the save, a cleared game, pause and
 * results, and progress that survives a quit. Restart quits, rereads the prefs file and rebuilds
 * the scene, so later checks see only what was written. Door adds an event with saved state to
 * Chapter3's prefab before each Start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J1-J5: the title screen, starting and leaving the game, and what survives a new start.
public class TitleTests : Play
{
	// A new process on the same prefs file.
	static void Restart()
	{
		// Reload drops prefs held only in memory, so the rebuilt scene sees what reached the file.
		Do("quit");
		PlayerPrefs.Reload();
		Start();
	}

	/// <summary>
	/// activeInHierarchy, so a panel under an inactive parent counts as hidden.
	/// </summary>
	static bool Active(Panel p) => p.gameObject.activeInHierarchy;

	[Fact]
	public void J1_first_start_runs_alert_opening_and_game_later_starts_show_the_menu()
	{
		Start();
		Assert.Contains("Alert [alert]", Do("show"));
		// The opening music starts only after the alert and fade, within 31.5 s.
		Assert.Contains("bgm_telop", Do("wait 31.5"));
		Assert.Contains("Opening: Text", Do("show"));
		// When the opening finishes, GameStart is printed and GamePlayFlag is set, so later starts
		// skip the opening.
		Assert.Contains("GameStart", Do("wait 21"));
		Assert.Equal(1, PlayerPrefs.GetInt("GamePlayFlag"));
		Assert.Contains("chapter 0: Chapter1", Do("wait 2", "show"));

		Restart();
		var s = Do("wait 0.5", "show");
		Assert.Contains("[btn_continue]", s);
		Assert.DoesNotContain("Alert", s);
		Assert.Equal("bgm_title", GameManager.Sound.BGM.clip.name);
	}

	[Fact]
	public void J2_continue_loads_the_chapter_and_the_first_time_shows_the_tutorial_dialog()
	{
		Played();
		Start();
		// The chapter stays locked while the tutorial dialog is pending.
		Do("tap Continue", "wait 2");
		var chapter = EscapeGameController.Instance.CurrentChapter;
		Assert.Equal("Chapter1(Clone)", chapter.name);
		Assert.True(chapter.IsLock);
		var s = Do("wait 5", "show");
		// The dialog has faded in: no alpha left on its text.
		var dialog = s.Split('\n').Where(l => l.Contains("MessageDialog/")).ToArray();
		Assert.Contains(dialog, l => l.Contains("Tap things in the room"));
		Assert.DoesNotContain(dialog, l => l.Contains("a="));
		Assert.True(chapter.IsLock);
		Assert.False(Active(GUIGroup.Instance.HUD));
		Do("tap OK", "wait 0.5");
		// OK unlocks the chapter, shows the HUD and sets IsStartChapter, which keeps the dialog
		// away after the restart.
		Assert.False(chapter.IsLock);
		Assert.True(Active(GUIGroup.Instance.HUD));
		Assert.Equal(1, PlayerPrefs.GetInt("IsStartChapter"));

		// Only once: the next start goes straight to the room.
		Restart();
		Assert.DoesNotContain("MessageDialog", Do("tap Continue", "wait 7", "show"));
		Assert.False(EscapeGameController.Instance.CurrentChapter.IsLock);
	}

	[Fact]
	public void J3_new_game_No_keeps_all_Yes_wipes_all_but_achievements_and_unlock()
	{
		Played();
		PlayerPrefs.SetInt("ACHIEVEMENT_ID_03", 1);
		PlayerPrefs.SetInt("IsGameAllUnlock", 1);
		PlayerPrefs.SetInt(Index, 3);
		PlayerPrefs.SetInt("IsStartChapter", 1);
		Start();
		// Coins and an item are set in memory; No must leave them and the saved index untouched.
		ItemController.Instance.Coin.Value = 7;
		ItemController.Instance.AddItem("item_bar");
		Do("tap NewGame", "wait 0.5", "tap No", "wait 1.5");
		Assert.Equal(3, PlayerPrefs.GetInt(Index));
		Assert.Equal(1, PlayerPrefs.GetInt("GamePlayFlag"));
		Assert.Equal(new[] { "item_bar" }, ItemController.Instance.Items);

		// Yes deletes the progress keys and clears the in-memory state but keeps achievement flags
		// and IsGameAllUnlock; the fresh start then shows the alert again.
		Do("tap NewGame", "wait 0.5", "tap Yes", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_ID_03"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsGameAllUnlock"));
		foreach (var k in new[] { Index, "GamePlayFlag", "IsStartChapter" })
			Assert.False(PlayerPrefs.HasKey(k), k);
		Assert.Empty(ItemController.Instance.Items);
		Assert.Equal(0, ItemController.Instance.Coin.Value);
		Assert.Equal(0, EscapeGameController.Instance.CurrentChapterIndex);
		Assert.Contains("Alert [alert]", Do("wait 2", "show"));
	}

	[Fact]
	public void A_cleared_game_hides_Continue_and_New_game_resets_without_asking()
	{
		Played();
		PlayerPrefs.SetInt("GameCleared", 1);
		Start();
		var s = Do("wait 0.5", "show");
		Assert.DoesNotContain("btn_continue", s);
		// With GameCleared set, NewGame resets at once with no dialog and deletes GameCleared.
		s = Do("tap NewGame", "wait 2", "show");
		Assert.DoesNotContain("MessageDialog", s);
		Assert.Contains("Alert [alert]", s);
		Assert.False(PlayerPrefs.HasKey("GameCleared"));
	}

	[Fact]
	public void J4_pause_resume_and_result_retry_ranking_go_startup()
	{
		Played();
		PlayerPrefs.SetInt("IsStartChapter", 1);
		Start();
		var gui = GUIGroup.Instance;
		Do("tap Continue", "wait 7", "tap Pause", "wait 0.5");
		// Pause stops time by setting timeScale to 0; Resume puts it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(PanelBase.PanelStatus.Showed, gui.Pause.Status);
		Do("tap Resume", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active(gui.Pause));
		Assert.Equal(GameStatus.Playing, GameController.Instance.Status);

		// GameResult forces the Clear status and shows the Result panel.
		Do("tap GameResult", "wait 0.5");
		Assert.Equal(GameStatus.Clear, GameController.Instance.Status);
		Assert.True(Active(gui.Result));
		Assert.Contains("[GameCenter] ShowLeaderboard", Do("tap Ranking"));
		// Retry hides the result and goes back to the HUD.
		Do("tap Retry", "wait 6");
		Assert.False(Active(gui.Result));
		Assert.True(Active(gui.HUD));
		Assert.Equal(1f, Time.timeScale);

		Do("tap GameResult", "wait 0.5", "tap GoStartup", "wait 0.5");
		Assert.True(Active(gui.Startup));
		Assert.False(Active(gui.Result) || Active(gui.HUD));
		// Time runs on the title again: a new game's fade and alert wait complete.
		Assert.Equal(1f, Time.timeScale);
		// 33 s covers the fade and the alert wait, which would never finish if timeScale were
		// still 0.
		Assert.Contains("bgm_telop", Do("tap NewGame", "wait 0.5", "tap Yes", "wait 33"));
	}

	[Fact]
	public void J5_progress_survives_quit_and_a_new_start()
	{
		Played();
		PlayerPrefs.SetInt("IsStartChapter", 1);
		Start();
		// Door runs before Start so that the chapter created from the prefab contains it.
		Door();
		Do("tap Continue", "wait 7");
		// Chapter index 2 is Chapter3, the prefab holding the door.
		EscapeGameController.Instance.GotoChapter(2);
		Do("wait 6");
		// Starting the door's event marks it started, which the restart checks through IsStart.
		EscapeGameController.Instance.CurrentChapter.Items.Single(i => i.SaveKey == "door").EventStart();
		ItemController.Instance.AddItem("item_bar");
		ItemController.Instance.Coin.Value += 5;
		ItemController.Instance.Save(true);
		Do("tap Setting", "wait 0.5", "tap Vibrate", "tap Hide", "wait 0.5");
		var played = EscapeGameController.Instance.PlayTime;

		Restart();
		Door();
		// PlayTime is kept across the restart and does not go back.
		Assert.True(EscapeGameController.Instance.PlayTime >= played);
		var s = Do("tap Continue", "wait 7", "tap Setting", "wait 0.5", "show");
		Assert.Contains("chapter 2: Chapter3", s);
		Assert.Contains("OffVibrate [off]", s);
		Assert.Contains("CoinLabel \"x5\"", s);
		Assert.Equal(new[] { "item_bar" }, ItemController.Instance.Items);
		Assert.True(EscapeGameController.Instance.CurrentChapter.Items.Single(i => i.SaveKey == "door").IsStart);
		Assert.False(GameManager.Sound.IsVibrateEnabled);

		// GameSave writes every registered part, GameLoad reads them back, GameReset wipes them.
		var gm = GameManager.Instance;
		// GameSave and GameLoad round trip index 6; after GameReset, a load gives the default 0
		// and the coins are 0.
		EscapeGameController.Instance.CurrentChapterIndex = 6;
		gm.GameSave();
		EscapeGameController.Instance.CurrentChapterIndex = 0;
		gm.GameLoad();
		Assert.Equal(6, EscapeGameController.Instance.CurrentChapterIndex);
		gm.GameReset();
		gm.GameLoad();
		Assert.Equal(0, EscapeGameController.Instance.CurrentChapterIndex);
		Assert.Equal(0, ItemController.Instance.Coin.Value);
	}

	// An event with saved state in Chapter3's prefab (the scene's rooms may have none of their own).
	static void Door()
	{
		// Resources.Load returns the prefab asset itself, so the child added here appears in every
		// instance created from it later.
		Scene.Obj("Door", ((GameObject)Resources.Load("Chapter3")).transform).AddComponent<EventItem>().SaveKey = "door";
	}
}

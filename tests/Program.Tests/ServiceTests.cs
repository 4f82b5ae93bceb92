/*
 * Drives the scene through Play's host commands to check settings, the shop and purchases,
 * achievements, ranking, the more-apps pull bar and analytics events. Results are read from
 * printed output, PlayerPrefs and recorded calls. Tests that need network data call
 * ServerStandIn.Use first so requests reach the local server. The pull-bar error test instead
 * points WWW_REDIRECT at a file or at a closed port and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// J18-J23: settings, shops, achievements, ranking, the more-apps pull bar and analytics.
public class ServiceTests : Play
{
	/// <summary>
	/// Loads chapter index 0 from a save with the tutorial seen, then waits one more second so the
	/// HUD buttons respond.
	/// </summary>
	static void InGame()
	{
		At(0);
		Do("wait 1");
	}

	/// <summary>
	/// The true flag includes inactive objects; Single fails the test if there is not exactly one
	/// PullBarPageController.
	/// </summary>
	static PullBarPageController Bar => GUIGroup.Instance.Startup.transform.root.GetComponentsInChildren<PullBarPageController>(true).Single();

	[Fact]
	public void J18_settings_toggle_and_save_music_follows_shares_unlock_and_GoTitle_asks()
	{
		InGame();
		var bgm = EscapeGameController.Instance.CurrentChapter.Audio;
		Do("tap Setting", "wait 0.5");
		// Turning music off prints a stop of the chapter BGM and saves 0; the second tap restarts
		// it looping.
		Assert.Contains("stop bgm_house", Do("tap Music"));
		Assert.False(bgm.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Record0#SystemSettingsPersistence_IsEnableMusic"));
		Assert.Contains("bgm_house (loop)", Do("tap Music"));
		Do("tap Sound", "tap Vibrate");
		Assert.Equal(0, PlayerPrefs.GetInt("Record0#SystemSettingsPersistence_IsEnableSound"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsVibrateEnabled"));
		Assert.Contains("OffVibrate [off]", Do("show"));

		// LINE and WhatsApp are not installed: the two others share the row between Left and Right.
		var share = GUIGroup.Instance.Setting.GetComponentInChildren<ButtonLayout>();
		Assert.Equal(new[] { -150f, 150f }, share.Buttons.Where(b => b.activeSelf).Select(b => b.transform.position.x));
		var s = Do("tap Twitter", "wait 1.5");
		Assert.Contains("[Twitter] PostToWall I am playing Escape Room!", s);
		Assert.Contains("[GooglePlay] UnlockAchievement ACHIEVEMENT_ID_PLACEHOLDER", s);

		Assert.Contains("Go back to the title?", Do("tap GoTitle", "wait 0.5", "show"));
		Do("tap No", "wait 1");
		Assert.True(GUIGroup.Instance.HUD.gameObject.activeSelf);
		// Yes leaves the room: Startup shows and Setting is hidden.
		Do("tap GoTitle", "wait 0.5", "tap Yes", "wait 3");
		Assert.True(GUIGroup.Instance.Startup.gameObject.activeSelf);
		Assert.False(GUIGroup.Instance.Setting.gameObject.activeSelf);
	}

	[Fact]
	public void J19_Buy_asks_billing_which_leaves_it_unpaid_only_the_completed_purchase_credits()
	{
		InGame();
		// Buying goes through the Android native requestPurchase, which leaves the purchase
		// unpaid, so no coins arrive until OnPurchaseCompleted is called directly.
		var s = Do("tap Hint", "wait 0.5", "tap ShowShop", "wait 0.5", "tap coin5", "wait 1");
		Assert.Contains("[billing] requestPurchase coin5: unpaid", s);
		Assert.Contains("jp.tortatra.util.Native.requestPurchase(coin5)", AndroidJavaClass.Calls);
		Assert.Equal(0, ItemController.Instance.Coin.Value);

		// coin5 credits 5 coins, and each of the three coin labels then shows x5.
		PurchaseManager.Instance.OnPurchaseCompleted(PurchaseItems.coin5);
		Assert.Equal(5, ItemController.Instance.Coin.Value);
		var gui = GUIGroup.Instance;
		Assert.All(new[] { gui.HUD.CoinLabel, gui.Shop.CoinLabel, gui.Shop2.CoinLabel }, l => Assert.Equal("x5", l.text));
		PlayerPrefs.Reload();
		// The coins are also saved under an encrypted key; the test only compares the stored
		// string.
		Assert.Equal("g", PlayerPrefs.GetString("Record0#ItemController_CEncrypted"));

		Assert.Equal(0, PlayerPrefs.GetInt("IsGameAllUnlock"));
		// unlock sets IsGameAllUnlock, and the value survives a reload.
		PurchaseManager.Instance.OnPurchaseCompleted(PurchaseItems.unlock);
		PlayerPrefs.Reload();
		Assert.Equal(1, PlayerPrefs.GetInt("IsGameAllUnlock"));
	}

	[Fact]
	public void J20_title_buttons_sign_in_then_show_achievements_and_reach_review_store_and_links()
	{
		Played();
		Start();
		var s = Do("tap GooglePlay", "wait 0.2");
		// Sign-in must be printed before achievements are shown.
		Assert.True(s.IndexOf("[GooglePlay] SignIn") < s.IndexOf("[GooglePlay] ShowAchievements"));
		Assert.Contains("Native.goReview", Do("tap Review"));
		Assert.Contains("[OpenURL] https://play.google.com/store/apps/developer?id=ExampleStudio", Do("tap Edges"));
		Assert.Contains("[appC] CallWebActivity", Do("tap MoreGame"));
		Assert.Contains("[OpenURL] http://stamp.example/", Do("tap nuko"));
		Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.example.treasure", Do("tap treasure"));
	}

	[Fact]
	public void An_achievement_is_sent_after_a_second_once_and_never_again()
	{
		Played();
		Start();
		var a = AchivementController.Instance;
		// Unlock sends after about a second, and the empty id sends nothing, so exactly one line
		// appears between 0.9 s and 1.2 s.
		a.Unlock(Achivements.ENDING);
		a.Unlock("");
		Assert.DoesNotContain("UnlockAchievement", Do("wait 0.9"));
		var s = Do("wait 0.3");
		Assert.Single(s.Split('\n'), l => l.Contains("UnlockAchievement"));
		Assert.Contains("UnlockAchievement YOUR_ACHIEVEMENT_ID_15", s);

		PlayerPrefs.Reload();
		// A sent achievement is stored as a prefs key set to 1, so unlocking it again sends
		// nothing.
		Assert.Equal(1, PlayerPrefs.GetInt(Achivements.ENDING));
		a.Unlock(Achivements.ENDING);
		Assert.DoesNotContain("UnlockAchievement", Do("wait 1.5"));
	}

	[Fact]
	public void J21_ranking_rows_come_from_the_game_server_and_friend_rows_refresh()
	{
		ServerStandIn.Use();
		Played();
		Start();
		var s = Do("tap RankingList", "wait 3", "show");
		Assert.Contains("RankingItem(Clone): No \"01\", Score \"5100\", No \"02\", Score \"4800\"", s);
		var r = GUIGroup.Instance.Ranking;
		// Ten rows come from the server; the tenth shows 980 at local y -500.
		Assert.Equal(10, r.RankingItems.Count);
		Assert.Equal("980", r.RankingItems[9].Score.text);
		Assert.Equal(-500f, r.RankingItems[9].transform.localPosition.y);

		// Profiles arriving later update the existing rows: the first row gains the name Ann and
		// the photo ann.png.
		r.OnFacebookProfileComin(new List<FacebookUserData> { new FacebookUserData { uid = 100000000000004, name = "Ann", pic_square = "https://services.example/img/ann.png" } });
		Assert.Contains("RankingItem(Clone): No \"01\", Name \"Ann\", Score \"5100\", Photo [ann.png]", Do("wait 3", "show"));

		// With only friends given, CreateRankingList numbers the rows from 01, gives each a score
		// of 0 and the uid as its UID, and hides the photo when pic_square is unset.
		r.CreateRankingList(new List<FacebookUserData> { new FacebookUserData { uid = 7, name = "Bo" } });
		var friend = r.RankingItems.Last();
		Assert.Equal(new[] { "01", "Bo", "0", "7" }, new[] { friend.No.text, friend.Name.text, friend.Score.text, friend.UID });
		Assert.False(friend.Photo.gameObject.activeSelf);
	}

	[Fact]
	public void J22_pull_bar_pages_come_from_the_service_and_page_by_buttons_and_drags()
	{
		ServerStandIn.Use();
		Played();
		Start();
		// MoreApps, then CreatePages to fetch from the service, then BarOpen, must all run before
		// the page buttons can be tapped.
		Do("tap MoreApps", "wait 0.5", "tap CreatePages", "wait 3", "tap BarOpen", "wait 1");
		var pc = Bar;
		Assert.Equal(2, pc.PageCount);
		Assert.Equal(new[] { "page1", "page2" }, pc.PageParent.Cast<Transform>().Select(p => p.name));
		// The iOS-only app has no Google Play link, so the service leaves it out.
		Assert.Equal(new[] { "AppLinkButton(Clone)", "AppLinkButton(Clone)" }, pc.PageParent.GetChild(0).Cast<Transform>().Select(e => e.name));
		Assert.Contains("escape3_banner.png", Do("show"));
		// tapat hits screen coordinates; 360,420 lands on the first button of page 0.
		Assert.Contains("id=com.example.escape2", Do("tapat 360 420"));

		Do("tap Next", "wait 1");
		Assert.Equal(1, pc.CurrentPage);
		// Page 1 shifts the page parent left by 800, one page width.
		Assert.Equal(-800f, pc.PageParent.position.x, 0);
		var s = Do("tapat 360 420", "tapat 600 420");
		Assert.Contains("[OpenURL] https://example.com/news", s);
		Assert.Contains("id=com.example.escape3", s);
		// Dragging the bar 300 to the right goes back to page 0.
		Do("drag Bar 300 0", "wait 1");
		Assert.Equal(0, pc.CurrentPage);
		Do("tap Previous");
		Assert.Equal(1, pc.CurrentPage);
		Assert.Contains("developer?id=ExampleDeveloper", Do("tap Pull"));
		Do("tap MoreApps");
		// A second MoreApps tap hides the PullBar.
		Assert.False(GUIGroup.Instance.Startup.transform.root.Find("PullBar").gameObject.activeSelf);
	}

	[Fact]
	public void Pull_bar_star_reply_gives_null_and_builds_nothing_hash_and_errors_call_nothing()
	{
		Played();
		Start();
		var reply = Path.GetTempFileName();
		var was = Environment.GetEnvironmentVariable("WWW_REDIRECT");
		try
		{
			Environment.SetEnvironmentVariable("WWW_REDIRECT", "https://services.example=file://" + reply);
			var calls = new List<Dictionary<int, List<PullBarService.Element>>>();
			// A reply of * makes RequestApps call back with null, and CreatePages then builds no
			// pages and throws nothing.
			File.WriteAllText(reply, "*");
			new PullBarService().RequestApps(calls.Add);
			Do("wait 2");
			Assert.Equal(new Dictionary<int, List<PullBarService.Element>>[] { null }, calls);
			Assert.DoesNotContain("Exception", Do("tap MoreApps", "wait 0.5", "tap CreatePages", "wait 2"));
			Assert.Equal(0, Bar.PageParent.childCount);

			// Neither a # reply nor a connection refused on port 1 reaches the callback, so calls
			// still holds only the first null.
			File.WriteAllText(reply, "#");
			new PullBarService().RequestApps(calls.Add);
			Environment.SetEnvironmentVariable("WWW_REDIRECT", "https://services.example=http://127.0.0.1:1/");
			new PullBarService().RequestApps(calls.Add);
			Do("wait 1");
			Assert.Single(calls);
		}
		finally
		{
			// Restored so later tests in this process see the redirect they set.
			Environment.SetEnvironmentVariable("WWW_REDIRECT", was);
		}
	}

	[Fact]
	public void Server_errors_and_maintenance_reach_onError_and_never_build_rows()
	{
		ServerStandIn.Use();
		Played();
		Start();
		var errors = new List<string>();
		var done = 0;
		// Maintenance and error replies go to onError, with the HTTP status text for errors, and
		// never to the success callback.
		Communications.PrivateServer.Request<RankingModel>("Maintenance", "Any", null, m => done++, null, errors.Add);
		Communications.PrivateServer.Request<RankingModel>("Error", "503", null, m => done++, null, errors.Add);
		Communications.PrivateServer.Request<RankingModel>("Error", "400", null, m => done++, null, errors.Add);
		// Page -1 fails as BadParams, and no ranking rows are built.
		GameManager.Service.Ranking.GetRanking(-1, GUIGroup.Instance.Ranking.CreateRankingList);
		var s = Do("wait 3");
		Assert.Equal(0, done);
		// Sorted because the three requests may finish in any order.
		Assert.Equal(new[] { "400 Bad Request", "503 Service Unavailable", "Maintenance" }, errors.OrderBy(e => e));
		Assert.Contains("Failed:\n\tBadParams: Page", s);
		Assert.Empty(GUIGroup.Instance.Ranking.RankingItems);
	}

	[Fact]
	public void J23_chapters_purchases_and_charges_reach_TalkingData()
	{
		// Events is a static list, cleared so events from earlier tests don't count.
		TalkingDataGA.Events.Clear();
		// At(3) starts chapter index 3, which is logged as Chapter4.
		At(3);
		Assert.Contains("OnBegin Chapter4", TalkingDataGA.Events);

		PurchaseManager.Instance.OnPurchaseCompleted(PurchaseItems.coin11);
		Assert.Contains("OnChargeRequest coin11 coin11 4 CNY 11 MM", TalkingDataGA.Events);
		Assert.Contains("OnChargeSuccess coin11", TalkingDataGA.Events);

		// Unlocking the safe with coins logs a purchase of 10; leaving the room then begins
		// Chapter5 and completes Chapter4 with a time suffix.
		Do("tap Safe", "wait 2", "tap Unlock", "wait 1", "tap Yes", "wait 3");
		Assert.Contains("OnPurchase s4password 1 10", TalkingDataGA.Events);

		Do("tap Detail/Hide", "wait 1", "tap Exit", "wait 3");
		Assert.Contains("OnBegin Chapter5", TalkingDataGA.Events);
		Assert.Contains(TalkingDataGA.Events, e => e.StartsWith("OnCompleted Chapter4T:"));
	}
}

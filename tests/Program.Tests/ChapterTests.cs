/*
 * Plays the example's rooms through scripted taps and waits, then checks the returned output text,
 * the live scene objects and the saved PlayerPrefs. Each test begins with At, passes command
 * strings such as "tap Box", "wait 0.5" and "show" to Do, and asserts on the text it returns with
 * Contains and DoesNotContain. The three helpers read the scene: Room looks an object up under the
 * current chapter by path, Count tallies literal occurrences and Tap repeats one tap command.
 * Several tests call Do("quit") and Continue, then check that state persists across them.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// J6-J13 played by taps in the example's rooms, then the rules those jobs rest on.
public class ChapterTests : Play
{
	/// <summary>
	/// Looks the path up with Transform.Find under the current chapter, one child name per
	/// slash-separated part. A missing object gives null there, and the .gameObject access then
	/// throws, so a wrong path fails the test at once.
	/// </summary>
	static GameObject Room(string path) => EscapeGameController.Instance.CurrentChapter.transform.Find(path).gameObject;
	/// <summary>
	/// Escaping makes the part match literally, so Count("se_shock se_shock", "se_shock") is 2;
	/// matches do not overlap.
	/// </summary>
	static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;
	/// <summary>
	/// Repeat builds the same command n times, so Tap("Noise", 4) passes four "tap Noise" strings
	/// in one call.
	/// </summary>
	static string Tap(string name, int times) => Do(Enumerable.Repeat("tap " + name, times).ToArray());

	[Fact]
	public void J6_a_tap_captions_the_box_the_next_opens_its_note_and_taking_the_cat_completes_it_for_good()
	{
		At(0);
		var o = Do("tap Box", "wait 0.1", "show");
		Assert.Contains("[audio] se_dondon", o);
		Assert.Contains("UI/Text: Title \"A wooden box.", o);
		// This is checked 0.1 s after the tap: a scale other than one shows that the box reacted
		// visually.
		Assert.NotEqual(Vector3.one, Room("Box").transform.localScale);
		Assert.Contains(Singleton<EffectController>.Instance.transform.Cast<Transform>(), t => t.name == "TouchEffect(Clone)");
		o = Do("tap Box", "wait 0.5", "tap s1_note", "wait 0.6", "show");
		Assert.Contains("BoxInfo(Clone): s1_note [s1_note], GetItem [getitem]", o);
		Assert.Contains("Message \"A note: the cat knows the way.\"", o);
		o = Do("tap GetItem", "wait 0.5", "tap Hide", "wait 0.5", "show");
		Assert.Contains("Box: BoxOpen [boxopen]", o);
		Assert.Contains("Clock: Tick [tick]", o);
		Assert.False(Room("Box/Hit").activeSelf);
		Assert.Contains("[audio] se_ghost", Do("tap Hide", "wait 3.5"));
		// Quitting and continuing must keep the opened box, the shadow and the disabled hit area,
		// which is what "for good" in the test name requires.
		Do("quit");
		Continue();
		o = Do("show");
		Assert.Contains("Box: BoxOpen [boxopen]", o);
		Assert.Contains("Shadow [shadow]", o);
		Assert.False(Room("Box/Hit").activeSelf);
	}

	[Fact]
	public void J7_the_fifth_room_tap_fires_the_tap_count_event_and_the_wall_map_opens_the_map_after_2_s_of_play()
	{
		At(0);
		// Four taps stay below the count of five. The fifth, alone in the next call, is the one
		// that must play se_shock and show the eyes.
		Assert.DoesNotContain("se_shock", Tap("Noise", 4));
		Assert.False(Room("Noise/Eyes").activeSelf);
		Assert.Contains("[audio] se_shock", Tap("Noise", 1));
		Assert.True(Room("Noise/Eyes").activeSelf);
		PlayerPrefs.SetInt(Index, 5);
		Continue();
		// With the saved index set to 5, 1 s of play is under the 2 s mark and shows no map.
		// Another 1.5 s makes 2.5 s, which is past it.
		Assert.DoesNotContain("panels: Map", Do("wait 1", "show"));
		var o = Do("wait 1.5", "show");
		Assert.Contains("panels: Map", o);
		Assert.Contains("Title \"There is a map of the house.\"", o);
		// Opening the map is also saved, as MapIcon 1.
		Assert.Equal(1, PlayerPrefs.GetInt("MapIcon"));
	}

	[Fact]
	public void J8_picking_up_the_key_bags_and_saves_it_with_its_caption_and_closing_takes_it_from_the_room()
	{
		At(0);
		var o = Do("tap Key", "wait 0.5", "show");
		Assert.Contains("[audio] se_itemget", o);
		Assert.Contains("UI/ItemDetail: Title \"Small key\"", o);
		Assert.Contains("item_key", PlayerPrefs.GetString(Items));
		// Picking the key up leaves it in the room until the caption is closed with Hide.
		Assert.True(Room("Key").activeSelf);
		Do("tap Hide", "wait 0.5");
		Assert.False(Room("Key").activeSelf);
		Do("quit");
		Continue();
		Assert.False(Room("Key").activeSelf);
		Assert.Equal(new[] { "item_key" }, ItemController.Instance.Items);
	}

	[Fact]
	public void J9_the_bag_combines_splits_and_equips_and_the_equipped_key_opens_the_door()
	{
		At(0, "item_key", "item_piece2", "item_piece");
		var o = Do("tap Bag", "wait 0.5", "show");
		// The icons appear in the same order as the item names listed in At(...), each with an _m
		// suffix.
		Assert.Contains("UI/Bag/Items: ItemIcon(Clone) [item_key_m], ItemIcon(Clone) [item_piece2_m], ItemIcon(Clone) [item_piece_m]", o);
		o = Do("tap item_piece2_m", "tap item_piece_m", "tap Combine", "wait 1", "show");
		Assert.Contains("[audio] se_itemmix", o);
		Assert.Contains("ItemIcon(Clone) [item_key_m], ItemIcon(Clone) [item_photo_m]", o);
		Assert.Contains("Text \"Family photo\"", o);
		Do("tap Dismantle");
		// Dismantling returns the pieces after the key as item_piece then item_piece2, not in
		// their original bag order.
		Assert.Equal(new[] { "item_key", "item_piece", "item_piece2" }, ItemController.Instance.Items);
		o = Do("tap item_key_m", "tap Equip", "wait 0.5", "show");
		// The equipped item replaces the bag button's image with its _u image. Using it on the
		// door turns the button back to btn_item.
		Assert.Contains("Bag [item_key_u]", o);
		o = Do("tap Door", "wait 0.2", "show");
		Assert.Contains("[audio] se_ashioto", o);
		Assert.Contains("Title \"The key turned.\"", o);
		Assert.Contains("Bag [btn_item]", o);
		// Opening the door uses up the key, while both pieces stay.
		Assert.Equal(new[] { "item_piece", "item_piece2" }, ItemController.Instance.Items);
	}

	[Fact]
	public void J10_a_coin_flies_to_the_HUD_and_is_saved_and_three_of_them_unlock_the_safe()
	{
		At(3);
		Assert.Contains("[audio] se_getcoin", Do("tap Coin_5"));
		// Right after the tap the label still reads x0. Only after the coin's flight, within 2.5
		// s, does it read x5.
		Assert.Contains("CoinLabel \"x0\"", Do("show"));
		Assert.Contains("CoinLabel \"x5\"", Do("wait 2.5", "show"));
		Assert.NotEqual("b", PlayerPrefs.GetString("Record0#ItemController_CEncrypted"));
		Assert.False(Room("Coin_5").activeSelf);
		var o = Do("tap Safe", "wait 0.5", "tap Unlock", "wait 0.3", "show");
		Assert.Contains("UnlockMessage \"Unlock with 3 coins\"", o);
		Assert.Contains("Message \"Use 3 coins to unlock this?\"", o);
		o = Do("tap OnYes", "wait 1.5", "show");
		Assert.Contains("[audio] se_getmoney", o);
		// Unlocking spends 3 of the 5 coins, which leaves x2 and Coin.Value 2, and the unlock
		// offer disappears.
		Assert.Contains("CoinLabel \"x2\"", o);
		Assert.Contains("SafeInfo(Clone)/Open: GetItem [getitem]", o);
		Assert.DoesNotContain("UnlockMessage", o);
		Assert.Equal(2, ItemController.Instance.Coin.Value);
	}

	[Fact]
	public void J11_the_dial_opens_the_safe_the_bar_opens_the_top_door_to_chapter_10_and_the_prompt_asks_billing()
	{
		At(3);
		// The code is entered as one tap on Number1, two on Number2, three on Number3 and four on
		// Number4, followed by 1.2 s for the safe to open.
		var o = Do("tap Safe", "wait 0.5", "tap Number1") + Tap("Number2", 2) + Tap("Number3", 3) + Tap("Number4", 4) + Do("wait 1.2", "show");
		Assert.Contains("[audio] se_keyopen", o);
		Assert.Contains("SafeInfo(Clone)/Open: GetItem [getitem]", o);
		Do("tap GetItem", "wait 0.5", "tap Hide", "wait 0.5", "tap Hide", "wait 0.5");
		// Taking the safe's item leaves only item_bar in the bag and disables the safe's hit area.
		Assert.Equal(new[] { "item_bar" }, ItemController.Instance.Items);
		Assert.False(Room("Safe/Hit").activeSelf);
		Assert.True(Room("Vent/Draft").activeSelf);

		o = Do("tap Paper", "wait 0.5", "tap ShowBlood", "tap Hide", "wait 0.5", "tap TopDoor", "wait 0.5", "tap GetOpen", "wait 0.6", "show");
		Assert.Contains("[audio] se_blad", o);
		Assert.Contains("Buttons: s4_topdoor [s4_topdoor]", o);
		Assert.Contains("Message \"" + Localize.Format("desc_s3oshiire2") + "\"", o);
		// Before the bar is equipped, the top door only shows its description. With the bar
		// equipped the door opens and the bar is used up, so the bag ends empty.
		o = Do("tap Hide", "wait 0.5", "tap Bag", "wait 0.5", "tap item_bar_m", "tap Equip", "wait 0.5",
			"tap TopDoor", "wait 0.5", "tap GetOpen", "wait 0.3", "show");
		Assert.Contains("[audio] se_tobira", o);
		Assert.Contains("TopDoorInfo(Clone)/Open: GoTop [gotop]", o);
		Assert.Empty(ItemController.Instance.Items);
		o = Do("tap Hide", "wait 0.5", "tap Sign4", "wait 0.5", "tap Yes", "show");
		// Answering Yes only sends a purchase request that stays unpaid, so the question stays
		// open and Detail is not hidden. No then closes it, and the chapter is still not locked.
		Assert.Contains("[billing] requestPurchase unlock: unpaid", o);
		Assert.Contains("Sign4Info(Clone): Question \"Unlock every chapter?\"", o);
		Assert.DoesNotContain("UI/Detail: Hide", o);
		Assert.DoesNotContain("panels: Detail", Do("tap No", "wait 0.5", "show"));
		Assert.False(EscapeGameController.Instance.CurrentChapter.IsLock);

		// GoTop moves to chapter index 10 within 3 s and saves 10 under Index.
		Do("tap TopDoor", "wait 0.5", "tap GoTop", "wait 3");
		Assert.Equal(10, EscapeGameController.Instance.CurrentChapterIndex);
		Assert.Equal(10, PlayerPrefs.GetInt(Index));
	}

	[Fact]
	public void J12_the_stairs_with_the_photo_the_gate_and_the_hall_fade_to_their_chapters_and_save_the_index()
	{
		At(1, "item_piece", "item_piece2");
		// Without the photo the stairs only show their caption, and 3 s later the chapter index is
		// still 1.
		Assert.Contains("Title \"It is too dark to go down.", Do("tap Stairs", "wait 3", "show"));
		Assert.Equal(1, EscapeGameController.Instance.CurrentChapterIndex);
		Do("tap Bag", "wait 0.5", "tap item_piece_m", "tap item_piece2_m", "tap Combine", "wait 1", "tap Hide", "wait 0.5");
		// Once the photo is combined, the stairs' fade is black at alpha 0.40 after 0.2 s. After 3
		// s more, chapter 2 is loaded and the photo is kept.
		Assert.Contains("UI: Fade [fade] rgb=0.00,0.00,0.00 a=0.40", Do("tap Stairs", "wait 0.2", "show"));
		Assert.Contains("chapter 2: Chapter3(Clone)", Do("wait 3", "show"));
		Assert.Equal(new[] { "item_photo" }, ItemController.Instance.Items);
		Assert.Equal(2, PlayerPrefs.GetInt(Index));
		// Gate and Hall lead on to chapters 3 and 5 in turn, and the saved index follows to 5.
		Assert.Contains("chapter 3: Chapter4(Clone)", Do("wait 5", "tap Gate", "wait 3.5", "show"));
		Assert.Contains("chapter 5: Chapter6(Clone)", Do("wait 5", "tap Hall", "wait 3.5", "show"));
		Assert.Equal(5, PlayerPrefs.GetInt(Index));

		// With time stopped, as while paused, a fade still ends and calls back.
		Time.timeScale = 0;
		var faded = false;
		// Fade gets no target and only a callback. With timeScale at 0, the test passes only if
		// the fade does not wait on scaled time.
		GUIGroup.Instance.Fade(null, () => faded = true);
		Do("wait 3");
		Assert.True(faded && !GUIGroup.Instance.IsFadeing);
	}

	[Fact]
	public void J13_the_HUD_map_marks_the_current_room_red_and_a_room_button_goes_to_its_chapter()
	{
		// MapIcon is set to 1 first, the value J7 shows being saved once the map has been seen, so
		// the HUD map can be tapped here.
		PlayerPrefs.SetInt("MapIcon", 1);
		At(6);
		var map = Singleton<GUIGroup>.Instance.Map;
		Assert.Contains("panels: Map", Do("tap Map", "wait 0.5", "show"));
		// The current room pulses from red towards dark red.
		Assert.True(map.Rooms[0].color.r is > 0.63f and < 1f && map.Rooms[0].color.g == 0);
		// Other rooms, such as Rooms[3], stay plain yellow, (1, 1, 0, 1).
		Assert.Equal(new Color(1, 1, 0, 1), map.Rooms[3].color);
		var o = Do("tap Bathroom", "wait 3", "show");
		Assert.Contains("[audio] se_ashioto", o);
		Assert.Contains("chapter 9: Chapter10(Clone)", o);
		Assert.Equal(9, PlayerPrefs.GetInt(Index));
		// Each pair is a map room button and the title expected after travelling there. Every
		// round first waits 5 s, as J12 does between chapter changes.
		foreach (var (room, title) in new[] { ("Doors", "The doors"), ("Genkan", "The entrance"), ("ChildrenRoom", "The children's room"), ("Living", "The living room"), ("Bathroom", "The bathroom") })
			Assert.Contains("Title \"" + title + "\"", Do("wait 5", "tap Map", "wait 0.5", "tap " + room, "wait 2.5", "show"));
	}

	[Fact]
	public void A_one_shot_event_fires_once_while_a_repeatable_one_opens_its_content_on_every_tap()
	{
		At(0);
		// Ten taps on Noise must play se_shock exactly once, because the event is one-shot.
		Assert.Equal(1, Count(Tap("Noise", 10), "se_shock"));
		Assert.Contains("Game/Detail: ToyGame(Clone)", Do("tap Toy", "wait 0.5", "show"));
		Assert.Contains("Game/Detail: ToyGame(Clone)", Do("tap Hide", "wait 0.5", "tap Toy", "wait 0.5", "show"));
		Do("tap Hide", "wait 0.5", "tap Key", "wait 0.5", "tap Hide", "wait 0.5");
		var key = Room("Key").GetComponent<EventItem>();
		// Calling EventStart directly on the picked-up key must leave it completed rather than
		// reset it.
		key.EventStart();
		Assert.True(key.IsCompleted);
	}

	[Fact]
	public void A_needed_item_must_be_equipped_and_is_used_up_once()
	{
		At(0, "item_key", "item_cat03");
		var door = Room("Door").GetComponent<TouchEventItem>();
		Assert.Contains("Title \"The door is locked.\"", Do("tap Door", "wait 0.5", "show"));
		Do("wait 3", "tap Bag", "wait 0.5", "tap item_cat03_m", "tap Equip", "wait 0.5");
		// With the wrong item equipped the door stays locked and consumes nothing: cat03 stays
		// equipped and both items remain.
		Assert.Contains("Title \"The door is locked.\"", Do("tap Door", "wait 0.5", "show"));
		Assert.Equal("item_cat03", ItemController.Instance.CurrentItem);
		Assert.Equal(2, ItemController.Instance.Items.Count);
		Do("wait 3", "tap Bag", "wait 0.5", "tap item_cat03_m", "tap item_key_m", "tap Equip", "wait 0.5", "tap Door");
		// Once the key opens the door, the door no longer needs an item and only the cat remains,
		// so the key is spent exactly once.
		Assert.Null(door.NeedItem);
		Assert.Equal(new[] { "item_cat03" }, ItemController.Instance.Items);
		Assert.Equal("", ItemController.Instance.CurrentItem);
	}

	[Fact]
	public void Combining_in_the_bag_takes_either_order_and_a_pair_off_the_table_only_beeps()
	{
		At(0, "item_piece", "item_piece2", "item_key");
		// Here the pieces are chosen with item_piece first, the reverse of J9, and they still make
		// the photo.
		var o = Do("tap Bag", "wait 0.5", "tap item_piece_m", "tap item_piece2_m", "tap Combine", "wait 1");
		Assert.Contains("se_itemmix", o);
		Assert.Equal(new[] { "item_key", "item_photo" }, ItemController.Instance.Items);
		o = Do("tap item_key_m", "tap Combine", "wait 1");
		// The key alone matches no combination, so se_itemerror plays, the bag is unchanged and
		// the lock panel is left inactive.
		Assert.Contains("se_itemerror", o);
		Assert.Equal(new[] { "item_key", "item_photo" }, ItemController.Instance.Items);
		Assert.False(Singleton<GUIGroup>.Instance.Bag.LockPanel.activeSelf);
	}

	[Fact]
	public void Too_few_coins_for_an_unlock_offer_the_coin_shop_and_unlock_nothing()
	{
		At(3);
		var o = Do("tap Safe", "wait 0.5", "tap Unlock", "wait 0.3", "show");
		// With no coins the offer becomes a shop prompt: No closes it without opening Shop2, and
		// Yes opens Shop2.
		Assert.Contains("Message \"Not enough coins.\\nBuy more?\"", o);
		Assert.DoesNotContain("panels: Shop2", Do("tap OnNo", "wait 0.6", "show"));
		o = Do("tap Unlock", "wait 0.3", "tap OnYes", "wait 0.6", "show");
		Assert.Contains("panels: Shop2", o);
		Assert.Contains("SafeInfo(Clone): Password [password]", o);
		// Declining and shopping unlock nothing: the coins stay 0, the password panel is still
		// shown and S4PasswordBox stays 0.
		Assert.Equal(0, ItemController.Instance.Coin.Value);
		Assert.Equal(0, PlayerPrefs.GetInt("S4PasswordBox"));
	}

	[Fact]
	public void The_family_photo_completes_its_owner_only_when_closed_broken()
	{
		At(1);
		// Two taps on the photo only thud and leave the crack hidden. Three taps crack it, and
		// closing it then saves S2FamilyPhoto as 1.
		var o = Do("tap Photo", "wait 0.5", "tap s2_photo", "tap s2_photo", "tap Hide", "wait 0.5");
		Assert.Contains("se_dondon", o);
		Assert.False(Room("Photo/Crack").activeSelf);
		o = Do("tap Photo", "wait 0.5") + Tap("s2_photo", 3) + Do("tap Hide", "wait 0.5");
		Assert.Contains("se_hibi", o);
		Assert.True(Room("Photo/Crack").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("S2FamilyPhoto"));
	}
}

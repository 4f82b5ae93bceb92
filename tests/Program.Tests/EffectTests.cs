/*
 * Drives the sample rooms through Play's command strings (tap, drag, wait, show, quit) and checks
 * the text log they return: audio cues, visible objects with their sprites, light levels and open
 * panels. The first three tests replay whole scenes. The rest pin down the rules under them: the
 * lamp state surviving a quit, the scare roll when a panel closes, and the two traces and held cat
 * that the ending waits for.
 */
using UnityEngine;
using Xunit;

// J16 played by taps in the example's rooms, then the rules it rests on: the saved light, the scare roll, the ending's checks.
public class EffectTests : Play
{
	[Fact]
	public void J16_the_lamp_lights_the_room_the_bird_bombs_and_the_torch_held_on_the_wall_raises_the_face()
	{
		// At(n) loads room n and returns its start-up log; here only the room matters.
		At(0);
		var o = Do("tap Lamp", "wait 0.5", "show");
		Assert.Contains("RoomLight light=1.00", o);
		Assert.Contains("Lamp: LampOn [lamp_on]", o);
		Assert.Contains("[audio] se_lightnoiz", o);
		o = Do("tap Bird", "wait 0.3", "show");
		Assert.Contains("[audio] se_bomb", o);
		Assert.Contains("Bird: Bomb(Clone) [bomb]", o);
		Assert.Contains("Title \"A bird slammed into the window!\"", o);
		o = Do("wait 1", "show");
		Assert.Contains("[audio] se_heart", o);
		Assert.DoesNotContain("Bomb(Clone)", o);

		At(2);
		Assert.Contains("Torch: Beam [torch_beam] light=1.00", Do("tap Torch", "show"));
		// Four seconds of waiting alone play no se_kioku2: the face needs the torch dragged onto
		// the wall first.
		Assert.DoesNotContain("se_kioku2", Do("wait 4"));
		Assert.Contains("[audio] se_kioku2", Do("drag Torch -150 0", "wait 3.2"));
		// After its cue the face is shown at alpha 0.00, and the pref S22Face has been set to 1.
		Assert.Contains("Face [face] a=0.00", Do("wait 4", "show"));
		Assert.Equal(1, PlayerPrefs.GetInt("S22Face"));
	}

	[Fact]
	public void J16_the_TV_calls_the_ghost_a_touch_sends_it_away_and_the_closet_brings_the_cat_head_and_its_voice()
	{
		Assert.Contains("[audio] bgm_house (loop)", At(1));
		var o = Do("tap TV", "wait 0.5", "show");
		Assert.Contains("[audio] se_ghost (loop)", o);
		Assert.Contains("Ghost: GhostBody [ghost] a=0.50", o);
		// The touch comes 0.6 s after the ghost shows, and its looping cue has stopped within 1.2
		// s; the next show lists no GhostBody.
		Assert.Contains("[audio] stop se_ghost", Do("wait 0.6", "tap GhostTouch", "wait 1.2"));
		Assert.DoesNotContain("GhostBody", Do("show"));
		o = Do("tap Closet", "wait 0.3", "show");
		Assert.Contains("[audio] se_catstep", o);
		Assert.Contains("[audio] stop bgm_house", o);
		Assert.Contains("CatHead: CatFace [cathead]", o);
		Assert.Contains("[audio] se_heart", Do("wait 2.5"));
		Assert.Contains("Title \"A girl's voice...", Do("tap CatFace", "wait 2.1", "show"));
	}

	[Fact]
	public void J16_both_traces_and_the_doll_held_for_5_s_play_the_ending_to_its_credits()
	{
		Assert.Contains("[audio] bgm_girl (loop)", At(10));
		// Drawing and Shoes are the two traces, taken before the doll; then the cat item is
		// equipped from the bag.
		Do("tap Drawing", "wait 0.5", "tap Shoes", "wait 0.5", "tap CatDoll", "wait 0.5", "tap Hide", "wait 0.5",
			"tap Bag", "wait 0.5", "tap item_cat03_m", "tap Equip", "wait 0.5");
		// Five seconds later the Text panel is up and the flashlight shows at 8.00 together with
		// the cat and an eye.
		var o = Do("wait 5", "show");
		Assert.Contains("panels: Text", o);
		Assert.Contains("Flashlight light=8.00, Cat [cat], Eye1 [eye]", o);
		// Ten more seconds stop bgm_girl and show the blood; 24 after that come the ending music,
		// the achievement and the credits.
		o = Do("wait 10", "show");
		Assert.Contains("[audio] se_kaese2", o);
		Assert.Contains("[audio] stop bgm_girl", o);
		Assert.Contains("End: Blood [blood], Blood1 [blood]", o);
		o = Do("wait 24", "show");
		Assert.Contains("[audio] bgm_ending", o);
		Assert.Contains("[GooglePlay] UnlockAchievement YOUR_ACHIEVEMENT_ID", o);
		Assert.Contains("Ending: Credits \"Thank you for playing\", Buttons [ending_buttons]", o);
	}

	[Fact]
	public void The_lamp_saves_its_light_and_flickers_only_while_lit()
	{
		At(0);
		// The first tap lights the lamp and its flicker sound plays; the second turns it off, and
		// six seconds then pass without that sound.
		Assert.Contains("se_lightnoiz", Do("tap Lamp", "wait 0.5"));
		Do("tap Lamp");
		Assert.DoesNotContain("se_lightnoiz", Do("wait 6"));
		// Quit followed by At(0) reloads the room, so the light and sprite shown must come from
		// the saved lamp state.
		Do("tap Lamp", "quit");
		var o = At(0) + Do("show");
		Assert.Contains("RoomLight light=1.00", o);
		Assert.Contains("Lamp: LampOn [lamp_on]", o);
		Do("tap Lamp", "quit");
		o = At(0) + Do("show");
		Assert.Contains("RoomLight light=0.00", o);
		Assert.Contains("Lamp: LampOff [lamp_off]", o);
	}

	[Fact]
	public void A_closed_panel_rolls_the_scare_by_its_rate_but_never_in_the_first_chapter()
	{
		At(1);
		// The rate is set on the shared GUIGroup before the bag closes, because the roll happens
		// on closing: 100 here brings the scare and 0 below does not.
		Singleton<GUIGroup>.Instance.TerrifyingRate = 100;
		var o = Do("tap Bag", "wait 0.5", "tap Hide", "wait 1", "show");
		Assert.Contains("[audio] se_ghost", o);
		Assert.Contains("panels: Terrifying", o);
		// The Terrifying panel is gone again two seconds later.
		Assert.DoesNotContain("Terrifying", Do("wait 2", "show"));
		Singleton<GUIGroup>.Instance.TerrifyingRate = 0;
		Assert.DoesNotContain("se_ghost", Do("tap Bag", "wait 0.5", "tap Hide", "wait 2"));
		// Room 0 is in the first chapter: even at rate 100, closing the bag plays no scare.
		At(0);
		Singleton<GUIGroup>.Instance.TerrifyingRate = 100;
		Assert.DoesNotContain("se_ghost", Do("tap Bag", "wait 0.5", "tap Hide", "wait 2"));
	}

	[Fact]
	public void The_doll_waits_for_both_traces_and_the_held_cat_counts_only_with_every_panel_closed()
	{
		At(10);
		// The doll is tapped before any trace and Drawing gives only one, so two seconds pass with
		// neither the item nor the heart sound.
		var o = Do("tap CatDoll", "tap Drawing", "wait 2");
		Assert.DoesNotContain("se_itemget", o);
		Assert.DoesNotContain("se_heart", o);
		o = Do("tap Shoes", "wait 1", "tap CatDoll", "wait 0.5");
		Assert.Contains("[audio] se_heart", o);
		Assert.Contains("[audio] se_itemget", o);
		// The cat is equipped, but the final tap opens the bag again; with that panel open six
		// seconds bring no cat, and after Hide closes it 5.5 s do.
		Do("tap Hide", "wait 0.5", "tap Bag", "wait 0.5", "tap item_cat03_m", "tap Equip", "wait 0.5", "tap Bag");
		Assert.DoesNotContain("Cat [cat]", Do("wait 6", "show"));
		Assert.Contains("Cat [cat]", Do("tap Hide", "wait 5.5", "show"));
	}
}

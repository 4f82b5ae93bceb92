/*
 * Plays the sliding puzzle, lights-out, spot, password and lock mini-games through Play's command
 * strings, then reads the live components and saved prefs directly to check positions and state.
 * The helpers find active components in the engine, turn the 3 by 3 lights into a string and turn
 * grid cells into screen taps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J17 played by taps: the chapter puzzle in the Game panel and the HUD launchers' games, then the rules they rest on.
public class GameTests : Play
{
	/// <summary>
	/// The layout string in which every value sits at its own index, read in row-major order.
	/// </summary>
	const string Solved = "0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15";

	/// <summary>
	/// Only active objects count, so pieces of a hidden game are skipped; Single in the helpers
	/// below fails if more than one matches.
	/// </summary>
	static T[] Live<T>() where T : Component =>
		Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
	static PuzzleItem Tile(int n) => Live<PuzzleItem>().Single(t => t.Number == n);
	/// <summary>
	/// A tile counts as placed only when its grid coordinates and its drawn position agree; the
	/// PuzzleController is two parents up from the tile.
	/// </summary>
	static bool At(PuzzleItem t, int y, int x) =>
		t.X == x && t.Y == y && t.transform.localPosition == t.transform.parent.parent.GetComponent<PuzzleController>().GetPosition(y, x);
	/// <summary>
	/// Cell (x, y) maps to screen (480 + 100(x − 1), 320 + 100(y − 1)): (1, 1) taps 480, 320 and
	/// (0, 0) taps 380, 220.
	/// </summary>
	static string TapLight(int x, int y) => Do("tapat " + (480 + 100 * (x - 1)) + " " + (320 + 100 * (y - 1)));
	/// <summary>
	/// Lights are ordered by X*3+Y, so index 4 is the centre (1, 1) and its neighbours are the odd
	/// indexes, while (0, 0) is index 0 with its neighbours (0, 1) and (1, 0) at indexes 1 and 3.
	/// </summary>
	static string Lights() => string.Concat(Live<LightItem>().OrderBy(l => l.X * 3 + l.Y).Select(l => l.IsOn ? "1" : "0"));
	static GameObject Key() => Live<LockKey>().Single().gameObject;

	[Fact]
	public void J17_the_chapter_puzzle_slides_a_tile_into_the_gap_hints_when_unsolved_and_saves_the_layout()
	{
		At(1);
		// After one tap in the shuffled layout, piece10 lies at row 3, column 3.
		var o = Do("tap PuzzleBox", "wait 0.6", "tap piece10", "wait 0.6", "show");
		Assert.Contains("[audio] se_partslide", o);
		Assert.Contains("UI/Game: Message \"Slide the pieces to finish the picture.\", Unlock \"Unlock\"", o);
		Assert.True(At(Tile(10), 3, 3));
		Do("tap Hide", "wait 0.6");
		// Hiding the panel saves the layout under S2Puzzle as comma-separated tile numbers.
		Assert.Equal("1,14,5,3,0,2,9,6,8,11,12,7,13,4,15,10", PlayerPrefs.GetString("S2Puzzle"));
		ItemController.Instance.Coin.Value = 5;
		// Coins are set before Unlock, which is confirmed with Yes; the tiles then stand in their
		// solved places and the solved layout is saved.
		o = Do("tap PuzzleBox", "wait 0.6", "tap Unlock", "wait 0.5", "tap Yes", "wait 0.6", "show");
		Assert.Contains("Small Game Clear", o);
		Assert.True(Enumerable.Range(0, 15).All(n => At(Tile(n), n / 4, n % 4)));
		Assert.Equal(Solved, PlayerPrefs.GetString("S2Puzzle"));
	}

	[Fact]
	public void J17_the_HUD_lights_out_flips_the_tapped_light_and_its_four_neighbours()
	{
		At(0);
		Assert.Contains("panels: HUD, Text, LightGame", Do("tap ShowLightController", "wait 0.5", "show"));
		var was = Lights();
		TapLight(1, 1);
		// '1' + '0' − c turns '0' into '1' and back; the centre tap flips index 4 and the odd
		// indexes, its four neighbours.
		Assert.Equal(string.Concat(was.Select((c, i) => i % 2 == 1 || i == 4 ? (char)('1' + '0' - c) : c)), Lights());
	}

	[Fact]
	public void J17_the_HUD_spot_game_clears_on_its_three_spots_and_the_password_game_shows_its_pad()
	{
		At(0);
		// Spot1 twice, a miss at 300, 300 and Spot3 do not clear: the repeat counts once, and the
		// third different spot, Spot2, is what clears.
		var o = Do("tap ShowMatchController", "wait 0.5", "tap Spot1", "tap Spot1", "tapat 300 300", "tap Spot3");
		Assert.DoesNotContain("Clear", o);
		Assert.Contains("Clear", Do("tap Spot2"));
		o = Do("tap Close", "wait 0.5", "tap ShowPasswordController", "wait 0.5", "show");
		Assert.Contains("UI/PasswordGame/PasswordItem(Clone): Text \"Enter the password\"", o);
	}

	[Fact]
	public void J17_the_HUD_lock_key_dragged_at_once_stops_the_gate_at_its_door_and_reaches_the_target()
	{
		At(0);
		// A 600 drag at once leaves the key at x 300, as the reply log shows; the gate is then
		// stopped and the lock counted clear.
		Assert.Contains("Key at 300, 50", Do("tap ShowLockController", "drag Key 600 0"));
		Assert.True(Live<LockObstacle>().Single().IsStop);
		Assert.True(EscapeGameController.Instance.LockGame.IsClear);
		// Dragging back does not move the key off 300 once the game is clear.
		Do("drag Key -600 0");
		Assert.Equal(300, Key().transform.localPosition.x);
	}

	[Fact]
	public void A_tap_pushes_the_whole_run_up_to_the_gap_across_or_down_and_a_tile_off_the_gap_lines_stays()
	{
		At(0);
		// piece13 shares the gap's row, so the tap pushes 13, 4 and 10 one cell along it.
		Do("tap ShowPuzzleController", "wait 0.5", "tap piece13", "wait 0.6");
		Assert.True(At(Tile(13), 3, 1) && At(Tile(4), 3, 2) && At(Tile(10), 3, 3));
		// piece1 shares the gap's column, so 1, 0 and 8 each move one row down.
		Do("tap piece1", "wait 0.6");
		Assert.True(At(Tile(1), 1, 0) && At(Tile(0), 2, 0) && At(Tile(8), 3, 0));
		var layout = string.Join(",", EscapeGameController.Instance.PuzzleGame.UserData);
		Assert.Equal("15,14,5,3,1,2,9,6,0,11,12,7,8,13,4,10", layout);
		// piece7 is on neither line through the gap, so UserData stays as it was.
		Do("tap piece7", "wait 0.6");
		Assert.Equal(layout, string.Join(",", EscapeGameController.Instance.PuzzleGame.UserData));
	}

	[Fact]
	public void A_saved_layout_is_rebuilt_and_the_move_that_completes_it_clears_without_the_hint()
	{
		// The saved layout differs from solved only in its last two entries; the rebuild puts tile
		// 14 at row 3, column 3, and one tap completes the picture.
		PlayerPrefs.SetString("S2Puzzle", "0,1,2,3,4,5,6,7,8,9,10,11,12,13,15,14");
		At(1);
		Do("tap PuzzleBox", "wait 0.6");
		Assert.True(At(Tile(13), 3, 1) && At(Tile(14), 3, 3) && At(Tile(0), 0, 0));
		var o = Do("tap piece14", "wait 0.6", "show");
		Assert.Contains("Small Game Clear", o);
		// When the tap itself completes the picture, the hint message is not shown.
		Assert.DoesNotContain("Slide the pieces", o);
		Do("tap Hide", "wait 0.6");
		Assert.Equal(Solved, PlayerPrefs.GetString("S2Puzzle"));
	}

	[Fact]
	public void A_corner_light_flips_only_its_two_neighbours_and_all_lights_on_clears_and_takes_no_more_taps()
	{
		At(0);
		Do("tap ShowLightController", "wait 0.5");
		var was = Lights();
		TapLight(0, 0);
		Assert.Equal(string.Concat(was.Select((c, i) => i == 0 || i == 1 || i == 3 ? (char)('1' + '0' - c) : c)), Lights());
		// Everything on but the centre's cross: the centre's tap turns them all on.
		foreach (var l in Live<LightItem>()) l.IsOn = l.X != 1 && l.Y != 1;
		TapLight(1, 1);
		Assert.True(EscapeGameController.Instance.LightGame.IsClear);
		// Once clear, the corner tap changes nothing and all nine stay on.
		TapLight(0, 0);
		Assert.Equal("111111111", Lights());
	}

	[Fact]
	public void Touching_the_moving_gate_starts_the_lock_over_with_a_new_key_at_the_start()
	{
		At(0);
		// The 0.8 s wait lets the gate move before the drag, which then runs into it: the key is
		// replaced and set back at -300.
		Do("tap ShowLockController", "wait 0.8");
		var first = Key();
		Assert.Contains("Key at -300, 50", Do("drag Key 600 0"));
		// NotSame shows a new key object takes the first one's place; the old one is not just
		// moved back.
		Assert.NotSame(first, Key());
		Assert.False(EscapeGameController.Instance.LockGame.IsClear);
		Assert.False(Live<LockObstacle>().Single().IsStop);
	}
}

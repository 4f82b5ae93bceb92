/*
 * Opens the hint list and memo pad in the sample rooms through Play's commands and checks the
 * logged rows, the panel stack and the stroke objects. Paper reaches the memo pad through the
 * shared GUIGroup.
 */
using UnityEngine;
using Xunit;

// J14-J15 played by taps in the example's scene, then the rules those jobs rest on.
public class HintMemoTests : Play
{
	static MemoPaper Paper => Singleton<GUIGroup>.Instance.Memo.Memo;

	[Fact]
	public void J14_the_chapter_hints_are_listed_a_row_opens_its_text_and_Shop_opens_the_coin_shop()
	{
		At(0);
		ItemController.Instance.Coin.Value = 5;
		// Room 0 lists two hints; The torn photo is missing here and appears in room 1's list.
		var o = Do("tap Hint", "wait 0.5", "show");
		Assert.Contains("CoinLabel \"x5\"", o);
		Assert.Contains("UI/Hint/List: HintItem(Clone) \"Look around\" [hint_item], HintItem(Clone) \"Using items\" [hint_item]", o);
		Assert.DoesNotContain("The torn photo", o);
		o = Do("tap Using items", "wait 0.5", "show");
		Assert.Contains("UI/HintDetail: Title \"Using items\", Content \"Open the bag, select an item, then tap where to use it.\"", o);
		Assert.Contains("panels: Shop, Hint", Do("tap Hide", "wait 0.5", "tap ShowShop", "wait 0.5", "show"));
	}

	[Fact]
	public void The_hint_list_is_rebuilt_on_each_opening_with_rows_100_apart_and_stays_open_under_its_detail()
	{
		At(1);
		Do("tap Hint", "wait 0.5", "tap Hide", "wait 0.5");
		var o = Do("tap Hint", "wait 0.5", "show");
		Assert.Contains("UI/Hint/List: HintItem(Clone) \"The torn photo\" [hint_item], HintItem(Clone) \"Using items\" [hint_item]\n", o);
		// The second row sits one row spacing below the first, at local y -100.
		Assert.Equal(-100, Singleton<GUIGroup>.Instance.Hint.HintParent.GetChild(1).localPosition.y);
		Do("tap The torn photo", "wait 0.5");
		// Hint.Hide is called directly while the detail is open; the detail stays in front with
		// the list under it.
		Singleton<GUIGroup>.Instance.Hint.Hide();
		Assert.Contains("panels: HintDetail, Hint,", Do("wait 0.5", "show"));
		Assert.Contains("panels: HUD", Do("tap Hide", "wait 0.5", "tap Hide", "wait 0.5", "show"));
	}

	[Fact]
	public void J15_strokes_are_drawn_on_the_paper_the_eraser_takes_the_newest_and_Clear_takes_all()
	{
		At(0);
		// Each drag adds one Line clone: the 100-unit drag gives 11 points and the 20-unit one
		// gives 4.
		var o = Do("tap Memo", "wait 0.5", "drag Paper 100 0", "drag Paper 20 0", "show");
		Assert.Contains("UI/Memo/Paper: Line(Clone) line(11 points), Line(Clone) line(4 points)", o);
		// After Pen and a tap on the paper only the first, 11-point stroke is left.
		o = Do("tap Pen", "tap Paper", "show");
		Assert.Contains("UI/Memo/Paper: Line(Clone) line(11 points)\n", o);
		// Clear empties both the paper's children and its Lines list within the short wait.
		Do("tap Eraser", "drag Paper 0 50", "tap Clear", "wait 0.1");
		Assert.Equal(0, Paper.transform.childCount);
		Assert.Empty(Paper.Lines);
	}

	[Fact]
	public void A_press_off_the_paper_draws_nothing_and_a_stroke_dragged_past_its_edge_ends_on_the_edge()
	{
		At(0);
		// The tap at 480, 600 is off the paper and adds no line; the 450 drag then runs past the
		// edge and ends at x 350.
		Do("tap Memo", "wait 0.5", "tapat 480 600", "drag Paper 450 0");
		var line = Assert.Single(Paper.Lines).GetComponent<LineRenderer>();
		Assert.Equal(350, line.GetPosition(line.VertexCount - 1).x);
	}
}

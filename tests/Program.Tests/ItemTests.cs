using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ItemTests : Fresh
{
	ItemController Bag()
	{
		ItemController items = null;
		Engine.LoadScene(() =>
		{
			var go = new GameObject("GameManager");
			var master = go.AddComponent<MasterDates>();
			master.itemTable = Resources.Load<ItemTable>("ItemTable");
			items = go.AddComponent<ItemController>();
		});
		return items;
	}

	[Fact]
	public void Combine_follows_the_item_table_in_either_order_and_Dismantle_reverses_it()
	{
		var items = Bag();
		items.Items = new List<string> { "item_piece2", "item_piece", "item_bar" };
		Assert.Equal("item_photo", items.Combine("item_piece2", "item_piece"));
		Assert.Equal(new[] { "item_bar", "item_photo" }, items.Items);
		Assert.Equal("", items.Combine("item_bar", "item_photo"));
		Assert.Equal(new[] { "item_piece", "item_piece2" }, items.Dismantle("item_photo"));
		Assert.Equal(new[] { "item_bar", "item_piece", "item_piece2" }, items.Items);
		Assert.Empty(items.Dismantle("item_bar"));
	}

	[Fact]
	public void The_coin_starts_at_zero_from_b_and_is_saved_encrypted()
	{
		var items = Bag();
		Assert.Equal(0, items.Coin.Value);
		items.Coin.Value += 12;
		items.Save(true);
		Assert.Equal("cd", PlayerPrefs.GetString("Record0#ItemController_CEncrypted"));
		PlayerPrefs.Reload();
		Assert.Equal(12, Bag().Coin.Value);
	}
}

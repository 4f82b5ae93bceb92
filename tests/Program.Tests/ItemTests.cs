/*
 * Builds a scene holding only a GameManager with the item table and an ItemController, and checks
 * that a coin count saved with Save(true) comes back in a new controller after prefs are reloaded.
 */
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
	public void The_coin_starts_at_zero_and_comes_back_from_its_save()
	{
		var items = Bag();
		Assert.Equal(0, items.Coin.Value);
		items.Coin.Value += 12;
		items.Save(true);
		PlayerPrefs.Reload();
		Assert.Equal(12, Bag().Coin.Value);
	}
}

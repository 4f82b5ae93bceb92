/*
 * Applies a completed purchase: coin packs add their amount to ItemController's coin value, and
 * the unlock item sets and saves the IsGameAllUnlock pref, completes the unlock event if one
 * exists and hides the detail panel. For every item kind, unlock included, it then reports the
 * charge to Track, plays a sound, saves items and refreshes the coin labels in the HUD and both
 * shops.
 */
using System;
using UnityEngine;

public class PurchaseManager:Singleton<PurchaseManager>
{
	public int item0;
	
	public void OnPurchaseCompleted (PurchaseItems item)
	{
		switch (item) {
		case PurchaseItems.coin2:
			ItemController.Instance.Coin.Value += 2;
			break;
		case PurchaseItems.coin5:
			ItemController.Instance.Coin.Value += 5;
			break;
		case PurchaseItems.coin11:
			ItemController.Instance.Coin.Value += 11;
			break;
		case PurchaseItems.coin18:
			ItemController.Instance.Coin.Value += 18;
			break;
		case PurchaseItems.coin28:
			ItemController.Instance.Coin.Value += 28;
			break;
		case PurchaseItems.coin40:
			ItemController.Instance.Coin.Value += 40;
			break;
		case PurchaseItems.unlock:
			PlayerPrefs.SetInt ("IsGameAllUnlock", 1);
			PlayerPrefs.Save ();
			if(UnlockGameS2GotoNextEventItem.Instance != null){
				UnlockGameS2GotoNextEventItem.Instance.Complete();
			}
			Singleton<GUIGroup>.Instance.Detail.Hide ();
			break;
		}

		try{
			string item0 = item.ToString();
			if(item0 != "unlock")
			{
			// The coin amount is read back from the enum name, so coin18 becomes "18" and then 18,
			// which picks the tracked charge; the surrounding try discards any exception from this
			// reporting.
			int a = System.Convert.ToInt32(item0.Replace("coin",string.Empty));
			
				switch(a){
				case 2:
					// The amount argument is worked out per pack, in currency code CNY: here 2*0.5
					// gives 1, and for coin40 below 40*0.25 gives 10.
					Track.OnChargeRequest(item0, item0, 2*0.5f, "CNY", 2, "MM");
					break;
				case 5:
					Track.OnChargeRequest(item0, item0, 5*0.4f, "CNY", 5, "MM");
					break;
				case 11:
					Track.OnChargeRequest(item0, item0, 4f, "CNY", 11, "MM");
					break;
				case 18:
					Track.OnChargeRequest(item0, item0, 6f, "CNY", 18, "MM");
					break;
				case 28:
					Track.OnChargeRequest(item0, item0, 8f, "CNY", 28, "MM");
					break;
				case 40:
					Track.OnChargeRequest(item0, item0, 40*0.25f, "CNY", 40, "MM");
					break;
				}
			}else
			{
				Track.OnChargeRequest(item0, item0, 6f, "CNY", 0, "AppStore");
			}
		}catch{

		}

		Track.OnChargeSuccess (item.ToString());
		GameManager.Sound.PlaySE(Sounds.se_getmoney);
		
		// Coin changes are saved before the coin labels in HUD, Shop and Shop2 are refreshed.
		ItemController.Instance.Save (true);
		Singleton<GUIGroup>.Instance.HUD.UpdateCoin ();
		Singleton<GUIGroup>.Instance.Shop.UpdateCoin ();
		Singleton<GUIGroup>.Instance.Shop2.UpdateCoin ();
	}

	public void OnReviewCompleted(){
		Singleton<AchivementController>.Instance.Unlock ("ACHIEVEMENT_ID_12");
	}
}

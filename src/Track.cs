/*
 * Static helpers that forward game events to TalkingData trackers, and purchases also to Native
 * page tracking.
 */
using System;

public class Track
{
	public static void OnEnd()
	{
		TalkingDataGA.OnEnd();
	}

	public static void OnStart(Action action)
	{
		// Runs the given action and does nothing else.
		action();
	}

	public static void OnPurchase(string page, int count, int price)
	{
		// Purchases are sent twice, as a page view prefixed with "buy/" and as a TDGAItem
		// purchase.
		Native.TrackPageView("buy/" + page);
		TDGAItem.OnPurchase(page, count, price);
	}

	public static void OnUse(string page, int count)
	{
		TDGAItem.OnUse(page, count);
	}

	public static void OnChargeSuccess(string page)
	{
		TDGAVirtualCurrency.OnChargeSuccess(page);
	}

	public static void OnMissionBegin(string page)
	{
		TDGAMission.OnBegin(page);
	}

	public static void OnMissionCompleted(string page)
	{
		TDGAMission.OnCompleted(page);
	}

	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		TDGAVirtualCurrency.OnChargeRequest(orderId, iapId, currencyAmount,currencyType, virtualCurrencyAmount, paymentType );
	}

	public static void OnReward(int page, string content)
	{
		TDGAVirtualCurrency.OnReward(page, content);
	}
}

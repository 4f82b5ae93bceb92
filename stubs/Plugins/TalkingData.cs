// Stand-in for the TalkingData game analytics SDK: each call is logged and kept in TalkingDataGA.Events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public enum AccountType { ANONYMOUS }

public static class TalkingDataGA
{
	public static List<string> Events = new List<string>();

	internal static void Track(string method, params object[] args)
	{
		string line = string.Join(" ", args.Select(a => a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture)).Prepend(method));
		Events.Add(line);
		Debug.Log("[TalkingData] " + line);
	}

	/// <summary>
	/// Sends nothing and is only logged and stored in Events, whereas the real SDK starts an
	/// analytics session here.
	/// </summary>
	public static void OnStart(string appId, string channelId) => Track("OnStart", appId, channelId);
	public static void OnEnd() => Track("OnEnd");
}

public class TDGAAccount
{
	public static TDGAAccount SetAccount(string accountId) { TalkingDataGA.Track("SetAccount", accountId); return new TDGAAccount(); }
	public void SetAccountType(AccountType type) => TalkingDataGA.Track("SetAccountType", type);
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int number, double price) => TalkingDataGA.Track("OnPurchase", item, number, price);
	public static void OnUse(string item, int number) => TalkingDataGA.Track("OnUse", item, number);
}

public static class TDGAMission
{
	public static void OnBegin(string missionId) => TalkingDataGA.Track("OnBegin", missionId);
	public static void OnCompleted(string missionId) => TalkingDataGA.Track("OnCompleted", missionId);
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType) =>
		TalkingDataGA.Track("OnChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
	public static void OnChargeSuccess(string orderId) => TalkingDataGA.Track("OnChargeSuccess", orderId);
	public static void OnReward(double virtualCurrencyAmount, string reason) => TalkingDataGA.Track("OnReward", virtualCurrencyAmount, reason);
}

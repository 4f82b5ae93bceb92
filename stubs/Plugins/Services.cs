// Stand-ins for the Google Play Games, Game Center, Facebook, Twitter/LINE/WhatsApp share and appC cloud plug-ins: they log each request and answer success on a later frame.
using System;
using System.Collections;
using UnityEngine;

static class ServiceStandIn
{
	class Runner : MonoBehaviour { }
	static Runner runner;

	public static void Later(Action callback)
	{
		if (runner == null) runner = new GameObject("ServiceStandIn").AddComponent<Runner>();
		runner.StartCoroutine(NextFrame(callback));
	}

	static IEnumerator NextFrame(Action callback)
	{
		yield return null;
		callback?.Invoke();
	}
}

[Serializable]
public class GooglePlayService
{
	public void SignIn(Action onSuccess) { Debug.Log("[GooglePlay] SignIn"); ServiceStandIn.Later(onSuccess); }
	public void ShowAchievements() => Debug.Log("[GooglePlay] ShowAchievements");
	public void UnlockAchievement(string id, Action<bool> done) { Debug.Log("[GooglePlay] UnlockAchievement " + id); ServiceStandIn.Later(() => done?.Invoke(true)); }
}

[Serializable]
public class GameCenterService
{
	public void Initialize(Action<bool> done) { Debug.Log("[GameCenter] Initialize"); ServiceStandIn.Later(() => done?.Invoke(true)); }
	public void ShowLeaderboard() => Debug.Log("[GameCenter] ShowLeaderboard");
}

[Serializable]
public class FacebookService
{
	public void PostToWall(string link, string name, string message, string pictureUrl) => Debug.Log("[Facebook] PostToWall " + link + " | " + name + " | " + message + " | " + pictureUrl);
}

public static class TwitterService
{
	public static void PostToWall(string message) => Debug.Log("[Twitter] PostToWall " + message);
}

public static class LineService
{
	public static void PostToWall(string message) => Debug.Log("[LINE] PostToWall " + message);
	/// <summary>
	/// Reports the app as not installed on every device, unlike a real install check, so callers
	/// never take the installed path; WhatsAppService does the same.
	/// </summary>
	public static bool CheckInstall() => false;
}

public static class WhatsAppService
{
	public static void PostToWall(string message) => Debug.Log("[WhatsApp] PostToWall " + message);
	public static bool CheckInstall() => false;
}

public static class AppCCloudService
{
	public static void CallWebActivity() => Debug.Log("[appC] CallWebActivity");
}

using System.Collections.Generic;
using System.Linq;
using Communications;
using UnityEngine;
using Xunit;

// J24: PrivateServer.Request overloads against the server stand-in (no caller in the scene but RankingService).
public class CommunicationTests : Fresh
{
	// With Request<C,T> the component type names the interface, so a caller names its class after it.
	class Echo : JsonCommunication { }

	class EchoForm
	{
		public string Message = "hi";
		public int Update = 3;
	}

	public CommunicationTests()
	{
		ServerStandIn.Use();
		new GameObject("Cookie").AddComponent<CookieManager>();
	}

	[Fact]
	public void J24_form_object_fields_reach_the_server_the_JSON_reply_fills_the_model_and_Errors_reach_onError()
	{
		EmptyModel got = null;
		var progress = new List<float>();
		var errors = new List<string>();
		PrivateServer.Request<Echo, EmptyModel>("Any", new EchoForm(), m => got = m, progress.Add, errors.Add);
		PrivateServer.Request<JsonCommunication, EmptyModel>("Any", new EchoForm(), m => got = null, null, errors.Add);
		PrivateServer.Request<EmptyModel>("Error", "Banned", m => got = null, errors.Add);
		PrivateServer.Request<EmptyModel>("Maintenance", "Any", m => got = null, errors.Add);
		Engine.Wait(2);
		Assert.Equal(new[] { "hi", "3" }, new[] { got.Message, got.Update });
		Assert.Equal(new[] { 0f, 1f }, progress);
		// The interface "JsonCommunication" is unknown to the server: its Errors reply goes to onError, as do replies
		// with one error or one maintenance entry.
		Assert.Equal(new[] { "Banned", "Maintenance", "UnknownFunction" }, errors.OrderBy(e => e));
		// Each request's object destroys itself when done: only the CookieManager's is left.
		Assert.Single(Engine.Objects);
	}

	[Fact]
	public void Text_reply_comes_back_raw_and_the_session_cookie_is_kept_saved_and_sent_back()
	{
		var replies = new List<string>();
		PrivateServer.Request("Echo", "Any", new Dictionary<string, string> { { "a", "b" } }, replies.Add);
		Engine.Wait(2);
		Assert.Equal(new[] { "{\"a\":\"b\"}" }, replies);
		string cookie = CookieManager.GetCookie();
		Assert.Matches("^PHPSESSID=[0-9a-f]{32}; path=/$", cookie);
		Assert.Equal(cookie.Substring(10, 32), CookieManager.Instance.Token);
		PlayerPrefs.Reload();
		Assert.Equal(cookie, PlayerPrefs.GetString("COOKIE_STORE"));

		// The server gives a new cookie only to a request that does not bring back a known session.
		PrivateServer.Request("Echo", "Any", null, replies.Add);
		Engine.Wait(2);
		Assert.Equal("", replies[1]);
		Assert.Equal(cookie, CookieManager.GetCookie());
	}

	[Fact]
	public void A_reply_that_stalls_for_the_timeout_reaches_onError_as_timeout()
	{
		var errors = new List<string>();
		var done = 0;
		PrivateServer.Request<EmptyModel>("Sleep", "12", m => done++, errors.Add);
		Engine.Wait(9.5f);
		Assert.Empty(errors);
		Engine.Wait(1.5f);
		Assert.Equal(new[] { "timeout" }, errors);
		Assert.Equal(0, done);
	}
}

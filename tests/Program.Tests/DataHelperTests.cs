/*
 * Checks the texture, screenshot, binary serialization and native helpers by calling them directly
 * on a fresh engine. Textures are written to the persistent data folder and read back by base64 or
 * by file URL. Screenshots are taken from the screen and from a camera. Objects go through a clone
 * and a byte round trip, and native calls are compared with the bridge's recorded call log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// J27: texture, screenshot, serialization and native helpers, called as their callers would.
public class DataHelperTests : Fresh
{
	/// <summary>
	/// Builds a 3 by 2 texture with one coloured pixel at (2, 1), so two saved images can be told
	/// apart by that pixel alone; the base64 test expects every other pixel to read back clear.
	/// </summary>
	static Texture2D Dot(Color color)
	{
		var t = new Texture2D(3, 2);
		t.SetPixel(2, 1, color);
		return t;
	}

	// Runs frames until the files read in the background have arrived (at most 10 s of game time).
	static void Until(Func<bool> done)
	{
		// The loop stops as soon as done() is true, so a fast read costs no extra frames; when the
		// 300 frames run out it returns silently and the assertions that follow report the
		// failure.
		for (int i = 0; i < 300 && !done(); i++) Engine.Frame();
	}

	[Fact]
	public void TextureFactory_saves_a_PNG_that_loads_back_from_base64()
	{
		string name = "tex-" + Guid.NewGuid() + ".png";
		TextureFactory.SaveTexture(name, Dot(Color.red));
		// Saving twice under the same name must replace the first file: the blue pixel has to win
		// when the bytes are read back.
		TextureFactory.SaveTexture(name, Dot(Color.blue));
		var bytes = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, name));
		var tex = (Texture2D)TextureFactory.LoadTexture(Convert.ToBase64String(bytes));
		Assert.Equal((3, 2), (tex.width, tex.height));
		Assert.Equal(Color.blue, tex.GetPixel(2, 1));
		Assert.Equal(Color.clear, tex.GetPixel(0, 0));
		// Input that is not base64 fails in the decode with FormatException rather than giving an
		// empty texture.
		Assert.Throws<FormatException>(() => TextureFactory.LoadTexture("not base64!"));
	}

	[Fact]
	public void TextureFactory_downloads_into_a_callback_or_keeps_reloading_a_renderer()
	{
		// The URL overloads run with a GameManager in the scene, as they do in the game.
		new GameObject("GameManager").AddComponent<GameManager>();
		string name = "tex-" + Guid.NewGuid() + ".png", url = "file://" + Path.Combine(Application.persistentDataPath, name);
		TextureFactory.SaveTexture(name, Dot(Color.red));
		var got = new List<Texture2D>();
		TextureFactory.LoadTexture(url, got.Add);
		// A missing file must never reach the callback: Assert.Single on got later shows this URL
		// delivered nothing.
		TextureFactory.LoadTexture(url + ".missing", got.Add);
		var renderer = new GameObject("Board").AddComponent<MeshRenderer>();
		TextureFactory.LoadTexture(url, renderer, TextureFormat.RGB24);
		// The renderer's texture is taken before any load finishes; the later Assert.Same shows
		// the reloads write into this same texture instead of swapping in a new one.
		var shown = (Texture2D)renderer.material.mainTexture;
		Until(() => got.Count > 0 && shown.GetPixel(2, 1) == Color.red);
		// Half a second more gives any late callback from the missing URL time to arrive before
		// Assert.Single counts.
		Engine.Wait(0.5f);
		Assert.Equal(Color.red, Assert.Single(got).GetPixel(2, 1));
		Assert.Equal(Color.red, shown.GetPixel(2, 1));

		// Replaced by a rename: the reload loop keeps the file open for reading most of the time.
		TextureFactory.SaveTexture(name + ".new", Dot(Color.green));
		File.Move(Path.Combine(Application.persistentDataPath, name + ".new"), Path.Combine(Application.persistentDataPath, name), true);
		Until(() => shown.GetPixel(2, 1) == Color.green);
		Assert.Same(shown, renderer.material.mainTexture);
		Assert.Equal(Color.green, shown.GetPixel(2, 1));
	}

	[Fact]
	public void ScreenShot_captures_the_screen_to_a_file_or_texture_and_a_camera_at_its_resolution()
	{
		var shot = new ScreenShot();
		string file = Path.Combine(Path.GetTempPath(), "shot-" + Guid.NewGuid() + ".png");
		// Capture with a path writes the whole screen as a PNG; LoadImage returning true shows the
		// bytes decode as an image.
		shot.Capture(file);
		var saved = new Texture2D(1, 1);
		Assert.True(saved.LoadImage(File.ReadAllBytes(file)));
		Assert.Equal((Screen.width, Screen.height), (saved.width, saved.height));
		var screen = shot.Capture();
		Assert.Equal((Screen.width, Screen.height), (screen.width, screen.height));

		var camera = new GameObject("Camera").AddComponent<Camera>();
		// With a size the camera capture is square at that size; without one it comes out 512
		// wide.
		var square = shot.Capture(camera, 64);
		Assert.Equal((64, 64), (square.width, square.height));
		Assert.Equal(512, shot.Capture(camera).width);
		// Both nulls show the camera capture leaves no render texture on the camera and none
		// active after reading.
		Assert.Null(camera.targetTexture);
		Assert.Null(RenderTexture.active);
	}

	[Serializable]
	class Save
	{
		public string Name;
		public List<int> Items = new List<int>();
	}

	[Fact]
	public void BinnryFactory_clones_deeply_and_round_trips_bytes_through_base64()
	{
		var save = new Save { Name = "room", Items = { 1, 2 } };
		var clone = BinnryFactory.GetObjectClone(save);
		// NotSame on Items shows the clone copies the list as well, not only the reference to it.
		Assert.NotSame(save.Items, clone.Items);
		Assert.Equal("room", clone.Name);
		Assert.Equal(new[] { 1, 2 }, clone.Items);
		var bytes = new byte[] { 0, 255, 7 };
		// Bytes 0 and 255 cover both ends of the byte range in the round trip.
		Assert.Equal(bytes, BinnryFactory.Deserialize(BinnryFactory.Serialize(bytes)));
	}

	[Fact]
	public void Native_Encrypt_and_Decrypt_round_trip_with_a_fixed_IV()
	{
		// The text mixes ASCII with multibyte characters, so the round trip covers non-ASCII
		// encoding.
		const string text = "coin=40&name=脱出ゲーム";
		string secret = Native.Encrypt(text);
		Assert.NotEqual(text, secret);
		// The string extension methods give the same cipher text as Native.Encrypt, so equal input
		// always encrypts to equal output here.
		Assert.Equal(secret, text.Encrypt());
		Assert.Equal(text, Native.Decrypt(secret));
		Assert.Equal(text, secret.Decrypt());
	}

	[Fact]
	public void Native_Android_calls_reach_the_device_bridge()
	{
		// Calls is a static log shared across tests, so it is cleared before the calls whose order
		// is compared.
		AndroidJavaClass.Calls.Clear();
		Native.RequestPurchase("coin2");
		Native.MailTo("a@b.c", "", "", "Hi", "Body");
		Native.SetScreenLockMode(true);
		Native.GetScreenLockMode();
		Native.GetApplicationBootTime();
		Native.GetUniqueID();
		Assert.Equal(new[]
		{
			"jp.tortatra.util.Native.requestPurchase(coin2)",
			"jp.tortatra.util.Native.mailTo(a@b.c,,,Hi,Body)",
			"jp.tortatra.util.Native.setScreenLockMode(True)",
			"jp.tortatra.util.Native.getScreenLockMode()",
			"jp.tortatra.util.Native.getApplicationBootTime()",
			"jp.tortatra.util.Native.getUniqueID()",
		}, AndroidJavaClass.Calls);
	}
}

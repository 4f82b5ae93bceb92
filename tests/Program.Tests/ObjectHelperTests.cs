/*
 * Tests helper components and extension methods outside any scene by building just the objects
 * each one needs: a GameManager whose UI camera maps pixels to world units, mouse and
 * accelerometer input set by hand, and engine callbacks sent by name. Assertions then read
 * transforms, textures, time settings and prefs after frames are run.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J26 (second half): helpers no scene object uses, run on objects built as their callers would.
public class ObjectHelperTests : Fresh
{
	// A game manager whose UI camera maps one screen pixel to one world unit, centred on the screen.
	static GameManager Manager()
	{
		var gm = new GameObject("GameManager").AddComponent<GameManager>();
		gm.display = new GameObject("Display").AddComponent<DisplayManager>();
		var cam = gm.display.UICamera = new GameObject("Main Camera").AddComponent<Camera>();
		// Half the screen height as orthographic size makes the view span the screen's pixels, one
		// pixel per world unit.
		cam.orthographicSize = Screen.height / 2f;
		return gm;
	}

	// Screen to world mapping rounds in float.
	static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);

	static void Mouse(float dx, float dy, bool frame = true)
	{
		// Holds the mouse at (dx, dy) from the screen centre; frame false moves the cursor for
		// OnGUI without running an Update.
		Input.SetMouse(new Vector3(Screen.width / 2f + dx, Screen.height / 2f + dy), true);
		if (frame) Engine.Frame();
	}

	[Fact]
	public void InnerRoom_moves_by_the_drag_within_Range_at_its_parents_depth()
	{
		Manager();
		var parent = new GameObject("Parent");
		parent.transform.position = new Vector3(0, 0, 5);
		var room = new GameObject("Room").AddComponent<InnerRoom>();
		room.transform.parent = parent.transform;
		room.transform.position = new Vector3(10, 10, 0);
		room.Range = new Rect(-100, -50, 100, 50);
		Mouse(200, 200);
		// The drag moves by (30, 20), taking the room from (10, 10) to (40, 30); z takes the
		// parent's 5.
		Mouse(230, 220);
		Near(new Vector3(40, 30, 5), room.transform.position);
		// A drag of (-630, 80) overshoots, so x stops at -100 and y at 50.
		Mouse(-400, 300);
		Near(new Vector3(-100, 50, 5), room.transform.position);
	}

	[Fact]
	public void GravityChecker_tilt_builds_up_each_frame_and_is_capped_at_Radius()
	{
		var checker = new GameObject("Stick").AddComponent<GravityChecker>();
		checker.Point = new GameObject("Point");
		checker.Point.transform.localPosition = new Vector3(0, 0, 3);
		checker.SensitivityX = checker.SensitivityY = 100;
		checker.OffsetY = 10;
		Input.acceleration = new Vector3(0.3f, 0.3f, 0);
		Engine.Frame();
		// With sensitivity 100 and acceleration 0.3, the first frame gives (30, 40): 0.3 × 100 on
		// x, and 0.3 × 100 plus OffsetY 10 on y.
		Near(new Vector3(30, 40, 3), checker.Point.transform.localPosition);
		Engine.Frame();
		// The second frame adds another (30, 40) for (60, 80), length 100, which the cap scales
		// back to length 64 along the same direction: (38.4, 51.2).
		Near(new Vector3(38.4f, 51.2f, 3), checker.Point.transform.localPosition);
	}

	[Fact]
	public void CollisionPaint_blackens_the_touched_cell_when_the_texture_is_rebuilt()
	{
		var paint = new GameObject("Plane").AddComponent<CollisionPaint>();
		var material = paint.gameObject.AddComponent<MeshRenderer>().sharedMaterial;
		// One frame runs the component's start-up, which places and scales the plane and gives its
		// material a white texture 200 pixels wide.
		Engine.Frame();
		Near(new Vector3(50, 0, 50), paint.transform.position);
		Near(new Vector3(10, 10, 10), paint.transform.localScale);
		var start = (Texture2D)material.mainTexture;
		Assert.Equal(200, start.width);
		Assert.Equal(Color.white, start.GetPixel(49, 49));

		// What the physics engine sends while a body rests on the plane at x 37, z 21.
		paint.SendMessage("OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { point = new Vector3(37, 0, 21) } } });
		Engine.Wait(0.1f);
		// At 0.1 s the texture has not been rebuilt yet.
		Assert.Same(start, material.mainTexture);
		Engine.Wait(0.2f);
		var painted = (Texture2D)material.mainTexture;
		Assert.NotSame(start, painted);
		// The old texture has been destroyed, so it tests false.
		Assert.False(start);
		// The contact at x 37, z 21 maps to cell (18, 10), and cells are 4 pixels square: pixels
		// 72 to 75 and 40 to 43 turn black, while pixel 76 stays white.
		Assert.Equal(Color.black, painted.GetPixel(18 * 4, 10 * 4));
		Assert.Equal(Color.black, painted.GetPixel(18 * 4 + 3, 10 * 4 + 3));
		Assert.Equal(Color.white, painted.GetPixel(18 * 4 + 4, 10 * 4));
	}

	[Fact]
	public void AccessibleLineRenderer_sets_points_draws_while_held_and_leaves_play_mode()
	{
		Manager();
		// The cursor at world (50, 40) is (45, 35) from the transform at (5, 5), which puts it
		// right on the last point.
		Mouse(50, 40);
		var line = new GameObject("Line").AddComponent<AccessibleLineRenderer>();
		line.transform.position = new Vector3(5, 5, 0);
		var renderer = line.GetComponent<LineRenderer>();
		line.vertices.AddRange(new[] { Vector3.zero, new Vector3(45, 35, 0) });
		line.SetPosition(1, new Vector3(45, 35, 0));
		Assert.Equal(2, renderer.VertexCount);
		Near(new Vector3(45, 35, 0), renderer.GetPosition(1));

		// GUI passes while held: the cursor within PointSpace of the last point, then past it.
		line.SendMessage("OnGUI");
		Assert.Equal(2, line.Positions.Count);
		Mouse(80, 40, false);
		line.SendMessage("OnGUI");
		// The cursor at (80, 40) is (75, 35) from the transform, 30 past the last point (45, 35),
		// so a third point is added there.
		Assert.Equal(3, line.Positions.Count);
		Near(new Vector3(75, 35, 0), renderer.GetPosition(2));
		// Within PointSpace of that point, measured from the transform as the points are.
		Mouse(88, 40, false);
		line.SendMessage("OnGUI");
		// (88, 40) is (83, 35) from the transform, 8 from (75, 35), so nothing is added.
		Assert.Equal(3, line.Positions.Count);

		Engine.Frame();
		// After one frame the component compares equal to null, while its LineRenderer keeps all
		// three vertices.
		Assert.True(line == null);
		Assert.Equal(3, renderer.VertexCount);
	}

	[Fact]
	public void DisplayManager_flips_and_saves_the_orientation_and_Load_restores_it()
	{
		var display = new GameObject("Display").AddComponent<DisplayManager>();
		Screen.orientation = ScreenOrientation.Portrait;
		display.Load();
		// Load from Portrait with nothing saved gives LandscapeRight; each ScreenChange then flips
		// between the two landscapes and saves the choice.
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		display.ScreenChange();
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		PlayerPrefs.Reload();
		// The key still reads LandscapeLeft after Reload, so ScreenChange saved it.
		Assert.Equal("LandscapeLeft", PlayerPrefs.GetString("Record0#DisplayManager_ScreenOrientation"));
		display.ScreenChange();
		Screen.orientation = ScreenOrientation.Portrait;
		display.Load();
		// The second flip saved LandscapeRight, which Load restores over Portrait.
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
	}

	[Fact]
	public void DisplayManager_slow_motion_divides_time_once_and_restores_it_once()
	{
		var display = new GameObject("Display").AddComponent<DisplayManager>();
		float fixedStep = Time.fixedDeltaTime, maxStep = Time.maximumDeltaTime;
		display.SetSlowFactor(4);
		display.SendMessage("SlowRestore");
		// SlowRestore before any SlowDown leaves the scale at 1.
		Assert.Equal(1f, Time.timeScale);
		display.SendMessage("SlowDown");
		display.SendMessage("SlowDown");
		// Two SlowDowns with factor 4 divide only once: 1 / 4 = 0.25, and the fixed and maximum
		// steps are divided once likewise.
		Assert.Equal(0.25f, Time.timeScale);
		Assert.Equal(fixedStep / 4, Time.fixedDeltaTime);
		Assert.Equal(maxStep / 4, Time.maximumDeltaTime);
		display.SendMessage("SlowRestore");
		display.SendMessage("SlowRestore");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(fixedStep, Time.fixedDeltaTime);
		Assert.Equal(maxStep, Time.maximumDeltaTime);
	}

	[Fact]
	public void GUIDebugPanel_toggles_foreground_saves_and_wipes_prefs_then_quits()
	{
		var gm = Manager();
		// With the display as the only SaveLoadMonoBehaviour, AddDiamond's save writes its
		// orientation record.
		gm.SaveLoadMonoBehaviours = new SaveLoadMonoBehaviour[] { gm.display };
		var panel = new GameObject("Debug").AddComponent<GUIDebugPanel>();
		panel.Foreground = new GameObject("Foreground");
		panel.Foreground.transform.parent = panel.transform;
		panel.ShowDebugPanel();
		// The first call hides Foreground and the second shows it again.
		Assert.False(panel.Foreground.activeSelf);
		panel.ShowDebugPanel();
		Assert.True(panel.Foreground.activeSelf);

		Screen.orientation = ScreenOrientation.LandscapeLeft;
		panel.AddDiamond();
		PlayerPrefs.Reload();
		Assert.Equal("LandscapeLeft", PlayerPrefs.GetString("Record0#DisplayManager_ScreenOrientation"));
		PlayerPrefs.SetInt("IsGameAllUnlock", 1);
		// Initialize deletes both the saved record and an unrelated key and requests a quit;
		// QuitRequested is reset afterwards so later tests start with it false.
		panel.Initialize();
		Assert.True(Application.QuitRequested);
		Application.QuitRequested = false;
		Assert.False(PlayerPrefs.HasKey("Record0#DisplayManager_ScreenOrientation") || PlayerPrefs.HasKey("IsGameAllUnlock"));
	}

	[Fact]
	public void StageController_the_latest_woken_is_the_Instance()
	{
		var first = new GameObject("A").AddComponent<StageController>();
		// Each new component sets the static Instance, so the later object replaces the earlier
		// one.
		Assert.Same(first, StageController.Instance);
		var second = new GameObject("B").AddComponent<StageController>();
		Assert.Same(second, StageController.Instance);
	}

	[Fact]
	public void ObjectExtends_text_and_lookup_helpers()
	{
		// 125.9 s is 2 min 5.9 s, and ToSecond gives the whole seconds part, 5.
		Assert.Equal(5, 125.9f.ToSecond());
		// The tags nest in call order: Bold innermost, Size outermost.
		Assert.Equal("<size=20><i><b>A</b></i></size>", "A".Bold().Italic().Size(20));
		// Colour (1, 0, 0.2, 1) becomes #FF0033FF, since 0.2 × 255 = 51 = 0x33.
		Assert.Equal("<color=#FF0033FF>A</color>", "A".Color(new Color(1, 0, 0.2f, 1)));
		Assert.Equal("<color=#123>A</color>", "A".Color("#123"));
		var d = new Dictionary<string, string> { { "k", "v" } };
		Assert.Equal("v", d.GetValue("k"));
		// A missing key gives an empty string rather than an exception.
		Assert.Equal(string.Empty, d.GetValue("x"));
		var objects = new[] { new GameObject("a"), new GameObject("b") };
		Assert.Same(objects[1], objects.Find("b"));
		Assert.Null(objects.Find("c"));
	}

	[Fact]
	public void ObjectExtends_Clear_SetLayer_and_LookTarget()
	{
		var box = new GameObject("Box").transform;
		foreach (var n in new[] { "keep", "a", "b", "c" }) new GameObject(n).transform.parent = box;
		// Only children matching the predicate are destroyed, and Destroy takes effect at the next
		// frame, hence Engine.Frame before listing.
		box.Clear(t => t.name == "a");
		Engine.Frame();
		Assert.Equal("keep b c", string.Join(" ", box.Cast<Transform>().Select(t => t.name)));
		var seen = new List<string>();
		// With true, the delegate is run on each child in order, keep, b and c.
		box.Clear(t => seen.Add(t.name), true);
		Assert.Equal("keep b c", string.Join(" ", seen));
		Engine.Frame();
		new GameObject("d").transform.parent = box;
		// Clear with no arguments removes every child by the next frame, the new d included.
		box.Clear();
		Engine.Frame();
		Assert.Equal(0, box.childCount);

		new GameObject("e").transform.parent = box;
		// Without true only the object itself changes layer; with true its children take the layer
		// too.
		box.gameObject.SetLayer(3);
		Assert.Equal(0, box.GetChild(0).gameObject.layer);
		box.gameObject.SetLayer(5, true);
		Assert.Equal(5, box.GetChild(0).gameObject.layer);

		box.position = new Vector3(1, 1, 0);
		// The target lies 5 units along -x from (1, 1), and facing it turns the box to 90 degrees
		// about z.
		box.LookTarget(new Vector3(-4, 1, 0));
		Assert.Equal(90f, box.eulerAngles.z, 3);
	}

	[Fact]
	public void ObjectExtends_ColorTo_fades_sprites_texts_meshes_and_materials()
	{
		var go = new GameObject("Fade");
		var sprite = go.AddComponent<tk2dSprite>();
		var text = go.AddComponent<tk2dTextMesh>();
		var filter = go.AddComponent<MeshFilter>();
		filter.mesh.vertices = new Vector3[3];
		var renderer = go.AddComponent<MeshRenderer>();
		// SetColor on a renderer writes the material's _Color.
		renderer.SetColor(Color.green);
		Assert.Equal(Color.green, renderer.material.GetColor("_Color"));

		// Each fade runs over 1 s: at 0.5 s the sprite's red and the text's alpha are near 0.5,
		// and after 1.1 s all four sit exactly on their targets.
		sprite.ColorTo(Color.white, Color.black, 1f);
		text.ColorTo(Color.clear, 1f);
		filter.ColorTo(Color.black, 1f);
		renderer.ColorTo(Color.red, 1f);
		Engine.Wait(0.5f);
		Assert.Equal(0.5f, sprite.color.r, 1);
		Assert.Equal(0.5f, text.color.a, 1);
		Engine.Wait(0.6f);
		Assert.Equal(Color.black, sprite.color);
		Assert.Equal(Color.clear, text.color);
		Assert.All(filter.mesh.colors, c => Assert.Equal(Color.black, c));
		Assert.Equal(Color.red, renderer.material.GetColor("_Color"));
		Assert.Null(go.GetComponent<tk2dColorAnimator>());
		// SetColor on a MeshFilter sets every vertex colour at once.
		filter.SetColor(Color.blue);
		Assert.All(filter.mesh.colors, c => Assert.Equal(Color.blue, c));
	}

	[Fact]
	public void CommonMethod_formats_times_reads_url_parameters_waits_real_time()
	{
		// 36125.9 s is 10 h 2 min 5 s with the fraction dropped; the two flags choose whether
		// hours and minutes are shown, so 125 s with minutes only is 02:05 and 45 s with neither
		// is 45.
		Assert.Equal("10:02:05", CommonMethod.FormatTime(36125.9f, true, true));
		Assert.Equal("02:05", CommonMethod.FormatTime(125f, false, true));
		Assert.Equal("45", CommonMethod.FormatTime(45f, false, false));
		Assert.Equal("2", CommonMethod.GetURLParameter("http://x/p?a=1&b=2", "b"));
		// A missing parameter gives an empty string; without a name every parameter comes back in
		// a dictionary.
		Assert.Equal(string.Empty, CommonMethod.GetURLParameter("http://x/p?a=1", "b"));
		Assert.Equal("1 2", string.Join(" ", CommonMethod.GetURLParameter("http://x/p?a=1&b=2").Values));

		bool done = false;
		IEnumerator Run()
		{
			yield return CommonMethod.WaitForSecondsIgnoreTimeScale(1f);
			done = true;
		}
		// With timeScale 0 scaled time stands still, so the coroutine can finish only because its
		// wait counts real time: not done at 0.9 s, done by 1.1 s.
		Time.timeScale = 0;
		new GameObject("Host").AddComponent<tk2dTextMesh>().StartCoroutine(Run());
		Engine.Wait(0.9f);
		Assert.False(done);
		Engine.Wait(0.2f);
		Assert.True(done);
	}
}

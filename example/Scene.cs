/*
 * Builds the whole game scene from code inside one Engine.LoadScene callback: cameras, the
 * GameManager and its sub-managers, every UI panel, effect templates and data tables, then the
 * mini-games and service panels. The helpers share three statics: UICamera and UIRoot, which
 * Panel<T> reads, and the handlers list, which Panel<T> appends to and uses to set each panel's
 * depth. Order matters here: the UI camera must exist before BuildUI, BuildUI must set UIRoot
 * before any Panel<T> call, and handlers goes to the InputManager only after BuildGames and
 * BuildServices have added their panels.
 */
using System.Collections.Generic;
using UnityEngine;

// What Unity would load from the game's scene: plain objects and field values. Art is blank: a sprite is its name.
public static partial class Scene
{
	/// <summary>
	/// Layer index 8, so the UI camera's mask is 1 &lt;&lt; 8 = 256 and the game camera's mask ~(1
	/// &lt;&lt; 8) takes every other layer.
	/// </summary>
	public const int UILayer = 8;
	/// <summary>
	/// Assigned at the start of each Build, and Panel&lt;T&gt;, BuildHint and BuildServices hand it
	/// to components, so it must be set before BuildUI runs.
	/// </summary>
	public static Camera UICamera;
	/// <summary>
	/// Set by BuildUI, and Panel&lt;T&gt; parents every panel here; because Obj copies a parent's
	/// layer, the panels inherit UILayer from it.
	/// </summary>
	public static Transform UIRoot;

	// Panels are built front-most first; each lies further back on the UI camera's axis.
	static readonly List<InputMonoBehaviour> handlers = new List<InputMonoBehaviour>();

	public static void Build()
	{
		Engine.Reset();
		Engine.LoadScene(() =>
		{
			// The list is static and Panel<T> only appends to it, so without this a second Build
			// would keep the previous scene's panels and push every new panel further back.
			handlers.Clear();
			// Parentless and 1000 units in front of the UI root at z 0, this camera renders only
			// the UI layer.
			UICamera = Cam("UICamera", null, -1000, 1 << UILayer);
			UICamera.gameObject.AddComponent<UICamera>();

			var gm = Obj("GameManager").AddComponent<GameManager>();
			gm.sound = Obj("Sound", gm.transform).AddComponent<SoundManager>();
			gm.sound.SE = gm.sound.gameObject.AddComponent<AudioSource>();
			gm.sound.BGM = gm.sound.gameObject.AddComponent<AudioSource>();
			// Only the music source loops; the sound-effect source plays each clip once.
			gm.sound.BGM.loop = true;
			gm.localize = Obj("Localize", gm.transform).AddComponent<LocalizeManager>();
			// Font size 0 keeps the labels' own size.
			gm.localize.Packages = new[] { new LanguagePackage { Language = SystemLanguage.English, Font = new FontPackage() } };
			gm.Input = Obj("Input", gm.transform).AddComponent<InputManager>();
			gm.service = Obj("Service", gm.transform).AddComponent<ServiceManager>();
			gm.service.GooglePlus = new GooglePlayService();
			gm.service.GameCenter = new GameCenterService();
			gm.service.Facbook = new FacebookService();
			gm.service.Ranking = new RankingService();
			var display = gm.display = Obj("Display", gm.transform).AddComponent<DisplayManager>();
			display.UICamera = UICamera;

			var gui = BuildUI();
			display.GUIGroup = gui;
			// The startup panel built by BuildUI becomes the one DisplayManager receives as
			// Statup.
			display.Statup = gui.Startup;

			var escape = Obj("EscapeGame").AddComponent<EscapeGameController>();
			var items = Obj("Items").AddComponent<ItemController>();
			var game = gm.Game = Obj("Game").AddComponent<GameController>();
			game.stageController = game.gameObject.AddComponent<StageController>();
			game.GameRegion = Obj("GameRegion");
			// A child of GameRegion at z -10 that renders every layer except the UI's; GameRegion
			// is itself listed in HiddenAtStart.
			display.GameCamera = Cam("GameCamera", game.GameRegion.transform, -10, ~(1 << UILayer));
			escape.ChapterParent = Obj("Chapters", game.GameRegion.transform).transform;
			escape.Chapters = Chapters.Names;
			display.HiddenAtStart = new[] { gui.HUD.gameObject, gui.Pause.gameObject, gui.Result.gameObject, game.GameRegion };
			gm.SaveLoadMonoBehaviours = new SaveLoadMonoBehaviour[] { display, escape, items, game.stageController };

			BuildEffects();
			Obj("Achivements").AddComponent<AchivementController>();
			Obj("Purchase").AddComponent<PurchaseManager>();
			Obj("Cookie").AddComponent<CookieManager>();
			var master = Obj("MasterDates").AddComponent<MasterDates>();
			master.itemTable = Resources.Load<ItemTable>("ItemTable");
			master.hintTable = Resources.Load<HintTable>("HintTable");

			Chapters.Build();
			// Both calls need the GUIGroup returned by BuildUI, and BuildServices also inserts the
			// pull bar at the front of handlers.
			BuildGames(gui, escape);
			BuildServices(gui);
			// ToArray takes a snapshot, so a panel built after this line is never handed to the
			// InputManager.
			gm.Input.InputHandlers = handlers.ToArray();
		});
	}

	// Mini-games (Games.cs) and the service panels (Services.cs).
	static partial void BuildGames(GUIGroup gui, EscapeGameController escape);
	static partial void BuildServices(GUIGroup gui);

	#region helpers
	/// <summary>
	/// A child takes its parent's layer only here, when it is created, and reparenting it later
	/// leaves that layer unchanged. Position is set after parenting, so x, y and z are local to the
	/// parent, or world coordinates when parent is null.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	/// <summary>
	/// Returns the same object, so an object can be hidden inline where it is assigned.
	/// </summary>
	public static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	// Plain text set by the game's code.
	public static tk2dTextMesh Label(string name, Transform parent, float x = 0, float y = 0, string text = "")
	{
		var t = Add<tk2dTextMesh>(name, parent, x, y);
		t.text = text;
		return t;
	}

	// Fixed text: LocalizeLabel shows Localize.Format(key), by default the object's name.
	public static tk2dTextMesh Text(GameObject go, string key = null)
	{
		// Reuses a text mesh already on the object, so adding a localized caption after Label does
		// not create a second mesh.
		var t = go.GetComponent<tk2dTextMesh>() ?? go.AddComponent<tk2dTextMesh>();
		go.AddComponent<LocalizeLabel>().localize = key;
		return t;
	}

	public static tk2dSprite Sprite(string name, Transform parent, float x = 0, float y = 0, string sprite = null)
	{
		// The sprite name defaults to the object's name, and a call such as Sprite("Back", t, 0,
		// 0, "title_back") overrides it.
		return Sprite(Obj(name, parent, x, y), sprite ?? name);
	}

	public static tk2dSprite Sprite(GameObject go, string sprite)
	{
		var s = go.AddComponent<tk2dSprite>();
		s.SetSprite(sprite);
		return s;
	}

	public static BoxCollider Box(GameObject go, float w, float h)
	{
		// Collider depth is fixed at 1; only width and height vary.
		var c = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		c.size = new Vector3(w, h, 1);
		return c;
	}

	// A button: collider, Button (an empty Method is the object's name; no Receiver means the panel), sprite,
	// and a caption from the strings when `text` is true.
	public static T Btn<T>(string name, Transform parent, float x, float y, string method = null, bool text = true,
		float w = 100, float h = 40, string sprite = null) where T : Button
	{
		// Buttons sit at z -1, in front of their panel's Block at z 10, so the Block catches only
		// presses that miss every button.
		var go = Obj(name, parent, x, y, -1);
		Box(go, w, h);
		var b = go.AddComponent<T>();
		b.Method = method;
		// With no sprite given, the name is lowered and prefixed, so "Retry" becomes "btn_retry".
		Sprite(go, sprite ?? "btn_" + name.ToLower());
		if (text) Text(go);
		return b;
	}

	public static Button Btn(string name, Transform parent, float x, float y, string method = null, bool text = true,
		float w = 100, float h = 40, string sprite = null)
	{
		return Btn<Button>(name, parent, x, y, method, text, w, h, sprite);
	}

	// A full-screen collider behind a panel's buttons: presses on the panel stay off the room.
	static GameObject Block(Transform parent, string name = "Block", float z = 10)
	{
		var go = Obj(name, parent, 0, 0, z);
		Box(go, 4000, 4000);
		return go;
	}

	public static Camera Cam(string name, Transform parent, float z, int mask)
	{
		var cam = Add<Camera>(name, parent, 0, 0, z);
		cam.orthographic = true;
		// Half the screen height gives one world unit per pixel: a 640-pixel-high screen gets size
		// 320 and shows y from -320 to 320 around the camera.
		cam.orthographicSize = Screen.height / 2f;
		cam.cullingMask = mask;
		return cam;
	}

	static T Panel<T>(string name, bool active, bool modal = true) where T : Panel
	{
		// The n-th panel built lies at z -500 + 25n, so the first is at -500 and the third at
		// -450. Earlier panels are therefore nearer the camera at -1000 and are drawn over later
		// ones.
		var go = Obj(name, UIRoot, 0, 0, -500 + 25 * handlers.Count);
		var p = go.AddComponent<T>();
		p.Foreground = go;
		p.GUICamera = UICamera;
		// Only modal panels get a Block; Text and HUD pass false, so presses outside their buttons
		// still reach what lies behind them.
		if (modal) Block(go.transform);
		go.SetActive(active);
		// The list keeps the build order, and that order is what InputManager.InputHandlers
		// receives.
		handlers.Add(p);
		return p;
	}
	#endregion

	static GUIGroup BuildUI()
	{
		var root = Obj("UI");
		// The layer is set before any child is created, because Obj copies the parent's layer onto
		// each new child; this is what puts every UI object on UILayer.
		root.layer = UILayer;
		UIRoot = root.transform;
		var g = root.AddComponent<GUIGroup>();
		g.FadeSprite = Sprite("Fade", UIRoot, 0, 0, "fade");
		// At z -900 the fade lies in front of every panel, since the panels start at -500, and
		// still stays ahead of the camera at -1000.
		g.FadeSprite.transform.localPosition = new Vector3(0, 0, -900);

		// This is the first Panel call, so Terrifying sits at z -500 as the front-most panel.
		g.Terrifying = Panel<TerrifyingPanel>("Terrifying", false);
		g.Terrifying.Shadow = Sprite("Shadow", g.Terrifying.transform, 0, 0, "shadow").gameObject;
		g.Terrifying.MoveSpeed = 1.5f;

		// Shop2 is built before Shop, so it lies 25 units in front of it.
		g.Shop2 = Shop<Shop2Panel>("Shop2");
		g.Shop = Shop<ShopPanel>("Shop");
		// BuildHint builds HintDetail before Hint, which puts the detail 25 units in front of the
		// list it opens from.
		BuildHint(g);
		BuildSetting(g);

		g.Pause = Panel<PausePanel>("Pause", false);
		Text(Obj("PauseTitle", g.Pause.transform, 0, 100));
		Btn("Resume", g.Pause.transform, 0, -50, "Hide");

		g.Result = Panel<ResultPanel>("Result", false);
		var t = g.Result.transform;
		g.Result.Score = Label("Score", t, 0, 150);
		Btn("Retry", t, -240, -150);
		Btn("GoStartup", t, -80, -150);
		Btn("Ranking", t, 80, -150);
		Btn("MoreGame", t, 240, -150);

		g.ItemDetail = Panel<ItemDetailPanel>("ItemDetail", false);
		t = g.ItemDetail.transform;
		g.ItemDetail.Detail = Obj("Detail", t).transform;
		g.ItemDetail.Title = Label("Title", t, 0, -180);
		Btn("Hide", t, 0, -250);

		g.Game = Panel<GamePanel>("Game", false);
		t = g.Game.transform;
		g.Game.Detail = Obj("Detail", t).transform;
		g.Game.Message = Label("Message", t, 0, -230);
		// The unlock message is a child of this hidden button, so it is hidden and shown together
		// with the button.
		g.Game.UnlockButton = Hidden(Btn("Unlock", t, 420, -250).gameObject);
		g.Game.UnlockMessage = Label("UnlockMessage", g.Game.UnlockButton.transform, 0, 40);
		Btn("Hide", t, 420, 250);

		g.Detail = Panel<DetailPanel>("Detail", false);
		t = g.Detail.transform;
		g.Detail.Detail = Obj("Detail", t).transform;
		// Hidden returns the GameObject, so the text mesh is fetched back for the Message field.
		g.Detail.Message = Hidden(Label("Message", t, 0, -200).gameObject).GetComponent<tk2dTextMesh>();
		g.Detail.UnlockButton = Hidden(Btn("Unlock", t, 420, -250).gameObject);
		g.Detail.UnlockMessage = Label("UnlockMessage", g.Detail.UnlockButton.transform, 0, 40);
		g.Detail.HideButton = Btn("Hide", t, 420, 250).gameObject;

		BuildBag(g);
		BuildMemo(g);
		BuildMap(g);
		BuildStartup(g);
		BuildHUD(g);

		// Active at start and not modal, so the panel has no Block and never swallows presses.
		g.Text = Panel<TextPanel>("Text", true, false);
		g.Text.Title = Label("Title", g.Text.transform, 0, -250);
		// At z 1 the backing lies just behind the title, which sits at 0.
		g.Text.Back = Add<tk2dSlicedSprite>("Back", g.Text.transform, 0, -250, 1);
		g.Text.Back.SetSprite("text_back");

		// Not built through Panel<T>, so it has no Block, no depth step and no entry in handlers;
		// BuildServices later moves it under the startup content.
		g.Ranking = Obj("Ranking", UIRoot).AddComponent<RankingPanel>();
		g.Ranking.RankingItemParent = Obj("List", g.Ranking.transform, 0, 250).transform;
		g.Ranking.RankingItems = new List<FacebookRankingItem>();
		var row = Engine.Prefab("RankingItem");
		// Each template here is put on UILayer by hand, since it has no parent to copy a layer
		// from and the UI camera draws only that layer.
		row.layer = UILayer;
		row.AddComponent<UIPanel>();
		var fr = g.Ranking.RankingItemPrafab = row.AddComponent<FacebookRankingItem>();
		fr.No = Add<UILabel>("No", row.transform, -200);
		fr.Name = Add<UILabel>("Name", row.transform, -100);
		fr.Score = Add<UILabel>("Score", row.transform, 150);
		fr.Photo = Add<FacebookProfilePhoto>("Photo", row.transform, -150);
		// FacebookProfilePhoto.Download looks up a Renderer to apply the downloaded texture, and
		// this MeshRenderer is the one it finds.
		fr.Photo.gameObject.AddComponent<MeshRenderer>();
		return g;
	}

	static T Shop<T>(string name) where T : Panel
	{
		var p = Panel<T>(name, false);
		var t = p.transform;
		var coin = Label("CoinLabel", t, 0, 220, "x0");
		// T is generic, so the casts go through object; any T other than ShopPanel is cast to
		// Shop2Panel, which throws for a third panel type.
		if (p is ShopPanel) ((ShopPanel)(object)p).CoinLabel = coin;
		else ((Shop2Panel)(object)p).CoinLabel = coin;
		var ids = new[] { "coin2", "coin5", "coin11", "coin18", "coin28", "coin40" };
		for (int i = 0; i < ids.Length; i++)
		{
			// Three columns and two rows: i = 4 gives x = -300 + 300 * 1 = 0 and y = 80 - 140 * 1
			// = -60.
			var b = Btn(ids[i], t, -300 + 300 * (i % 3), 80 - 140 * (i / 3), "Buy", true, 240, 100);
			// Each buy button carries its own object as Tag.
			b.Tag = b.gameObject;
		}
		Btn("Hide", t, 420, 250);
		return p;
	}

	static void BuildHint(GUIGroup g)
	{
		var hd = Panel<HintDetailPanel>("HintDetail", false);
		hd.Title = Label("Title", hd.transform, 0, 200);
		hd.Content = Label("Content", hd.transform, 0, 0);
		Btn("Hide", hd.transform, 420, 250);

		var h = g.Hint = Panel<HintPanel>("Hint", false);
		h.Detail = hd;
		h.DialogCamera = UICamera;
		// Relies on the UICamera component that Build adds right after creating the camera.
		h.NGUICamera = UICamera.GetComponent<UICamera>();
		h.HintParent = Obj("List", h.transform, 0, 200).transform;
		h.CoinLabel = Label("CoinLabel", h.transform, -400, 250, "x0");
		Btn("ShowShop", h.transform, 300, 250);
		Btn("Hide", h.transform, 420, 250);

		var item = Engine.Prefab("HintItem");
		item.layer = UILayer;
		Box(item, 600, 80);
		var row = item.AddComponent<Button>();
		// The row sends ShowDetail to itself, where HintItem.ShowDetail opens the detail panel
		// with that row's data.
		row.Receiver = item;
		row.Method = "ShowDetail";
		Sprite(item, "hint_item");
		h.HintItemPrefab = item.AddComponent<HintItem>();
		h.HintItemPrefab.Title = item.AddComponent<tk2dTextMesh>();
	}

	static void BuildSetting(GUIGroup g)
	{
		var s = g.Setting = Panel<SettingPanel>("Setting", false);
		var t = s.transform;
		s.OffSound = Sprite("OffSound", Btn("Sound", t, -200, 150).transform, 0, 0, "off").gameObject;
		s.OffMusic = Sprite("OffMusic", Btn("Music", t, 0, 150).transform, 0, 0, "off").gameObject;
		s.OffVibrate = Sprite("OffVibrate", Btn("Vibrate", t, 200, 150).transform, 0, 0, "off").gameObject;
		// Each overlay is created at its button's own depth, and moving it to z -1 puts it in
		// front of the button's sprite.
		foreach (var o in new[] { s.OffSound, s.OffMusic, s.OffVibrate }) o.transform.localPosition = new Vector3(0, 0, -1);
		var row = Obj("Share", t, 0, 0).AddComponent<ButtonLayout>();
		row.Left = Obj("Left", row.transform, -300).transform;
		row.Right = Obj("Right", row.transform, 300).transform;
		var share = new[] { "Facebook", "Twitter", "Line", "WhatsApp" };
		row.Buttons = new GameObject[share.Length];
		// The share buttons all start at the row's origin with no caption; they are only collected
		// into Buttons, with Left and Right anchors 300 units to either side.
		for (int i = 0; i < share.Length; i++) row.Buttons[i] = Btn(share[i], row.transform, 0, 0, null, false).gameObject;
		s.TitleButton = Btn("GoTitle", t, 0, -150).gameObject;
		Btn("Hide", t, 420, 250);
	}

	static void BuildBag(GUIGroup g)
	{
		var b = g.Bag = Panel<BagPanel>("Bag", false);
		var t = b.transform;
		b.StartPoint = Obj("Items", t, -300, 200).transform;
		b.DetailParent = Obj("Detail", t, 0, -120).transform;
		b.Offset = new Vector3(150, 120, 0);
		b.Items = new List<ItemButton>();
		b.Selected = new List<ItemButton>();
		b.DetailItems = new List<ItemImage>();
		// At z -5 this Block lies in front of the bag's buttons at z -1, so showing it stops
		// presses on them.
		b.LockPanel = Hidden(Block(t, "Lock", -5));
		Btn("Equip", t, -200, -250);
		Btn("Combine", t, 0, -250);
		Btn("Dismantle", t, 200, -250);
		Btn("Hide", t, 420, 250);

		var icon = Engine.Prefab("ItemIcon");
		icon.layer = UILayer;
		Box(icon, 120, 100);
		var ib = b.ItemIconPrefab = icon.AddComponent<ItemButton>();
		ib.Method = "SelectItem";
		ib.sprite = Sprite(icon, "item");
		ib.Focus = Sprite("Focus", icon.transform, 0, 0, "focus").gameObject;

		var img = Engine.Prefab("ItemImage");
		img.layer = UILayer;
		var ii = b.ItemDetailPrefab = img.AddComponent<ItemImage>();
		ii.Image = Sprite(img, "item");
		ii.Text = Label("Text", img.transform, 0, -80);
	}

	static void BuildMemo(GUIGroup g)
	{
		var m = g.Memo = Panel<MemoPanel>("Memo", false);
		var t = m.transform;
		var paper = m.Memo = Add<MemoPaper>("Paper", t);
		Sprite(paper.gameObject, "memo_paper");
		paper.MemoCamera = UICamera;
		paper.Lines = new List<LineRendererTest>();
		// Beside the paper, not under it: Clear destroys the paper's children.
		paper.LeftTop = Obj("LeftTop", t, -350, 220).transform;
		paper.RightBottom = Obj("RightBottom", t, 350, -220).transform;
		var line = Engine.Prefab("Line");
		line.layer = UILayer;
		paper.LinePrefab = line.AddComponent<LineRendererTest>();
		// Pen and Eraser share one position at (420, 0).
		m.PenObject = Btn("Pen", t, 420, 0).gameObject;
		m.EraserObject = Btn("Eraser", t, 420, 0).gameObject;
		Btn("Clear", t, 420, -100);
		Btn("Hide", t, 420, 250);
	}

	static void BuildMap(GUIGroup g)
	{
		var m = g.Map = Panel<MapPanel>("Map", false);
		var t = m.transform;
		m.Red = new Color(1, 0, 0, 1);
		m.Yellow = new Color(1, 1, 0, 1);
		// Rooms[i] is chapter i + 6; the door room (chapter 5) has no colour.
		var rooms = new[] { "Genkan", "ChildrenRoom", "Living", "Bathroom" };
		m.Rooms = new tk2dBaseSprite[rooms.Length];
		for (int i = 0; i < rooms.Length; i++)
		{
			// The rooms sit 200 units apart, from x -300 to 300, each with a room_ sprite such as
			// "room_genkan". The stored component is the sprite that Btn added.
			m.Rooms[i] = Btn(rooms[i], t, -300 + 200 * i, 50, null, true, 180, 150, "room_" + rooms[i].ToLower()).GetComponent<tk2dBaseSprite>();
			m.Rooms[i].gameObject.AddComponent<MapRoom>();
		}
		// Kept out of Rooms and given no MapRoom.
		Btn("Doors", t, 0, -150, null, true, 180, 100, "room_doors");
		Btn("Hide", t, 420, 250);
	}

	static void BuildStartup(GUIGroup g)
	{
		var s = g.Startup = Panel<StartupPanel>("Startup", false);
		var t = s.transform;
		// At z 5 the backdrop lies behind the buttons at -1 and in front of the panel's Block at
		// 10.
		Sprite("Back", t, 0, 0, "title_back").transform.localPosition = new Vector3(0, 0, 5);

		// A 1000 by 560 button with no caption of its own; its text is a child one unit in front
		// of it.
		s.Alert = Btn("Alert", t, 0, 0, "CloseAlert", false, 1000, 560, "alert").gameObject;
		Text(Obj("AlertText", s.Alert.transform, 0, 0, -1), "alert");

		s.Opening = Obj("Opening", t);
		s.Text = Obj("Text", s.Opening.transform, 0, -700);
		Text(s.Text, "opening");

		s.Content = Obj("Content", t);
		Sprite("Logo", s.Content.transform, 0, 180, "title_logo");
		s.ContinueButton = Btn("Continue", s.Content.transform, 0, 40, "GameStart", true, 240, 60).gameObject;
		Btn("NewGame", s.Content.transform, 0, -40, "GameNew", true, 240, 60);
		Btn("Setting", s.Content.transform, 0, -120, null, true, 240, 60);
		// GooglePlay and GameCenter both send ShowAchivements and have no caption.
		s.GooglePlay = Btn("GooglePlay", s.Content.transform, -420, -250, "ShowAchivements", false).gameObject;
		s.GameCenter = Btn("GameCenter", s.Content.transform, -300, -250, "ShowAchivements", false).gameObject;
		Btn("Review", s.Content.transform, -180, -250);
		s.MoreAppsButton = Btn("MoreGame", s.Content.transform, -60, -250).gameObject;
		Btn("Edges", s.Content.transform, 60, -250);
		Btn("nuko", s.Content.transform, 180, -250, "OpenUrl", false);
		Btn("treasure", s.Content.transform, 300, -250, "OpenUrl", false);
	}

	static void BuildHUD(GUIGroup g)
	{
		var h = g.HUD = Panel<HUDPanel>("HUD", true, false);
		var t = h.transform;
		h.CoinIcon = Sprite("CoinIcon", t, -420, 280, "coin").transform;
		h.CoinLabel = Label("CoinLabel", t, -370, 280, "x0");
		h.BagIcon = Btn("Bag", t, 420, 270, null, false, 80, 80, "btn_item").GetComponent<tk2dBaseSprite>();
		h.MapIcon = Btn("Map", t, 420, 180, null, false, 80, 80, "btn_map").GetComponent<tk2dBaseSprite>();
		// The map icon starts hidden.
		h.MapIcon.gameObject.SetActive(false);
		Btn("Memo", t, 420, 90, null, false, 80, 80);
		Btn("Hint", t, 420, 0, null, false, 80, 80);
		Btn("Setting", t, 420, -90, null, false, 80, 80);
		Btn("Pause", t, 420, -180, "GamePause", false, 80, 80);
		Btn("GameResult", t, 420, -270, null, false, 80, 80);
		h.GooglePlay = Btn("GooglePlay", t, -420, -280, "ShowAchivements", false, 80, 80).gameObject;
		h.GameCenter = Btn("GameCenter", t, -340, -280, "ShowAchivements", false, 80, 80).gameObject;
		// The three Kamcord buttons all start hidden.
		h.KamcordIcon = Hidden(Btn("KamcordShare", t, -250, -280, null, false).gameObject);
		h.KamcordStartIcon = Hidden(Btn("KamcordStart", t, -160, -280, null, false).gameObject);
		h.KamcordStopIcon = Hidden(Btn("KamcordStop", t, -70, -280, null, false).gameObject);
		// The mini-game launchers.
		var games = new[] { "Light", "Puzzle", "Match", "Password", "Lock" };
		// Buttons are named like "ShowLightController" with sprites like "btn_light", stacked 90
		// units apart from y 180 down to -180.
		for (int i = 0; i < games.Length; i++) Btn("Show" + games[i] + "Controller", t, -420, 180 - 90 * i, null, false, 80, 80, "btn_" + games[i].ToLower());
	}

	static void BuildEffects()
	{
		var e = Obj("Effects").AddComponent<EffectController>();
		var touch = Engine.Prefab("TouchEffect");
		Sprite(touch, "touch");
		// The touch effect carries its own AudioSource.
		touch.AddComponent<AudioSource>();
		e.TouchEffect = touch;
		e.CombineEffect = Engine.Prefab("CombineEffect");
		Sprite(e.CombineEffect, "combine");
		e.CoinEffect = Engine.Prefab("CoinEffect");
		Sprite(e.CoinEffect, "coin");
		e.HandEffectPrefab = Engine.Prefab("HandEffect");
		Sprite(e.HandEffectPrefab, "hand");
		var heart = Engine.Prefab("HeartEffect");
		heart.AddComponent<AudioSource>();
		e.heartEffect = heart.AddComponent<HeartEffect>();
		// The heart sound is loaded from Resources at Sounds/se_heart.
		e.heartEffect.Heart = Resources.Load<AudioClip>("Sounds/se_heart");
		var count = Engine.Prefab("CoinCount");
		e.CoinCount = count.AddComponent<CoinCountEffect>();
		e.CoinCount.Count = count.AddComponent<tk2dTextMesh>();
	}
}

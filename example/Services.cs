using UnityEngine;

// The ranking list and the more-apps pull bar, reached from the title menu.
public static partial class Scene
{
	static partial void BuildServices(GUIGroup gui)
	{
		var content = gui.Startup.Content.transform;
		gui.Ranking.transform.parent = content;
		gui.Ranking.transform.localPosition = new Vector3(0, 0, -2);
		var b = Btn("RankingList", content, -300, -120, "ShowRanking", false, 200, 60);
		b.Receiver = gui.Ranking.gameObject;
		Text(b.gameObject, "Ranking");

		// Built active, so its Awake hides it at load. Messages never reach an inactive object, so a title toggle
		// shows and hides it through a PageButton whose focus object is the bar.
		var bar = Obj("PullBar", UIRoot, 0, 0, -560).AddComponent<PullBarPanel>();
		bar.Foreground = bar.gameObject;
		bar.GUICamera = UICamera;
		handlers.Insert(0, bar);
		var toggle = Btn<ToggleButton>("MoreApps", content, 300, -120, "SetFocus", true, 200, 60);
		toggle.Receiver = toggle.gameObject;
		toggle.gameObject.AddComponent<PageButton>().FocusIcon = bar.gameObject;

		bar.CloseY = -200;
		var t = bar.transform;
		bar.PullBar = Sprite("Bar", t, 0, bar.CloseY, "pullbar").gameObject;
		var pc = bar.PageController = bar.PullBar.AddComponent<PullBarPageController>();
		pc.GUICamera = UICamera;
		pc.PageParent = Obj("Pages", bar.PullBar.transform, 0, 100).transform;
		pc.SpaceOfPage = 800;
		pc.MoveSpeed = 10;
		pc.ActiveMoveTime = 0.5f;
		pc.ActiveDistance = 50;
		foreach (var m in new[] { "Previous", "CreatePages", "Next" })
			Btn(m, bar.PullBar.transform, m == "Previous" ? -300 : m == "Next" ? 300 : 0, -60, null, m == "CreatePages").Receiver = bar.PullBar;
		Btn("BarOpen", t, -420, 250, null, false);
		Btn("BarClose", t, -300, 250, null, false);
		Btn("Pull", t, 300, 250);

		pc.LinkButtonPrefab = Link<LinkButton>("LinkButton");
		var app = pc.AppLinkButtonPrefab = Link<AppLinkButton>("AppLinkButton");
		app.Label = Add<MeshRenderer>("Label", app.transform, 0, -60);
		var img = Engine.Prefab("Image");
		img.layer = UILayer;
		Sprite(img, "image");
		pc.ImagePrefab = img.AddComponent<Image>();
		pc.ImagePrefab.Sprite = Add<MeshRenderer>("Sprite", img.transform);
		pc.ImagePrefab.Loading = Sprite("Loading", img.transform, 0, 0, "loading").gameObject;
	}

	// A pull-bar link: a tap opens its Url; its picture comes from the service.
	static T Link<T>(string name) where T : LinkButton
	{
		var go = Engine.Prefab(name);
		go.layer = UILayer;
		Box(go, 200, 100);
		Sprite(go, name.ToLower());
		var l = go.AddComponent<T>();
		l.Receiver = go;
		l.Method = "Open";
		l.Sprite = Add<MeshRenderer>("Sprite", go.transform);
		l.Loading = Sprite("Loading", go.transform, 0, 0, "loading").gameObject;
		return l;
	}
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The mini-games the HUD launchers start. Each lies in front of the HUD as a panel of its own; GameStart clears the
// game's children, so the panel's close button is the root's own collider (a box at the bottom).
public static partial class Scene
{
	static partial void BuildGames(GUIGroup gui, EscapeGameController escape)
	{
		var puzzle = escape.PuzzleGame = Puzzle(Game("PuzzleGame"), "PuzzleGame");
		// Its wrong moves show the Game panel's unlock button and hint, as inside that panel.
		puzzle.Parent = gui.Game;

		var lights = escape.LightGame = Game("LightGame").AddComponent<LightGameController>();
		lights.GameCamera = UICamera;
		var light = Engine.Prefab("LightItem");
		light.layer = UILayer;
		Box(light, 90, 90);
		var li = lights.LightItemPrefab = light.AddComponent<LightItem>();
		li.On = Sprite("On", light.transform, 0, 0, "light_on");
		li.Off = Sprite("Off", light.transform, 0, 0, "light_off");

		// Spot the differences: Answers are the spots; the picture itself is no answer.
		var match = escape.MatchGame = Game("MatchGame").AddComponent<MatchController>();
		match.GameCamera = UICamera;
		var pic = Piece("MatchItem", "match_picture");
		Box(pic, 600, 400);
		var mi = match.MatchItemPrefab = pic.AddComponent<MatchItem>();
		mi.Answers = new List<GameObject>();
		for (int i = 0; i < 3; i++) mi.Answers.Add(Box(Obj("Spot" + (i + 1), pic.transform, -200 + 200 * i, 100 - 100 * i, -1), 60, 60).gameObject);

		var password = escape.PasswordGame = Game("PasswordGame").AddComponent<PasswordController>();
		password.PasswordItemPrefab = Piece("PasswordItem", "password_pad");
		password.PasswordItemPrefab.AddComponent<PasswordItem>();
		Text(Obj("Text", password.PasswordItemPrefab.transform, 0, 150), "password");

		// Drag the key to the target. The gate moves up and down across the way; touching its door (on an arm
		// left of it) stops it, and touching the moving gate starts over.
		var lockGame = escape.LockGame = Game("LockGame").AddComponent<LockController>();
		lockGame.GameCamera = UICamera;
		var item = lockGame.LockItemPrefab = Engine.Prefab("LockItem");
		item.layer = UILayer;
		var key = Sprite("Key", item.transform, -300, 0, "lock_key").gameObject;
		Box(key, 60, 60).isTrigger = true;
		key.AddComponent<LockKey>();
		Box(Sprite("Target", item.transform, 300, 0, "lock_target").gameObject, 60, 60);
		var gate = Sprite("Gate", item.transform, 0, 0, "lock_gate");
		var ob = gate.gameObject.AddComponent<LockObstacle>();
		ob.Sprite = gate;
		ob.MoveMotions = new[] { new MoveMotion { Force = Vector3.up * 150, Time = 1.5f }, new MoveMotion { Force = Vector3.down * 150, Time = 1.5f } };
		Box(Obj("Obstacle", gate.transform), 40, 200);
		Box(Sprite("Door", Obj("Arm", gate.transform, -60).transform, 0, 0, "lock_door").gameObject, 30, 30);
	}

	static GameObject Game(string name)
	{
		var go = Obj(name, UIRoot, 0, 0, -140);
		// No Foreground: the launchers show it by activation alone, so a fade-out would leave it transparent.
		var p = go.AddComponent<Panel>();
		p.GUICamera = UICamera;
		Box(go, 160, 50).center = new Vector3(0, -270, 0);
		go.AddComponent<Button>().Method = "Hide";
		Sprite(go, "btn_close");
		Text(go, "Hide");
		handlers.Add(p);
		return Hidden(go);
	}

	// A prefab that the game parents without placing it: it keeps its world position, in the games' plane.
	static GameObject Piece(string name, string sprite)
	{
		var go = Engine.Prefab(name);
		go.layer = UILayer;
		go.transform.localPosition = new Vector3(0, 0, -140);
		Sprite(go, sprite);
		return go;
	}

	// The sliding puzzle (also a chapter's Game panel content): tile n shows texture piece<n>, 15 is the hole.
	public static PuzzleController Puzzle(GameObject go, string saveKey)
	{
		var p = go.AddComponent<PuzzleController>();
		p.SaveKey = saveKey;
		p.PuzzleItemParent = Obj("Tiles", go.transform).transform;
		p.Stage = Enumerable.Range(0, 16).ToArray();
		p.Answer = Enumerable.Range(0, 16).ToArray();
		p.UserData = new List<int>();
		p.Textures = p.Stage.Select(i => (Texture)Resources.Load<Texture2D>("Puzzle/piece" + i)).ToArray();
		var tile = Engine.Prefab("PuzzleItem");
		tile.layer = UILayer;
		Box(tile, 100, 100);
		p.PuzzleItemPrefab = tile.AddComponent<PuzzleItem>();
		p.PuzzleItemPrefab.Sprite = tile.AddComponent<MeshRenderer>();
		return p;
	}
}

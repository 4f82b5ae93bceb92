using System.Linq;
using UnityEngine;

// The rooms' effects: chapter sounds, lights and switches, scares, the sliding puzzle box and the ending.
public static partial class Chapters
{
	static partial void FillEffects(int index, ChapterController c)
	{
		var r = c.transform;
		c.Audio.clip = Resources.Load<AudioClip>(index == 10 ? "Sounds/bgm_girl" : "Sounds/bgm_house");
		if (index == 0) Chapter1(r);
		if (index == 1) Chapter2((Chapter2Controller)c);
		if (index == 2) Chapter3(r);
		if (index == 4) Chapter5((Chapter5Controller)c);
		if (index == 10) Ending(c);
	}

	// A room event item, started on the chapter's first load and saved under chapter and name.
	static T Fx<T>(string name, Transform parent, float x, float y, string sprite = null, float w = 0, float h = 0) where T : EventItem
	{
		var go = Scene.Obj(name, parent, x, y);
		if (w > 0) Scene.Box(go, w, h);
		if (sprite != null) Scene.Sprite(go, sprite);
		var e = go.AddComponent<T>();
		e.SaveKey = parent.root.name + name;
		e.IsAutoStart = true;
		return e;
	}

	// A plain textured mesh (four corners), tinted by the game through its vertex or material colour.
	static MeshFilter Mesh(GameObject go, string texture)
	{
		var f = go.AddComponent<MeshFilter>();
		f.sharedMesh = new Mesh { vertices = new Vector3[4], colors = Enumerable.Repeat(Color.white, 4).ToArray() };
		go.AddComponent<MeshRenderer>().sharedMaterial.mainTexture = Resources.Load<Texture2D>("Textures/" + texture);
		return f;
	}

	static void Chapter1(Transform r)
	{
		var bird = Fx<S1BirdBombTouchEventItem>("Bird", r, -250, 265, "bird", 100, 70);
		bird.Bird = bird.transform;
		bird.IsOneShot = true;
		bird.CompleteText = "s1_bird";
		bird.BombPrefab = Engine.Prefab("Bomb");
		Scene.Sprite(bird.BombPrefab, "bomb");

		// The room is dark until the lamp is lit (the light's saved intensity defaults to 0).
		var lc = Scene.Add<LightController>("RoomLight", r, 0, 300);
		lc.light = lc.GetComponent<Light>();
		lc.SaveKey = "S1RoomLight";
		var lamp = Fx<LightOnOffTouchEventItem>("Lamp", r, 0, 265, null, 80, 80);
		lamp.lightController = lc;
		lamp.LightSwitch = lamp.gameObject;
		lamp.LightCollider = Scene.Box(Scene.Sprite("LampOff", lamp.transform, 0, 0, "lamp_off").gameObject, 100, 100).gameObject;
		lamp.LightObject = Scene.Sprite("LampOn", lamp.transform, 0, 0, "lamp_on").gameObject;
	}

	static void Chapter2(Chapter2Controller c)
	{
		var r = c.transform;
		c.light = Scene.Add<Light>("CeilingLight", r, 0, 300);
		c.light.intensity = 0.3f;
		var lantern = Fx<LightOnOffEventItem>("Lantern", r, -280, -240, "lantern", 80, 100);
		lantern.light = c.light;
		lantern.From = 0.3f;
		lantern.To = 1;
		lantern.time = 2;
		lantern.IsOneShot = true;

		// The noisy TV calls the ghost; it can be touched away once it has faded in.
		var ghost = Fx<GhostTouchEventItem>("Ghost", r, 280, 25);
		ghost.IsAutoStart = false;
		var body = Scene.Hidden(Scene.Obj("GhostBody", ghost.transform));
		ghost.Ghost = Mesh(body, "ghost").GetComponent<MeshRenderer>();
		ghost.audioSource = body.AddComponent<AudioSource>();
		ghost.audioSource.clip = Resources.Load<AudioClip>("Sounds/se_ghost");
		ghost.ColliderObject = Scene.Hidden(Scene.Box(Scene.Obj("GhostTouch", ghost.transform), 120, 120).gameObject);
		var tv = Fx<TouchEventItem>("TV", r, 100, 25, "tv", 160, 120);
		tv.IsOneShot = true;
		tv.CompleteText = "s2_tv";
		tv.OnCompleteStart = new EventItem[] { ghost };
		var noise = Scene.Obj("Screen", tv.transform, 0, 0, -1).AddComponent<NoieEffect>();
		noise.Noizes = new[] { 1, 2, 3 }.Select(i => Scene.Sprite("Noise" + i, noise.transform, 0, 0, "noise" + i).gameObject).ToArray();
		noise.Noizes[1].SetActive(false);
		noise.Noizes[2].SetActive(false);

		// Opening the closet brings the cat's head on top of it (steps, the chapter sound off, a heartbeat).
		var cat = Fx<S2CatHeadEventItem>("CatHead", r, -200, 265);
		cat.IsAutoStart = false;
		cat.IsOneShot = true;
		var face = Scene.Box(Scene.Sprite("CatFace", cat.transform, 0, 0, "cathead").gameObject, 100, 90).gameObject;
		cat.CatHead = face.AddComponent<Animator>();
		cat.OnStartHidden = cat.OnStartShow = new[] { face };
		var closet = Fx<TouchEventItem>("Closet", r, -200, 25, "closet", 160, 120);
		closet.IsOneShot = true;
		closet.CompleteText = "s2_closet";
		closet.OnCompleteStart = new EventItem[] { cat };

		var box = Fx<TouchEventItem>("PuzzleBox", r, 200, -240, "puzzle_box", 120, 80);
		var puzzle = Scene.Puzzle(Scene.Hidden(Scene.Obj("Puzzle", box.transform)), "S2Puzzle");
		puzzle.CoinToUnlock = 3;
		puzzle.Owner = box;
		box.Content = puzzle;
	}

	// The face shows when the torch is on and the view rests on the right part of the room.
	static void Chapter3(Transform r)
	{
		var torch = Fx<OnOffTouchEventItem>("Torch", r, -250, -200, "torch", 100, 60);
		torch.TouchSound = "se_btn";
		var beam = Scene.Sprite("Beam", torch.transform, 90, 0, "torch_beam").gameObject;
		beam.AddComponent<Light>();
		torch.On = new[] { beam };
		var check = Fx<S22CheckFlashLight>("FaceCheck", r, 0, 0);
		check.FlashLight = beam;
		check.CheckRect = new Rect(100, -100, 200, 100);
		check.NeedTime = 3;
		check.CompletedKey = "S22Face";
		check.Face = Scene.Obj("Face", r, 450, -300);
		check.FaceMesh = Mesh(check.Face, "face");
	}

	// Step 2 is the room after the saved "Chapter5Controller" flag; each step's items are the other items plus its own.
	static void Chapter5(Chapter5Controller c)
	{
		var r = c.transform;
		c.Step1 = Scene.Obj("Step1", r);
		c.Step2 = Scene.Hidden(Scene.Obj("Step2", r));
		var tub = Fx<TouchEventItem>("Tub", c.Step1.transform, 0, -150, "tub_full", 300, 120);
		tub.CompleteText = "s5_tub";
		// Touching the tub pulls its plug: the room is at step 2 from the next visit.
		tub.CompletedKey = "Chapter5Controller";
		Fx<TouchEventItem>("DrainedTub", c.Step2.transform, 0, -150, "tub_empty", 300, 120).CompleteText = "s5_tub_empty";
		var on = r.GetComponentsInChildren<EventItem>();
		c.Items1 = on;
		c.Items2 = on.Where(e => !e.transform.IsChildOf(c.Step1.transform)).Concat(c.Step2.GetComponentsInChildren<EventItem>(true)).ToArray();
	}

	// The last room: find both traces (a heartbeat starts and the cat doll can be taken), then hold the doll with no panel open for 5 s.
	static void Ending(ChapterController c)
	{
		var r = c.transform;
		var doll = Fx<TouchEventItem>("CatDoll", r, -250, -150, "cat_doll", 100, 100);
		doll.IsAutoStart = false;
		doll.IsOneShot = true;
		doll.OnCompleteHidden = new[] { doll.gameObject };
		var cat = Scene.Hidden(Scene.Obj("CatItem", doll.transform)).AddComponent<EscapeItem>();
		cat.ID = "item_cat03";
		cat.Sprite = cat.gameObject.AddComponent<tk2dSprite>();
		doll.Content = cat;
		var drawing = Fx<TouchEventItem>("Drawing", r, 0, 150, "drawing", 140, 100);
		var shoes = Fx<TouchEventItem>("Shoes", r, 250, -200, "shoes", 100, 60);
		drawing.IsOneShot = shoes.IsOneShot = true;
		drawing.CompleteText = "s6_drawing";
		shoes.CompleteText = "s6_shoes";
		var all = Fx<S6CheckAllEventItem>("CheckAll", r, 0, 0);
		all.CheckItems = new EventItem[] { drawing, shoes };
		all.OnCompleteStart = new EventItem[] { doll };

		var end = Fx<S6FindGirlTimeEventItem>("FindGirl", r, 0, 0);
		end.NeedTime = 5;
		end.CheckAllEventItem = all;
		end.LightObject = Scene.Add<Light>("RoomLight", r, 0, 300).gameObject;
		end.light = Scene.Hidden(Scene.Obj("Flashlight", r, 0, -100)).AddComponent<Flashlight>();
		end.light.Torch = end.light.gameObject.AddComponent<Light>();
		end.Cat = Scene.Hidden(Scene.Sprite("Cat", r, -100, -200, "cat").gameObject);
		end.Eye1 = Mesh(Scene.Hidden(Scene.Obj("Eye1", r, -60, 100)), "eye");
		end.Eye2 = Mesh(Scene.Hidden(Scene.Obj("Eye2", r, 60, 100)), "eye");
		end.Hand = Scene.Sprite("Hand", r, -600, 0, "hand").gameObject;
		end.HandKirei = Scene.Sprite("HandKirei", r, 50, 0, "hand_clean").gameObject;
		// Where the camera ends up (x 2500).
		var g = Scene.Obj("End", r, 2500, 0).transform;
		end.Girl = Scene.Sprite("Girl", g, 0, 0, "girl").gameObject;
		end.Blood = Scene.Sprite("Blood", g, -150, 300, "blood");
		end.Blood1 = Scene.Sprite("Blood1", g, 150, 300, "blood");
		end.UserEye = Scene.Obj("UserEye", g, 0, 0, -2);
		end.UserEyeUp = Scene.Sprite("Up", end.UserEye.transform, 0, 500, "eyelid_up").gameObject;
		end.UserEyeBottom = Scene.Sprite("Bottom", end.UserEye.transform, 0, -450, "eyelid_bottom").gameObject;
		end.Ending = Scene.Obj("Ending", g, 0, 0, -3);
		end.EndingLabel = Scene.Obj("Credits", end.Ending.transform, 0, -400);
		Scene.Text(end.EndingLabel, "ending");
		end.EndingButtons = Scene.Sprite("Buttons", end.Ending.transform, 0, -250, "ending_buttons").gameObject;
		end.EndingSound = Scene.Add<AudioSource>("EndingSound", r);
		end.EndingSound.clip = Resources.Load<AudioClip>("Sounds/bgm_ending");
		end.EndingSound.playOnAwake = false;
	}
}

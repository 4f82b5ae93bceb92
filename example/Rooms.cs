using UnityEngine;

// The play objects of the chapters: what the player taps, and the contents the Detail, ItemDetail and Game panels open.
// A content is a hidden child of its chapter (the panel shows a copy), so it can point at the room's objects.
public static partial class Chapters
{
	static partial void FillRoom(int index, ChapterController c)
	{
		var r = c.transform;
		switch (index)
		{
			case 0: Bedroom(r); break;
			case 1: Hallway(r); break;
			case 2: Stairs(r); break;
			case 3: Closet(r); break;
			// The doors room: the map opens after 2 s there (and the HUD map icon from the next start).
			case 5:
				var map = Item<S22MapTimeEventItem>(r, "WallMap", 0, 100);
				map.Time = 2;
				map.IsOneShot = false;
				map.CompletedKey = "MapIcon";
				Door<GotoChapterEventItem>(r, "Back", 0, -150).Index = 3;
				break;
			case 6: case 7: case 8: case 9: Door<GotoChapterEventItem>(r, "Back", 0, -150).Index = 5; break;
		}
	}

	#region helpers
	static GameObject Pic(string name, Transform parent, float x = 0, float y = 0, bool hidden = false)
	{
		var go = Scene.Sprite(name, parent, x, y, name.ToLower()).gameObject;
		if (hidden) go.SetActive(false);
		return go;
	}

	// An event object: started on load, its state saved under the chapter and its name; a touch object takes taps
	// on its "Hit" child. A content makes it open that content.
	static T Item<T>(Transform r, string name, float x, float y, EscapeContent content = null) where T : EventItem
	{
		var go = Pic(name, r, x, y);
		var e = go.AddComponent<T>();
		e.SaveKey = r.name + name;
		e.IsAutoStart = e.IsOneShot = true;
		var t = e as TouchEventItem;
		if (t != null)
		{
			t.TouchCount = 1;
			Scene.Box(Scene.Obj("Hit", go.transform), 100, 100);
		}
		if (content != null)
		{
			e.Content = content;
			content.Owner = e;
		}
		return e;
	}

	static GameObject Hit(EventItem e) => e.transform.Find("Hit").gameObject;

	// A door: may be used again on a later visit.
	static T Door<T>(Transform r, string name, float x, float y) where T : TouchEventItem
	{
		var d = Item<T>(r, name, x, y);
		d.IsOneShot = false;
		return d;
	}

	// A content, hidden under the room.
	static T Content<T>(Transform r, string name) where T : EscapeContent
	{
		return Pic(name, r, 0, 0, true).AddComponent<T>();
	}

	static EscapeItem Pickup(Transform r, string id)
	{
		var i = Content<EscapeItem>(r, id);
		i.ID = id;
		i.Sprite = i.GetComponent<tk2dSprite>();
		return i;
	}

	// An item lying in the room: taken by a tap, gone once its pickup panel is closed.
	static TouchEventItem Take(Transform r, string name, float x, float y, string id)
	{
		var e = Item<TouchEventItem>(r, name, x, y, Pickup(r, id));
		e.IsNeedContentComplete = true;
		e.OnCompleteHidden = new[] { e.gameObject };
		return e;
	}

	// An object that opens its content on every tap.
	static TouchEventItem Opener(Transform r, string name, float x, float y, EscapeContent content, string text = null)
	{
		var e = Item<TouchEventItem>(r, name, x, y, content);
		e.IsOneShot = false;
		e.TouchText = text;
		return e;
	}

	// A button in a content that calls `method` on the content.
	static Button Act(EscapeContent c, Transform parent, string name, float x, float y, string method, bool text = false)
	{
		var b = Scene.Btn(name, parent, x, y, method, text, 120, 80, name.ToLower());
		b.Receiver = c.gameObject;
		return b;
	}

	// A caption in a Detail content: a tap shows the text of its name.
	static Button Caption(Transform parent, string key, float x, float y)
	{
		return Scene.Btn(key, parent, x, y, "ShowMessage", false, 160, 100, key);
	}

	// A purchase prompt: Yes asks billing for the unlock, No closes it.
	static T Ask<T>(Transform r, string name) where T : EscapeInformation
	{
		var a = Content<T>(r, name);
		a.HideCloseButton = true;
		Scene.Text(Scene.Obj("Question", a.transform, 0, 100), "unlock_all");
		Act(a, a.transform, "Yes", -150, -50, "Yes", true);
		Act(a, a.transform, "No", 150, -50, "No", true);
		return a;
	}
	#endregion

	// Chapter 1: taps, captions, a pickup and a door that needs it, coins, a tap-count and a time event, a mini-game.
	static void Bedroom(Transform r)
	{
		// The box: caption, sound and punch on each tap, the second opens a note with the cat to take out.
		// Taking the cat completes it: it shows open, takes no more taps and starts the clock.
		var info = Content<EscapeInformation>(r, "BoxInfo");
		Caption(info.transform, "s1_note", -100, 0);
		Act(info, info.transform, "GetItem", 100, 0, "GetItem");
		info.InnerItem = Pickup(r, "item_cat03");
		var box = Opener(r, "Box", -270, 150, info, "s1_box");
		info.Owner = null;
		info.InnerItem.Owner = box;
		box.IsNeedContentComplete = true;
		box.TouchCount = 2;
		box.TouchSound = "se_dondon";
		box.Effect = box.gameObject.AddComponent<TouchPunchScaleEffect>();
		box.OnCompleteShow = new[] { Pic("BoxOpen", box.transform, 0, 0, true) };
		box.OnCompleteHidden = new[] { Hit(box) };

		var clock = Item<TimeEventItem>(r, "Clock", 270, 150);
		clock.IsAutoStart = false;
		clock.Time = 3;
		clock.OnStartShow = new[] { Pic("Tick", clock.transform, 0, 0, true) };
		clock.OnCompleteShow = new[] { Pic("Shadow", r, 90, 150, true) };
		clock.CompletedSound = "se_ghost";
		box.OnCompleteStart = new EventItem[] { clock };

		Take(r, "Key", -90, 150, "item_key").TouchText = "s1_key";
		var door = Item<S1EnterDoorEventItem>(r, "Door", 270, -100);
		door.NeedItem = "item_key";
		door.TouchText = "s1_door";
		door.CompleteText = "s1_door_open";

		foreach (var coin in new CoinTouchEventItem[] { Item<CoinTouchEventItem>(r, "Coin_3", -270, -100), Item<S1CoinTouchEventItem>(r, "Coin_2", -90, -100) })
		{
			coin.CompletedKey = coin.SaveKey;
			coin.OnCompleteHidden = new[] { coin.gameObject };
		}

		var noise = Item<TouchCountEventItem>(r, "Noise", 90, 0);
		noise.ExcuteTouchCount = 5;
		noise.OnCompleteShow = new[] { Pic("Eyes", noise.transform, 0, 0, true) };
		noise.CompletedSound = "se_shock";

		var toy = Content<EscapeSmallGame>(r, "ToyGame");
		toy.LocalizeKey = "s1_toy";
		Opener(r, "Toy", 90, -100, toy);
	}

	// Chapter 2: the family photo, the mother's portrait, the phone, two halves of a photo and the stairs that need it.
	static void Hallway(Transform r)
	{
		var photo = Content<S2FamilyPhoto>(r, "PhotoInfo");
		photo.SaveKey = "S2FamilyPhoto";
		photo.ShakeTouchCount = 2;
		photo.BrokenTouchCount = 3;
		photo.NormalImage = Resources.Load<Texture2D>("photo");
		photo.CompleteImage = Resources.Load<Texture2D>("photo_broken");
		photo.Sprite = Act(photo, photo.transform, "s2_photo", 0, 0, "OnTouch").gameObject.AddComponent<MeshRenderer>();
		var p = Opener(r, "Photo", -270, 150, photo);
		p.IsNeedContentComplete = true;
		p.OnCompleteShow = new[] { Pic("Crack", p.transform, 0, 0, true) };

		var mother = Content<S2MotherEscapeInformation>(r, "MotherInfo");
		Act(mother, mother.transform, "s2_mother", 0, 0, "ShowMessage");
		mother.Anas = new[] { Pic("Ana1", mother.transform, -60, 60, true), Pic("Ana2", mother.transform, 60, 60, true) };
		Opener(r, "Mother", -90, 150, mother);

		Phone<PhoneEscapeInformation>(r, "Phone", 90, 150);
		Take(r, "Vase", -20, -220, "item_piece");
		Take(r, "Shelf", -270, -100, "item_piece2");
		var stairs = Door<S2EnterFloorEventItem>(r, "Stairs", 270, -100);
		stairs.CheckItem = "item_photo";
		stairs.TouchText = "s2_stairs";
	}

	// Both phones: talk or cancel the call; cancelling three times cracks the screen.
	static T Phone<T>(Transform r, string name, float x, float y) where T : EscapeInformation
	{
		var c = Content<T>(r, name + "Info");
		var t = c.transform;
		var calling = Pic("Calling", t);
		Act(c, calling.transform, "OnTouchTalk", -100, -150, "OnTouchTalk");
		Act(c, calling.transform, "OnTouchCancel", 100, -150, "OnTouchCancel");
		var talking = Pic("Talking", t, 0, 0, true);
		var face = Pic("Face", talking.transform, 0, 50).GetComponent<tk2dSprite>();
		var broken = Pic("Broken", t, 0, 0, true);
		var off = Pic("OffSound", t, 0, -100, true);
		c.CompletedKey = r.name + name;
		var ph = c as PhoneEscapeInformation;
		if (ph != null)
		{
			ph.Calling = calling; ph.Talking = talking; ph.Broken = broken; ph.OffSound = off; ph.Face = face; ph.BrokenCount = 3;
		}
		var s4 = c as S4PhoneEscapeInformation;
		if (s4 != null)
		{
			s4.Calling = calling; s4.Talking = talking; s4.Broken = broken; s4.OffSound = off; s4.Face = face; s4.BrokenCount = 3;
			s4.Hibi2 = Pic("Hibi2", t, 0, 0, true);
			Act(c, t, "Bili", 0, 150, "Bili");
		}
		Opener(r, name, x, y, c);
		return c;
	}

	// Chapter 3: the bed, a picture that changes, the unlock prompt, and two ways on.
	static void Stairs(Transform r)
	{
		var bed = Content<S3BedEscapeInformation>(r, "BedInfo");
		bed.CompletedKey = "S3Bed";
		var ghost = Pic("Ghost", bed.transform, 0, 50, true);
		bed.Ghost = ghost.AddComponent<MeshRenderer>();
		bed.Coin = Act(bed, bed.transform, "GetCoin", 0, -100, "GetCoin").gameObject;
		Opener(r, "Bed", -270, 150, bed);

		var pic = Content<TouchImageChange>(r, "PictureInfo");
		pic.SaveKey = "S3Picture";
		pic.NormalImage = "picture";
		pic.CompleteImage = "picture_girl";
		pic.Sprite = Act(pic, pic.transform, "Image", 0, 0, "OnTouch").GetComponent<tk2dSprite>();
		Opener(r, "Picture", -90, 150, pic);

		var sign = Ask<GameUnlockEscapeInformation>(r, "SignInfo");
		Opener(r, "Sign", 90, 150, sign);
		Door<UnlockGameS2GotoNextEventItem>(r, "Gate", 270, 150).Information = sign;
		var hatch = Item<S1EnterDoorEventItemUnlock>(r, "Hatch", 0, -100);
		hatch.TouchCount = 3;
		hatch.TouchText = "s3_hatch";
	}

	// Chapter 4: the safe (dial, coin unlock, the bar inside), phone, mother's paper, post box, unlock prompt,
	// the top door that needs the bar, and the ways on.
	static void Closet(Transform r)
	{
		// The vent takes taps only once the safe is emptied.
		var vent = Item<TouchEventItem>(r, "Vent", 90, -150);
		vent.IsAutoStart = false;
		vent.CompleteText = "s4_vent";
		Hit(vent).SetActive(false);
		vent.OnStartShow = new[] { Pic("Draft", vent.transform, 0, 0, true), Hit(vent) };

		var safe = Content<S4Kinko>(r, "SafeInfo");
		safe.Answer = "1234";
		safe.CoinToUnlock = 3;
		safe.item_piece = "item_bar";
		safe.InnerItem = Pickup(r, "item_bar");
		safe.Password = Pic("Password", safe.transform);
		safe.Numbers = new NumberButton[4];
		for (int i = 0; i < 4; i++)
		{
			var n = safe.Numbers[i] = Scene.Btn<NumberButton>("Number" + (i + 1), safe.Password.transform, -150 + 100 * i, 0, "OnTouch", false, 80, 80, "dial");
			n.Receiver = n.gameObject;
			n.Info = safe;
			n.saveKey = "S4Number" + i;
			n.NumberValue = Scene.Label("Value", n.transform, 0, 0, "0");
		}
		safe.Open = Pic("Open", safe.transform, 0, 0, true);
		Act(safe, safe.Open.transform, "GetItem", 0, 0, "GetItem");
		var s = Opener(r, "Safe", -270, 150, safe, "s4_safe");
		s.IsNeedContentComplete = true;
		safe.ColliderObject = Hit(s);
		safe.EventColliderObject = Pic("SafeDial", s.transform, 0, -40);
		safe.OnCompleteStart = vent;

		var coin = Item<CoinTouchEventItem>(r, "Coin_5", -90, 150);
		coin.CompletedKey = coin.SaveKey;
		coin.OnCompleteHidden = new[] { coin.gameObject };

		Phone<S4PhoneEscapeInformation>(r, "Phone4", 90, 150);

		var paper = Content<S4MotherPaperEscapeInformation>(r, "PaperInfo");
		paper.CompletedKey = "S52Paper";
		paper.Normal = Act(paper, paper.transform, "ShowBlood", 0, 0, "ShowBlood").gameObject;
		paper.Blood = Pic("Blood", paper.transform, 0, 0, true);
		Opener(r, "Paper", 270, 150, paper);

		var post = Content<EscapePostInfo>(r, "PostInfo");
		post.Step1 = Pic("Step1", post.transform);
		post.Step2 = Pic("Step2", post.transform);
		post.Step3 = Pic("Step3", post.transform);
		post.Girl = Pic("Girl", post.transform, 500, 0);
		Act(post, post.transform, "Lid", 0, -150, "OnTouch");
		post.CanShowFace = true;
		post.DelayShowShadow = 1;
		post.DelayShowFace = 3;
		var box = Opener(r, "Post", -270, 0, post);
		post.Hidden = Pic("Letter", box.transform, 0, 40);
		box.OnCompleteHidden = new[] { post.Hidden };

		Opener(r, "Sign4", -90, 0, Ask<GameUnlock4EscapeInformation>(r, "Sign4Info"));

		// The top door opens with the bar equipped; the way up shows once mother's paper was read.
		var top = Content<S32TopDoorEscapeInformation>(r, "TopDoorInfo");
		top.Close = Act(top, top.transform, "GetOpen", 0, 0, "GetOpen").gameObject;
		top.Open = Pic("Open", top.transform, 0, 0, true);
		Act(top, top.Open.transform, "GoTop", 0, 0, "GoTop");
		top.Buttons = Pic("Buttons", top.transform, 0, -150);
		Caption(top.Buttons.transform, "s4_topdoor", 0, 0);
		Opener(r, "TopDoor", 90, 0, top);

		Door<GotoNextEventItem>(r, "Exit", 270, 0);
		Door<GotoChapterEventItem>(r, "Hall", -270, -150).Index = 5;
	}
}

using UnityEngine;

// The chapter prefabs, registered with Resources under the names EscapeGameController.Chapters lists.
// Room contents (event items, contents) are added to the roots Room returns.
public static partial class Chapters
{
	public static readonly string[] Names = {
		"Chapter1", "Chapter2", "Chapter3", "Chapter4", "Chapter5", "Chapter6",
		"Chapter7", "Chapter8", "Chapter9", "Chapter10", "Chapter11" };

	public static void Build()
	{
		for (int i = 0; i < Names.Length; i++)
		{
			var c = i == 1 ? Room<Chapter2Controller>(Names[i]) : i == 4 ? Room<Chapter5Controller>(Names[i]) : Room(Names[i], i == 0);
			FillRoom(i, c);
			FillEffects(i, c);
		}
	}

	// Room contents: the play objects (Rooms.cs) and the effects (Effects.cs).
	static partial void FillRoom(int index, ChapterController c);
	static partial void FillEffects(int index, ChapterController c);

	// A chapter root: ChapterController, MapController, an AudioSource, and the room camera with the title and date.
	public static ChapterController Room(string name, bool isStartChapter = false)
	{
		return Room<ChapterController>(name, isStartChapter);
	}

	public static T Room<T>(string name, bool isStartChapter = false) where T : ChapterController
	{
		var root = Engine.Prefab(name);
		var c = root.AddComponent<T>();
		c.IsStartChapter = isStartChapter;
		root.AddComponent<MapController>().Range = new Rect(-200, -100, 200, 100);
		// On a child of its own: S2CatHeadEventItem turns the chapter sound off by deactivating its object.
		c.Audio = Scene.Add<AudioSource>("BGM", root.transform);
		c.Audio.loop = true;
		var cam = Scene.Cam("Camera", root.transform, -10, ~(1 << Scene.UILayer));
		c.chapterCamera = cam.gameObject.AddComponent<ChapterCamera>();
		c.chapterCamera.GameCamera = cam;
		c.Title = Scene.Text(Scene.Obj("Title", cam.transform, 0, 0, 5), name);
		c.Date = Scene.Label("Date", cam.transform, 0, -50);
		Resources.Register(name, root);
		return c;
	}
}

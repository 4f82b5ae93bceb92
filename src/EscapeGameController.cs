/*
 * Central controller that owns the chapter sequence and the play timers. Chapters holds resource
 * names. StartChapter reports tracking events, tears down the current chapter under ChapterParent,
 * loads the named ChapterController and starts it. The chapter index is kept through
 * SaveLoadMonoBehaviour data, while total and per-stage play times are counted each frame and
 * written to PlayerPrefs on pause and quit. Other classes reach it through the static Instance set
 * in Awake and use it to open the detail, item and game panels.
 */
using UnityEngine;
public class EscapeGameController : SaveLoadMonoBehaviour {
    public static EscapeGameController Instance;
    public Transform ChapterParent;
    public LightGameController LightGame;
    public LockController LockGame;
    public PasswordController PasswordGame;
    public PuzzleController PuzzleGame;
    public SearchController SearchGame;
    public MatchController MatchGame;
    public string[] Chapters;
    public ChapterController CurrentChapter;
    public int CurrentChapterIndex;
    public bool DebugMode;
    public float PlayTime = 0f;
    public string Complete;
    public string CompleteText;
    public string CompleteCoin;
    public float StagePlayTime;
    public bool PrintKey;
    public void Start() {
 this.PlayTime = PlayerPrefs.GetFloat ("EDGESPlayGameTime");
 this.StagePlayTime = PlayerPrefs.GetFloat ("EDGESStagePlayGameTime");
    }
    void Update() {
 this.PlayTime += Time.deltaTime;
 this.StagePlayTime += Time.deltaTime;
    }
    void OnApplicationPause(bool pause) {
 if (pause) {
   PlayerPrefs.SetFloat ("EDGESPlayGameTime", this.PlayTime);
   PlayerPrefs.SetFloat ("EDGESStagePlayGameTime", this.StagePlayTime);
   PlayerPrefs.Save ();
 }
    }
    void OnApplicationQuit() {
 PlayerPrefs.SetFloat ("EDGESPlayGameTime", this.PlayTime);
 PlayerPrefs.SetFloat ("EDGESStagePlayGameTime", this.StagePlayTime);
 PlayerPrefs.Save ();
    }
    void Awake() {
        // Instance is assigned before Load, so other objects' Start code can reach the controller
        // with the saved chapter index already in place.
        EscapeGameController.Instance = this;
     this.Load();
    }
    public override void Save(bool commit) {
        this.SetData("EscapeGameControllerCurrentChapterIndex", (int)CurrentChapterIndex);
        this.SaveData();
    }
    public override void Load() {
        CurrentChapterIndex = this.GetData<int>("EscapeGameControllerCurrentChapterIndex");
    }
    public void CallDetailPanel(EscapeInformation infomation) {
        Singleton<GUIGroup>.Instance.Detail.Show(infomation);
    }
    public void CallItemDetailPanel(EscapeItem item) {
        Singleton<GUIGroup>.Instance.ItemDetail.Show(item);
    }
    public void CallGamePanel(EscapeSmallGame game) {
        Singleton<GUIGroup>.Instance.Game.Show(game);
    }
    public void GameStart() {
        // CurrentChapterIndex must be below Chapters.Length, or the array access throws.
        StartChapter(Chapters[CurrentChapterIndex]);
    }
    public void NextChapter() {
        CurrentChapterIndex++;
        StartChapter(Chapters[CurrentChapterIndex]);
        // Save runs after StartChapter, so the stored index is that of the chapter just loaded.
        this.Save(true);
    }
    public void GotoChapter(int chapter) {
        CurrentChapterIndex = chapter;
        StartChapter(Chapters[CurrentChapterIndex]);
        this.Save(true);
    }
    public void StartChapter(string c) {
 Track.OnMissionBegin (c);
 if (CurrentChapter != null) {
   // The previous chapter's time is reported before StagePlayTime is zeroed; for example, a
   // chapter named "S1(Clone)" that ran for 42.5 seconds is reported as "S1T:42.5".
   Track.OnMissionCompleted (CurrentChapter.name.Replace ("(Clone)", string.Empty)+"T:"+this.StagePlayTime);
 }
 this.StagePlayTime = 0;
        ChapterParent.Clear();
        // The old chapter is cleared first so that UnloadUnusedAssets can free its resources
        // before the next one loads.
        Resources.UnloadUnusedAssets();
        var p = GameManager.Load<ChapterController>(c);
        p.transform.parent = ChapterParent;
        p.transform.localPosition = Vector3.zero;
        CurrentChapter = p;
        p.gameObject.SetActive(true);
        CurrentChapter.StartChapter();
    }
}

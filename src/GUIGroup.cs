/*
 * Holds the game's panels as a singleton and runs full-screen fades by tweening FadeSprite's
 * colour. Fade goes to black over half of FadeTime and calls the first callback. It then holds one
 * second, fades back over the other half, clears IsFadeing and calls the second callback. FadeIn2
 * only fades to black, over the whole FadeTime, and leaves the sprite black and active. The tweens
 * name their update and completion handlers as strings, so those methods must keep their names.
 */
using Assets.Scripts;
using UnityEngine;
using System.Collections;

public class GUIGroup : Singleton<GUIGroup>
{
    public tk2dBaseSprite FadeSprite;
    public bool IsFadeing = false;
    public float FadeTime = 1f;

    public Shop2Panel Shop2;
    public ShopPanel Shop;
    public HUDPanel HUD;
    public RankingPanel Ranking;
    public SettingPanel Setting;
    public StartupPanel Startup;
    public ResultPanel Result;
    public PausePanel Pause;
    public ItemDetailPanel ItemDetail;
    public GamePanel Game;
    public TerrifyingPanel Terrifying;
    public HintPanel Hint;
    public TextPanel Text;
    public int TerrifyingRate = 10;
    public MemoPanel Memo;
    public MapPanel Map;
    public DetailPanel Detail;
    public BagPanel Bag;

    protected override void Initialize()
    {
        base.Initialize();
       
        FadeSprite.gameObject.SetActive(false);
    }

    public void Fade(System.Action onFadeInComplete, System.Action onFadeOutComplete)
    {
        IsFadeing = true;
        FadeIn(onFadeInComplete, onFadeOutComplete);
    }

    void FadeIn(System.Action callback, System.Action callback2)
    {
        FadeSprite.color = new Color(0, 0, 0, 0);
        FadeSprite.gameObject.SetActive(true);
        // oncompleteparams carries a single object, so both callbacks travel in an array and
        // OnFadeInCompleted unpacks them by position.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", new Color(0, 0, 0, 0),
            "to", Color.black,
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeInCompleted",
            "oncompleteparams", new object[] { callback, callback2 },
            "time", FadeTime / 2,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", true));
    }

    public void FadeIn2(System.Action callback)
    {
        FadeSprite.color = new Color(0, 0, 0, 0);
        FadeSprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", new Color(0, 0, 0, 0),
            "to", Color.black,
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeInCompleted2",
            "oncompleteparams", new object[] { callback },
            "time", FadeTime,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", true));
    }

    void OnFadeInCompleted2(object[] callbacks)
    {
        var callback1 = (System.Action)callbacks[0];
        if (callback1 != null) callback1();
    }

    void OnFadeInCompleted(object[] callbacks)
    {
        var callback1 = (System.Action)callbacks[0];
        var callback2 = (System.Action)callbacks[1];

        // The fade-out starts before the first callback runs, so that callback executes while the
        // screen is fully black and the one-second hold has already begun.
        FadeOut(callback2);
        if (callback1 != null)
            callback1();
    }

    void FadeOut(System.Action callback)
    {
        StartCoroutine(StartFadeOut(callback));
    }

    IEnumerator StartFadeOut(System.Action callback)
    {
        // The hold ignores the time scale, as the tweens do, so it also ends while time is stopped.
        yield return StartCoroutine(CommonMethod.WaitForSecondsIgnoreTimeScale(1f));

        FadeSprite.color = Color.black;
        FadeSprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", Color.black,
            "to", new Color(0, 0, 0, 0),
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeOutCompleted",
            "oncompleteparams", callback,
            "time", FadeTime / 2,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", true));
    }

    void OnFadeOutCompleted(System.Action callback)
    {
        // IsFadeing is set only by Fade and cleared only here, so FadeIn2 leaves it unchanged.
        IsFadeing = false;
        FadeSprite.gameObject.SetActive(false);
        if (callback != null) callback();
    }

    void FadeColorUpdate(Color color)
    {
        FadeSprite.color = color;
    }

    public void ShowTerrifyingPanel()
    {
        // Integer Random.Range excludes the upper bound and gives 0 to 99. With TerrifyingRate 10,
        // the panel shows on about 10 of every 100 calls, and never at chapter index 0.
        if (EscapeGameController.Instance.CurrentChapterIndex != 0 && Random.Range(0, 100) < TerrifyingRate)
            Terrifying.Show();
    }
}

/*
 * Scripted chapter ending, triggered once "item_cat03" has stayed equipped for NeedTime seconds
 * with no bag or detail panel open. LateUpdate accumulates that time. When it is reached,
 * LateUpdate hides the HUD, locks the chapter and calls ExcuteEnd, which pans the chapter camera
 * to the origin and then runs ExcuteCoroutine as a timed cutscene. The coroutine plays hand,
 * blood, eyelid and girl animations with sounds and drives a slowing heartbeat through PlayHeart.
 * It ends with a fade into the Ending objects and an achievement unlock.
 */
using UnityEngine;
using System.Collections;

public class S6FindGirlTimeEventItem : EventItem {

    public GameObject Girl;
    public GameObject Hand;
    public GameObject HandKirei;
    public MeshFilter Eye1;
    public MeshFilter Eye2;
    public Flashlight light;

    public float NeedTime;

    public float time;

    public GameObject Cat;
    public tk2dBaseSprite Blood;
    public tk2dBaseSprite Blood1;
    public GameObject UserEye;
    public GameObject UserEyeUp;
    public GameObject UserEyeBottom;

    public GameObject Ending;
    public GameObject EndingLabel;
    public GameObject EndingButtons;

    public bool PlayHeart;
    public GameObject LightObject;

    public AudioSource EndingSound;

    public S6CheckAllEventItem CheckAllEventItem;
    public bool debug;

    /// <summary>
    /// Hides the cutscene objects that the coroutine later reveals step by step.
    /// </summary>
    public void Start()
    {
        Hand.gameObject.SetActive(false);
        Blood.gameObject.SetActive(false);
        Blood1.gameObject.SetActive(false);
        Girl.gameObject.SetActive(false);
        UserEye.gameObject.SetActive(false);
        Ending.SetActive(false);
        HandKirei.SetActive(false);

        PlayHeart = false;
    }

    public override void EventStart()
    {
        base.EventStart();
    }
	// Update is called once per frame
	void LateUpdate () 
    {
        if (!IsCompleted && !IsCompleting)
        {

            // Because && binds tighter than ||, debug alone satisfies the condition and starts the
            // countdown whatever the item or open panels.
            if (ItemController.Instance.CurrentItem == "item_cat03" && !Singleton<GUIGroup>.Instance.Bag.gameObject.activeInHierarchy
                && !Singleton<GUIGroup>.Instance.Detail.gameObject.activeInHierarchy
                && !Singleton<GUIGroup>.Instance.ItemDetail.gameObject.activeInHierarchy || debug)
            {
                // The timer advances only while the condition holds; closing a panel resumes it
                // from where it paused rather than restarting.
                time += Time.deltaTime;
                if (NeedTime <= time)
                {
                    Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);
                    // Setting IsCompleting makes this block run once, which also frees the shared
                    // time field for the heartbeat below.
                    IsCompleting = true;
                    light.SuperOn();
                    Chapter.IsLock = true;
                    Cat.SetActive(true);
                    ExcuteEnd();
                }
            }
        }

        if (PlayHeart)
        {
            // time is shared with the countdown and resets at each beat, while HeartSpace grows by
            // a tenth of elapsed time; starting at 0.5 s, after 10 s of beating the interval is
            // about 1.5 s.
            time += Time.deltaTime;
            HeartSpace += Time.deltaTime * 0.1f;
            if (HeartSpace <= time)
            {
                time = 0;
                GameManager.Sound.PlaySE(Sounds.se_heart);
            }
        }
	}
    public float HeartSpace = 0.5f;

    public void ExcuteEnd()
    {
        light.SuperOn();
        IsExcuting = true;
        Chapter.IsLock = true;
        Chapter.Map.IsLock = true;

        // Pans at speed 100 to x 0, y 0, keeping the camera's z; on arrival iTween calls
        // StartExcuteCoroutine by name on this object.
        iTween.MoveTo(Chapter.chapterCamera.gameObject, iTween.Hash(
            "position", new Vector3(0, 0, Chapter.chapterCamera.gameObject.transform.position.z),
            "speed", 100,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "StartExcuteCoroutine",
            "oncompletetarget", this.gameObject));
    }

    private void StartExcuteCoroutine()
    {
        StartCoroutine(ExcuteCoroutine());
    }

    IEnumerator ExcuteCoroutine()
    {
        // The waits from here total 2 + 0.3 + 1 + 3 + 4 + 7 + 6 = 23.3 seconds before the final
        // fade.
        Chapter.Lock();

        Eye1.gameObject.SetActive(true);
        Eye2.gameObject.SetActive(true);

        yield return new WaitForSeconds(2);

        GameManager.Sound.PlaySE(Sounds.se_kaese2);
        Hand.gameObject.SetActive(true);
        iTween.MoveTo(Hand.gameObject, iTween.Hash(
            "x", 50,
            "time", 0.3f,
            "easetype", iTween.EaseType.linear));
        // Waits out the 0.3 s hand tween, then stops chapter audio and the other event's heartbeat
        // and swaps in HandKirei for one second.
        yield return new WaitForSeconds(0.3f);
        Chapter.Audio.Stop();
        CheckAllEventItem.PlayHeart = false;
        HandKirei.SetActive(true);
        Hand.SetActive(false);
        yield return new WaitForSeconds(1);
        HandKirei.SetActive(false);
        Hand.SetActive(true);
        GameManager.Sound.PlaySE(Sounds.se_todome);
        iTween.MoveTo(Hand.gameObject, iTween.Hash(
            "x", 4000,
            "time", 1.5f,
            "easetype", iTween.EaseType.easeOutBack));

        iTween.MoveTo(Chapter.chapterCamera.gameObject, iTween.Hash(
            "x", 2500,
            "time", 1.5f,
            "easetype", iTween.EaseType.easeOutBack));

        iTween.ShakeRotation(Chapter.chapterCamera.gameObject, iTween.Hash(
            "amount", new Vector3(5,5,0),
            "time", 1));

        yield return new WaitForSeconds(3);

        Hand.SetActive(false);
        GameManager.Sound.PlaySE(Sounds.se_bloodlast);
        Blood.gameObject.SetActive(true);
        Blood1.gameObject.SetActive(true);
        PlayHeart = true;
        // The two blood sprites slide to local y -500 over 7 s and 6 s, so they drip out of step.
        iTween.MoveTo(Blood.gameObject, iTween.Hash(
            "y", -500,
            "time", 7,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

        iTween.MoveTo(Blood1.gameObject, iTween.Hash(
            "y", -500,
            "time", 6,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(4);

        // The eyelid halves open from the center, the upper to local y 200 and the lower to -150,
        // over 4 s.
        UserEye.gameObject.SetActive(true);

        iTween.MoveTo(UserEyeUp.gameObject, iTween.Hash(
            "y", 200,
            "time", 4,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

        iTween.MoveTo(UserEyeBottom.gameObject, iTween.Hash(
            "y", -150,
            "time", 4,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(7);

        Girl.gameObject.SetActive(true);
        Girl.transform.localScale = new Vector3(0.2f, 0.2f, 1f);

        // Clears any tweens still on the lids so the new targets, 500 and -400, are the only ones
        // moving them.
        iTween.Stop(UserEyeUp.gameObject);
        iTween.Stop(UserEyeBottom.gameObject);

        iTween.MoveTo(UserEyeUp.gameObject, iTween.Hash(
            "y", 500,
            "time", 4,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

        iTween.MoveTo(UserEyeBottom.gameObject, iTween.Hash(
            "y", -400,
            "time", 4,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

        // Blood fades to 20% alpha over 1 s while the girl, shown at 0.2 scale, grows to 0.8 over
        // 7 s.
        Blood.ColorTo(new Color(1,1,1,0.2f), 1);
        Blood1.ColorTo(new Color(1,1,1,0.2f), 1);

        iTween.ScaleTo(Girl, iTween.Hash(
            "scale", Vector3.one * 0.8f,
            "easetype", iTween.EaseType.linear,
            "time", 7));

        if (GameManager.Sound.IsBGMEnabled)
        {
            EndingSound.Play();
        }

        yield return new WaitForSeconds(6);

        iTween.MoveTo(UserEyeUp.gameObject, iTween.Hash(
            "y", 150,
            "time", 0.5f,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

        iTween.MoveTo(UserEyeBottom.gameObject, iTween.Hash(
            "y", -100,
            "time", 0.5f,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

        PlayHeart = false;

        // The first callback switches off LightObject, shows Ending and scrolls EndingLabel to
        // local y 730 over 10 s; the second unlocks the achievement.
        Singleton<GUIGroup>.Instance.Fade(delegate
        {
            LightObject.SetActive(false);
            Ending.SetActive(true);
            iTween.MoveTo(EndingLabel.gameObject, iTween.Hash(
                "y", 730,
                "time", 10,
                "islocal", true,
                "easetype", iTween.EaseType.linear));
        }, delegate
        {
            Singleton<AchivementController>.Instance.Unlock("YOUR_ACHIEVEMENT_ID");
        });

        yield break;
    }

}

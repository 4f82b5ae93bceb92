/*
 * Fades this object's audio volume linearly from 1 to 0 over Life seconds and then destroys the
 * object. Meanwhile Update plays the Heart clip as a one-shot every Space seconds, but only while
 * sound effects are enabled.
 */
using UnityEngine;

public class HeartEffect : MonoBehaviour {
    public AudioClip Heart;

    public float Space;

    public float time;

    public float Life;

    public float Volume;
	// Use this for initialization
	void Start () {
        iTween.ValueTo(this.gameObject,
            iTween.Hash("from", (int)1,
                "to", (int)0,
                "time", Life,
                "onupdate", "OnUpdateValue",
                "oncomplete","OnCompleted",
                "easetype", iTween.EaseType.linear));
	}

    void OnUpdateValue(float f)
    {
        audio.volume = f;
    }

    void OnCompleted()
    {
        Destroy(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
        if (Space <= time)
        {
            // Resetting to zero rather than subtracting Space drops any overshoot, so each beat
            // lands at or slightly after Space.
            time = 0;
            if (GameManager.Sound.IsSEEnabled)
            {
                audio.PlayOneShot(Heart);
            }
        }
	}
}

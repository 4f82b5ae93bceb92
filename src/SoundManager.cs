/*
 * Plays sound effects and music loaded by name from Resources/Sounds, caching each clip. Playback
 * is gated by settings: the sound and music flags live in Persistence.SystemSettings, and
 * vibration in PlayerPrefs. Save writes all three back and flushes PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource SE;
	public AudioSource BGM;

	Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip> ();

	public bool IsSEEnabled
	{
		get { return Persistence.SystemSettings.IsEnableSound; }
		set { Persistence.SystemSettings.IsEnableSound = value; }
	}

	// Turning it off stops the BGM (SystemSettingsPersistence does that).
	public bool IsBGMEnabled
	{
		get { return Persistence.SystemSettings.IsEnableMusic; }
		set { Persistence.SystemSettings.IsEnableMusic = value; }
	}

	public bool IsVibrateEnabled
	{
		// Defaults to 1, so vibration is on until it is turned off.
		get { return PlayerPrefs.GetInt ("IsVibrateEnabled", 1) == 1; }
		set { PlayerPrefs.SetInt ("IsVibrateEnabled", value ? 1 : 0); }
	}

	AudioClip Clip (string name)
	{
		AudioClip clip;
		if (!clips.TryGetValue (name, out clip))
			clips [name] = clip = Resources.Load<AudioClip> ("Sounds/" + name);
		return clip;
	}

	public void PlaySE (Sounds s)
	{
		PlaySE (s.ToString ());
	}

	public void PlaySE (string name)
	{
		// Matches Sounds.None, so that member plays nothing.
		if (string.IsNullOrEmpty (name) || name == "None" || !IsSEEnabled)
			return;
		var clip = Clip (name);
		if (clip != null)
			SE.PlayOneShot (clip);
	}

	public void PlayBGM (Musics m)
	{
		var clip = Clip (m.ToString ());
		// Already playing this music: do not restart it.
		if (!IsBGMEnabled || clip != null && BGM.clip == clip)
			return;
		BGM.clip = clip;
		BGM.Play ();
	}

	public void StopBGM ()
	{
		BGM.Stop ();
		BGM.clip = null;
	}

	// The SystemSettings setters write only on a change, and a DeleteAll may have wiped the keys since.
	public void Save ()
	{
		Persistence.SetData (Persistence.SystemSettings, "IsEnableSound", IsSEEnabled);
		Persistence.SetData (Persistence.SystemSettings, "IsEnableMusic", IsBGMEnabled);
		// Assigning the value to itself rewrites the key, restoring 1 if it was deleted.
		IsVibrateEnabled = IsVibrateEnabled;
		PlayerPrefs.Save ();
	}

	public void Vibrate ()
	{
		if (IsVibrateEnabled)
			Handheld.Vibrate ();
	}
}

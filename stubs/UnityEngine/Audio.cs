// Stand-in for UnityEngine's audio: nothing is heard; sources log what would play.
using System;

namespace UnityEngine;

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
	public AudioClip clip;
	public bool loop, playOnAwake = true;
	public float volume = 1f;
	[NonSerialized] bool playing, on;
	public bool isPlaying => playing;

	bool Live => gameObject != null && isActiveAndEnabled;

	public void Play()
	{
		if (clip == null || !Live) return;
		playing = true;
		Debug.Log("[audio] " + clip.name + (loop ? " (loop)" : ""));
	}

	public void Stop()
	{
		if (playing) Debug.Log("[audio] stop " + clip?.name);
		playing = false;
	}

	// Called when its object becomes active or inactive (before the scripts' Awake, so they can stop it).
	internal void Sync()
	{
		bool now = !coreDestroyed && gameObject.Live && isActiveAndEnabled;
		if (now == on) return;
		on = now;
		if (!now) Stop();
		else if (playOnAwake) Play();
	}

	public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
	{
		if (clip != null && Live) Debug.Log("[audio] " + clip.name);
	}
}

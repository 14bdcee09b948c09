/*
 * Plays one-shot sound effects and keeps one looping AudioSource per resource path under a single
 * AudioManager object that persists across scene loads. Every play call does nothing unless
 * AudioSettingsNGUI.soundStatus is 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
	private Dictionary<string, AudioSource> audioMap;
	private static AudioManager _instance;

	/// <summary>
	/// Reuses a scene object named "AudioManager" if one exists and adds the component if it is
	/// missing. AddComponent runs Awake at once, so audioMap exists before Loop uses it.
	/// </summary>
	private static AudioManager GetManager()
	{
		if (_instance == null)
		{
			GameObject gameObject = GameObject.Find("AudioManager");
			if (gameObject == null)
			{
				gameObject = new GameObject("AudioManager");
			}
			_instance = gameObject.GetComponent<AudioManager>();
			if (_instance == null)
			{
				_instance = gameObject.AddComponent<AudioManager>();
			}
			DontDestroyOnLoad(_instance.gameObject);
		}
		return _instance;
	}

	private void Awake()
	{
		this.audioMap = new Dictionary<string, AudioSource>();
	}

	public static void Play(string audioClipPath)
	{
		if(AudioSettingsNGUI.soundStatus != 1)
		{
			return;
		}

		AudioClip audioClip = null;
		if (!string.IsNullOrEmpty(audioClipPath))
		{
			audioClip = Resources.Load<AudioClip>(audioClipPath);
		}

		// An empty path, or a path with no clip under Resources, plays nothing and does not throw.
		if (audioClip)
		{
			AudioManager.Play(audioClip);
		}
	}

	public static void Play(AudioClip audioClip)
	{
		if(AudioSettingsNGUI.soundStatus != 1)
		{
			return;
		}

		// PlayClipAtPoint creates its own temporary source at the origin, so these sounds cannot
		// be stopped through this class.
		AudioSource.PlayClipAtPoint(audioClip, Vector3.zero);
	}

	public static void Loop(string audioClipPath)
	{
		if(AudioSettingsNGUI.soundStatus != 1)
		{
			return;
		}

		if(GetManager() == null)
		{
			return;
		}
		AudioSource audioSource = null;
		// Each path gets at most one looping source; repeat calls reuse it and do not restart it
		// while it is playing.
		if(!GetManager().audioMap.ContainsKey(audioClipPath))
		{
			// If the clip fails to load, nothing is added to the map, so the next call tries to
			// load it again.
			audioSource = GetManager().CreateAudioSource(audioClipPath);
		}
		else
		{
			audioSource = GetManager().audioMap[audioClipPath];
		}

		if (audioSource != null && !audioSource.isPlaying)
		{
			audioSource.Play();
		}
	}

	/// <summary>
	/// This is not gated by soundStatus, so loops can be stopped even while sound is off.
	/// </summary>
	public static void StopLoop(string audioClipPath)
	{
		if(GetManager() == null)
		{
			return;
		}
		
		if (!GetManager().audioMap.ContainsKey(audioClipPath))
		{
			return;
		}
		AudioSource audioSource = GetManager().audioMap[audioClipPath];
		if (audioSource != null)
		{
			audioSource.Stop();
		}
		// The map entry and GameObject are removed, so a later Loop call builds a fresh source.
		GetManager().DestroyAudioSource(audioClipPath);
	}

	private AudioSource CreateAudioSource(string audioClipPath)
	{
		AudioClip audioClip = null;
		if (!string.IsNullOrEmpty(audioClipPath))
		{
			audioClip = Resources.Load<AudioClip>(audioClipPath);
		}

		if (!audioClip)
		{
			return null;
		}
		GameObject gameObject = new GameObject(audioClipPath);
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.transform.parent = base.transform;
		audioSource.clip = audioClip;
		audioSource.loop = true;
		this.audioMap.Add(audioClipPath, audioSource);
		return audioSource;
	}

	private void DestroyAudioSource(string audioClipPath)
	{
		AudioSource audioSource = this.audioMap[audioClipPath];
		if (audioSource != null)
		{
			this.audioMap.Remove(audioClipPath);
			Destroy(audioSource.gameObject);
		}
	}
}

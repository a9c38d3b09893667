using UnityEngine;

/// <summary>
/// Plays clips from Resources by name: sounds once each, music looped. Both sources sit on one object
/// that is kept across scenes and made again if it was destroyed.
/// </summary>
public static class AudioController
{
	static AudioSource soundSrc;
	static AudioSource musicSrc;

	static void CreateSources()
	{
		if (!musicSrc)
		{
			GameObject go = new GameObject("AudioController");
			Object.DontDestroyOnLoad(go);
			soundSrc = go.AddComponent<AudioSource>();
			musicSrc = go.AddComponent<AudioSource>();
		}
	}

	public static void PlaySound(string name)
	{
		if (GameSettings.IsSoundsEnabled())
		{
			CreateSources();
			soundSrc.PlayOneShot(Resources.Load<AudioClip>(name));
		}
	}

	public static void PlayMusic(string name)
	{
		CreateSources();
		musicSrc.clip = Resources.Load<AudioClip>(name);
		musicSrc.loop = true;
		UpdateMusic();
	}

	/// <summary>
	/// Plays the music clip while music is on and stops it while it is off.
	/// </summary>
	public static void UpdateMusic()
	{
		if (musicSrc && musicSrc.clip != null)
		{
			if (GameSettings.IsMusicEnabled())
				musicSrc.Play();
			else
				musicSrc.Stop();
		}
	}

	/// <summary>
	/// Stops the music and lets its clip go.
	/// </summary>
	public static void ReleaseStreams()
	{
		if (musicSrc)
		{
			musicSrc.Stop();
			musicSrc.clip = null;
		}
	}
}

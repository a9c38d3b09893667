using UnityEngine;

/// <summary>
/// Music, sounds and vibration switches, kept in PlayerPrefs; all are on at first.
/// </summary>
public static class GameSettings
{
	public static bool IsMusicEnabled()
	{
		return PlayerPrefs.GetInt("MusicEnabled", 1) == 1;
	}

	public static bool IsSoundsEnabled()
	{
		return PlayerPrefs.GetInt("SoundsEnabled", 1) == 1;
	}

	public static bool IsVibroEnabled()
	{
		return PlayerPrefs.GetInt("VibroEnabled", 1) == 1;
	}

	public static void EnableMusic(bool enable)
	{
		PlayerPrefs.SetInt("MusicEnabled", enable ? 1 : 0);
		// Silences or resumes the music that is playing.
		AudioController.UpdateMusic();
	}

	public static void EnableSounds(bool enable)
	{
		PlayerPrefs.SetInt("SoundsEnabled", enable ? 1 : 0);
	}

	public static void EnableVibro(bool enable)
	{
		PlayerPrefs.SetInt("VibroEnabled", enable ? 1 : 0);
	}
}

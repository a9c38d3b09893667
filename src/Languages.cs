using UnityEngine;

/// <summary>
/// The chosen language, kept in PlayerPrefs; English at first.
/// </summary>
public static class Languages
{
	// The order of LangButton's sprites.
	public enum Language
	{
		en,
		fr,
		ge,
		pt,
		ru,
		sp
	}

	public delegate void LangCallback(Language lang);
	public static event LangCallback OnLangChange;

	public static Language GetLanguage()
	{
		return (Language)PlayerPrefs.GetInt("Language", 0);
	}

	public static void SetLanguage(Language lang)
	{
		PlayerPrefs.SetInt("Language", (int)lang);
		if (OnLangChange != null)
		{
			OnLangChange(lang);
		}
	}

	public static int GetLanguageOrder()
	{
		return (int)GetLanguage();
	}
}

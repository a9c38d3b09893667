using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour {

	private int easyMode;
	public Toggle toggleModeEasy;
	public Toggle toggleModeHard;
	public AudioSource MusicSrc;

	string BackMusic = "GameBackground";

	/// <summary>
	/// The banner stays hidden while the menu is active. ShowSmallBanner still respects ad removal.
	/// </summary>
	void OnEnable()
	{
		ManagerGoogle.Instance.HideSmallBanner();
	}

	void OnDisable()
	{
		ManagerGoogle.Instance.ShowSmallBanner();
	}

	void Start () {
		// Only 1 selects easy. A missing pref or any other value selects hard.
		easyMode = PlayerPrefs.GetInt("EasyModeEnabled", 0);
		if (easyMode == 1)
		{
			toggleModeEasy.isOn = true;
			toggleModeHard.isOn = false;
		}
		else
		{
			toggleModeEasy.isOn = false;
			toggleModeHard.isOn = true;
		}

		AudioController.PlayMusic(BackMusic);

		Debug.Log("MenuController Start");
	}

	/// <summary>
	/// Called by both mode toggles: saves 1 while easy is on and 0 for hard.
	/// </summary>
	public void SaveMode()
	{
		PlayerPrefs.SetInt("EasyModeEnabled", toggleModeEasy.isOn ? 1 : 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
}

/*
 * Persistent singleton that plays the splash scenes in turn, then opens the push scene or the
 * first scene, and handles scene switches requested through SwitchToScene. A switch sets
 * in_transition and, when tweening, fades the screen out. It then releases audio streams, may show
 * an interstitial, loads the scene by its enum name and waits until that scene is active. Finally
 * it fades back in and places or hides the small banner before clearing in_transition. Any switch
 * requested while in_transition is set is dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using UnityEngine.SceneManagement;


public class SceneLoader : MonoBehaviour
{
    #region Types

    //Don't forget to add scenes to BuildSetings!

    private enum AnalyticsEvents
    {
        StartApplication,
        CloseApplication,
        LogScreen
    }

    /// <summary>
    /// Each member's name is passed as is to SceneManager.LoadScene and compared with the active
    /// scene name, so it must match a scene name exactly.
    /// </summary>
    public enum Scenes
    {
        InitScene,
        OBTAVELSplash,
        CallavikSplash,
        MainMenu,
        Sample,
        Push,
        Game
    }

    public enum TransitionMethod
    {
        Default,
        Tween,
        None
    }

    #endregion
    #region Static

    public static SceneLoader Instance;

    #endregion
    #region Fields

    private AdmobAd.AdLayout small_banner_default_pos = AdmobAd.AdLayout.Bottom_Centered;
    /// <summary>
    /// Empty here, so every scene that shows the small banner puts it at Bottom_Centered.
    /// </summary>
    private Dictionary<Scenes, AdmobAd.AdLayout> small_banner_override = new Dictionary<Scenes, AdmobAd.AdLayout>();
    private List<Scenes> not_allowed_small_banner = new List<Scenes> { Scenes.Push, Scenes.MainMenu };
    /// <summary>
    /// Checked against the active scene before the load, so it names the scenes being left, not the
    /// ones being entered.
    /// </summary>
    private List<Scenes> not_allowed_interstitial = new List<Scenes> { Scenes.InitScene, Scenes.OBTAVELSplash, Scenes.Push, Scenes.MainMenu };
    #endregion

    #region FieldsLevel

    public bool splash_transition = true;
    private bool in_transition;

    public List<Scenes> splash_scenes;
    public Scenes first_scene = Scenes.MainMenu;
    public Scenes push_scene = Scenes.Push;

    public float splash_duration = 2f;
    public float transition_duration = 1f;
    public TransitionMethod transition_method = TransitionMethod.Tween;

    public GameObject loading_screen;
    public GameObject fadeScreen;

	#endregion

	private Image fade_image;

    #region Methods

    private void Awake()
    {

        // Only the first instance fetches fade_image; a later copy is neither registered nor
        // destroyed here.
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            fade_image = fadeScreen.GetComponent<Image>();

            // SwitchToScene replaces Default with transition_method, and its switch has no Default
            // case. A Default left in place would therefore load nothing and leave in_transition
            // set.
            if (transition_method == TransitionMethod.Default) transition_method = TransitionMethod.Tween;
        }
    }

    private void OnEnable()
    {
        // Every interstitial shown by ManagerGoogle spawns a fresh loading_screen copy.
        ManagerGoogle.OnInterstitialShown += ShowLoadingScreen;
        ManagerGoogle.OnInterstitialClosed += OnInterClosed;
    }

    private void OnDisable()
    {
        ManagerGoogle.OnInterstitialShown -= ShowLoadingScreen;
        ManagerGoogle.OnInterstitialClosed -= OnInterClosed;
    }

    private void LogEvent(AnalyticsEvents _event, string _message = "")
    {
        switch (_event)
        {
            case AnalyticsEvents.StartApplication:
            case AnalyticsEvents.CloseApplication:
                GoogleAnalytics.Instance.LogEvent(_event.ToString(), _event.ToString(), string.Empty, 0);
                break;
            case AnalyticsEvents.LogScreen:
                GoogleAnalytics.Instance.LogScreen(_message);
                break;
        }
    }

    void Start()
    {
		// Forced to true, so the splash sequence runs whatever the inspector holds.
		splash_transition = true;
        if (splash_transition)
        {
            StartCoroutine(SplashSequence());
        }

        LogEvent(AnalyticsEvents.StartApplication);

	}

    private void ShowBigBanner()
	{
        if (!not_allowed_interstitial.Contains(Utils.ToEnum<Scenes>(SceneManager.GetActiveScene().name)))
        {
            ManagerGoogle.Instance.ShowFullscreenBanner();
        }
		
    }

    private void RepositionBanner()
    {
        Scenes current_scene = Utils.ToEnum<Scenes>(SceneManager.GetActiveScene().name);
        // Splash scenes leave the small banner as it is; of the other scenes, MainMenu and Push
        // hide it and the rest show it at their layout.
        if (splash_scenes.Contains(current_scene) == false)
        {
            bool show = !not_allowed_small_banner.Contains(current_scene);
            if (show)
            {
                AdmobAd.AdLayout layout = small_banner_default_pos;
                if (small_banner_override.ContainsKey(current_scene))
                    layout = small_banner_override[current_scene];

                ManagerGoogle.Instance.RepositionSmallBanner(layout);
                ManagerGoogle.Instance.ShowSmallBanner();
            }
            else
            {
                ManagerGoogle.Instance.HideSmallBanner();
            }
        }

    }

    private void CompleteTransition()
    {
        in_transition = false;

        RepositionBanner();
    }

    public void ShowLoadingScreen()
    {
        Instantiate(loading_screen);
    }

    /// <summary>
    /// Runs once the screen is hidden: after the fade-out for Tween, and straight away for None.
    /// </summary>
    private void onScreenObscured()
    {
        AudioController.ReleaseStreams();

        ShowBigBanner();
    }

    void OnInterClosed()
    {

    }

    private void LoadScene(string scene_to_load)
    {
        onScreenObscured();

        SceneManager.LoadScene(scene_to_load);

        // The load takes effect in a later frame, so the banner is placed once the target is active.
        StartCoroutine(WaitForSceneActive(scene_to_load));
    }

    private IEnumerator WaitForSceneActive(string level)
    {
        // Checked once per frame until the loaded scene is reported active.
        while (SceneManager.GetActiveScene().name != level)
        {
            yield return null;
        }
        CompleteTransition();
    }

    public void OnApplicationQuit()
    {
        PlayerPrefs.Save();

        LogEvent(AnalyticsEvents.CloseApplication);
    }

    IEnumerator SplashSequence()
    {
        for (int i = 0; i < splash_scenes.Count; i++)
        {
            // Calls made while a transition runs are dropped. A Tween switch takes two fades plus
            // load frames, so the next switch also waits for this one to complete when
            // splash_duration is shorter than that.
            SwitchToScene(splash_scenes[i], TransitionMethod.Default);
            yield return new WaitForSeconds(splash_duration);
            while (IsLoadingLevel())
            {
                yield return null;
            }
        }

        // After the last splash, or at once if splash_scenes is empty, opens push_scene when news
        // is available and first_scene otherwise.
        SwitchToScene(ObtavelPushService.Instance.AreNewsAvailable() ? push_scene : first_scene);
    }

    public bool IsLoadingLevel()
    {
        return in_transition;
    }

	public void SwitchToScene(Scenes target_scene, TransitionMethod method = TransitionMethod.Default, float override_duration = -1f)
    {
        // A call made while loading is ignored, not queued.
        if (!IsLoadingLevel())
        {
            in_transition = true;

			if(method == TransitionMethod.Default) method = transition_method;
			
			// A negative override means transition_duration is used: -1 gives 1 s per fade by
			// default, while 0.5 gives 0.5 s.
			float fadeTime = (override_duration < 0f ? transition_duration : override_duration);

			LogEvent(AnalyticsEvents.LogScreen, target_scene.ToString());

			string scene_to_load = target_scene.ToString();

			switch (method)
			{
				case TransitionMethod.None:
					{
						LoadScene(scene_to_load);

						break;	
					}
					
				case TransitionMethod.Tween:
					{
						StartTransition(scene_to_load, fade_image, fadeTime);

						break;
					}
			}
		}
    }

	#endregion

    /// <summary>
    /// When open is true, the alpha fades to 0 and the image is hidden before the callback. When
    /// open is false, the image is shown and fades to 1, with SetUpdate(true) so that fade ignores
    /// Time.timeScale.
    /// </summary>
    public static void SceneTransition(bool open, TweenCallback callback, Image fade_image, float fadeTime)
    {
        if (open == true)
        {
	        fade_image.DOFade(0, fadeTime).OnComplete(()=>{
		        fade_image.gameObject.SetActive(false);
		        if(callback != null)
		        {
		            callback();
		        }
    		});
        }
        else
        {
            fade_image.gameObject.SetActive(true);
            fade_image.DOFade(1, fadeTime).OnComplete(callback).SetUpdate(true);
        }
    }

    public void StartTransition(string scene_to_load, Image fade_image, float transition_duration)
    {

        if (fade_image != null)
        {
			// The scene loads only in the fade-out's completion callback, so it loads after the
			// screen is fully covered.
			SceneTransition(false,()=>{
				onScreenObscured();
				SceneManager.LoadScene(scene_to_load);
				StartCoroutine(WaitForTransitionComplete(scene_to_load, transition_duration, fade_image));
			}
			,fade_image,transition_duration);
			
        }
        else
        {
            Debug.Log("Fade image null");
        }
    }

    private IEnumerator WaitForTransitionComplete(string level, float transition_duration, Image fade_image)
    {
		while (SceneManager.GetActiveScene().name != level)
		{
			yield return null;
		}
		// The fade-in starts only once the new scene is active, and CompleteTransition runs after
		// it ends, so in_transition covers the whole switch.
		SceneTransition(true, ()=>{CompleteTransition ();}, fade_image, transition_duration);

    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as it loads, as the scene files would: their scripts, Inspector fields
/// and UI events. OBTAVELSplash, CallavikSplash, Sample and Push are empty.
/// </summary>
public static class Scenes
{
	public static void Build(Scene scene)
	{
		switch (scene.name)
		{
			case "InitScene": BuildInit(); break;
			case "MainMenu": BuildMenu(); break;
			case "Game": BuildGame(); break;
		}
	}

	static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// A button with its script: a tap plays the click sound, then the action.
	static T Button<T>(string name, GameObject parent, Func<T, UnityAction> action) where T : Component, new()
	{
		T script = Add<T>(name, parent);
		Button button = script.gameObject.AddComponent<Button>();
		button.onClick.AddListener(script.gameObject.AddComponent<ButtonClickSound>().PlaySound);
		button.onClick.AddListener(action(script));
		return script;
	}

	static void Toggle(GameObject go, ToggleGroup group, UnityAction<bool> action)
	{
		Toggle toggle = go.AddComponent<Toggle>();
		toggle.group = group;
		toggle.onValueChanged.AddListener(action);
	}

	static void BuildInit()
	{
		SceneLoader loader = Add<SceneLoader>("SceneLoader", null);
		loader.splash_scenes = new List<SceneLoader.Scenes> { SceneLoader.Scenes.OBTAVELSplash, SceneLoader.Scenes.CallavikSplash };
		Image fade = Add<Image>("FadeScreen", loader.gameObject);
		fade.color = new Color(0, 0, 0, 0);
		fade.gameObject.SetActive(false);
		loader.fadeScreen = fade.gameObject;
		loader.loading_screen = Obj("LoadingScreen", loader.gameObject);
		loader.loading_screen.SetActive(false);
		Add<KeyListener>("KeyListener", loader.gameObject);
		Add<ManagerGoogle>("ManagerGoogle", null);
	}

	static void BuildMenu()
	{
		GameObject root = Obj("Menu", null);
		MainMenuController menu = root.AddComponent<MainMenuController>();
		ToggleGroup modes = root.AddComponent<ToggleGroup>();
		menu.toggleModeEasy = Add<Toggle>("Easy", root);
		menu.toggleModeHard = Add<Toggle>("Hard", root);
		foreach (Toggle mode in new[] { menu.toggleModeEasy, menu.toggleModeHard })
		{
			mode.group = modes;
			mode.onValueChanged.AddListener(on => menu.SaveMode());
		}
		Button<SwitchBackToScene>("Play", root, c => c.Action).target_scene = SceneLoader.Scenes.Game;

		SettingsSlider slider = Add<SettingsSlider>("SettingsMenu", root);
		slider.slide_direction = new Vector2(0, 1);
		slider.Rotator = (RectTransform)Obj("Rotator", root).transform;
		Button<Image>("Settings", root, c => slider.ShowMenu);
		foreach (AudioToggle.Toggles type in Enum.GetValues(typeof(AudioToggle.Toggles)))
		{
			AudioToggle audio = Add<AudioToggle>(type.ToString(), slider.gameObject);
			audio.ToggleType = type;
			Toggle(audio.gameObject, null, audio.Action);
		}
		Button<LikeButton>("Like", slider.gameObject, c => c.Action);
		Button<PurchaseButton>("RemoveAds", slider.gameObject, c => c.Action);
		Button<OpenURL>("Website", slider.gameObject, c => c.Action);

		SettingsPanel popup = Add<SettingsPanel>("LangPopup", root);
		popup.pannel = (RectTransform)Obj("LangPannel", popup.gameObject).transform;
		CanvasBlocker blocker = Add<CanvasBlocker>("Blocker", popup.gameObject);
		blocker.gameObject.AddComponent<Button>().onClick.AddListener(() => blocker.Action(null));
		popup.blocker = blocker.gameObject;
		LangButton flag = Button<Image>("Lang", root, c => popup.OpenSettingsPannel).gameObject.AddComponent<LangButton>();
		flag.lang_array = Enum.GetNames(typeof(Languages.Language)).Select(n => new Sprite { name = n }).ToArray();
		ToggleGroup langs = popup.pannel.gameObject.AddComponent<ToggleGroup>();
		foreach (Languages.Language lang in Enum.GetValues(typeof(Languages.Language)))
		{
			LangToggle choice = Add<LangToggle>(lang.ToString(), popup.pannel.gameObject);
			choice.lang = lang;
			Toggle(choice.gameObject, langs, on => choice.SetLang());
		}
	}

	static void BuildGame()
	{
		GameObject view = Obj("MainCamera", null);
		view.tag = "MainCamera";
		view.transform.position = new Vector3(0, 0, -10);
		view.AddComponent<Camera>().orthographicSize = 10;

		GameObject root = Obj("Game", null);
		GameController game = root.AddComponent<GameController>();
		// The level's attempts.
		game.attemptsCount = 8;
		game.objSpawnMass = root.AddComponent<SpawnObjMass>();
		root.AddComponent<MyTouch>();
		game.Explosion = Obj("Explosion", root);
		game.Explosion.SetActive(false);
		game.allStuff = Obj("AllStuff", root);
		game.objSpawnMass.objMass = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject set = game.objSpawnMass.objMass[i] = Obj("Set" + (i + 1), game.allStuff);
			for (int j = 0; j < 5; j++)
			{
				BoxAnim box = Add<BoxAnim>("Box" + (j + 1), set);
				box.transform.position = new Vector3(j - 2, 4, 0);
				box.gameObject.AddComponent<Rigidbody>();
				box.gameObject.AddComponent<Animator>();
			}
		}
		BoxLineExit area = Add<BoxLineExit>("PlayArea", root);
		area.poligC = area.gameObject.AddComponent<PolygonCollider2D>();
		area.poligC.points = new[] { new Vector2(-6, -10), new Vector2(6, -10), new Vector2(6, 10), new Vector2(-6, 10) };

		PlayerController player = Add<PlayerController>("Player", root);
		player.transform.position = new Vector3(0, -7, 0);
		Mover mover = Add<Mover>("Shot", root);
		mover.gameObject.tag = "Shot";
		mover.gameObject.AddComponent<Rigidbody>().drag = 2;
		mover.maxVelocity = 20;
		mover.rotationAngle = 1;
		mover.ExplosionP = game.Explosion;
		mover.transform.position = player.transform.position;
		mover.gameObject.SetActive(false);
		player.shot = game.shotDisable = mover.gameObject;

		game.scoreTitleText = Add<Text>("ScoreTitle", root);
		game.scoreText = Add<Text>("Score", root);
		game.attemptsTitleText = Add<Text>("AttemptsTitle", root);
		game.attemptsText = Add<Text>("Attempts", root);
		game.figureCountValue = Add<Text>("Figures", root);
		game.Strike = Obj("Strike", root);
		game.StrikeTitle = Add<Text>("StrikeTitle", game.Strike);
		game.StrikeValue = Add<Text>("StrikeValue", game.Strike);
		game.Strike.SetActive(false);
		game.firstTimePlay = Obj("SwipeTutorial", root);
		Add<SwitchBackToScene>("BackKey", root).target_scene = SceneLoader.Scenes.MainMenu;

		game.BackgroundFade = Add<Image>("GameOver", root);
		GameObject panel = game.BackgroundFade.gameObject;
		game.gameOverScoreTitle = Add<Text>("GameOverScoreTitle", panel);
		game.gameOverScoreText = Add<Text>("GameOverScore", panel);
		game.gameOverAttemptsTitle = Add<Text>("GameOverAttemptsTitle", panel);
		game.gameOverAttempts = Add<Text>("GameOverAttempts", panel);
		game.bonus = Add<Text>("Bonus", panel);
		game.recordTtitle = Add<Text>("RecordTitle", panel);
		game.record = Add<Text>("Record", panel);
		SwitchBackToScene restart = Button<SwitchBackToScene>("Restart", panel, c => c.Action);
		restart.target_scene = SceneLoader.Scenes.Game;
		game.restart = restart.GetComponent<Button>();
		SwitchBackToScene toMenu = Button<SwitchBackToScene>("MainMenu", panel, c => c.Action);
		toMenu.target_scene = SceneLoader.Scenes.MainMenu;
		game.mainMenu = toMenu.GetComponent<Button>();
		game.unPauseC = Button<Image>("Continue", panel, c => game.UnPause).gameObject;
		panel.SetActive(false);
	}
}

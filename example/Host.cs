using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part as host: loads InitScene, has each scene built as it loads, runs the frames, and
/// turns commands into taps, keys, clicks and collisions.
/// </summary>
public static class Host
{
	public static void Boot(string prefsPath)
	{
		Engine.Reset(prefsPath);
		SceneManager.sceneLoaded -= Scenes.Build;
		SceneManager.sceneLoaded += Scenes.Build;
		SceneManager.LoadScene("InitScene");
		Engine.Frame();
	}

	public static void Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length > 0 ? w[0] : "")
		{
			case "wait": Engine.Run(Number(w[1])); break;
			case "tap": EasyTouch.TouchUp(new Vector2(Number(w[1]), Number(w[2]))); break;
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Engine.Frame(); break;
			case "click": Click(Find(w[1])); break;
			case "hit": Hit(Find(w[1]), Number(w[2]), Number(w[3])); break;
			case "show": Show(); break;
			case "quit": Engine.Quit(); break;
			case "": break;
			default: Console.WriteLine("Commands: wait S, tap X Y, key Escape, click NAME, hit NAME X Y, show, quit"); break;
		}
	}

	// The active object of that name.
	public static GameObject Find(string name)
	{
		GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		if (go == null)
			throw new ArgumentException("no active object " + name);
		return go;
	}

	static void Click(GameObject go)
	{
		Button button = go.GetComponent<Button>();
		if (button)
			button.onClick.Invoke();
		else
			go.GetComponent<Toggle>().Click();
	}

	// The shot strikes the object and knocks it to world point x,y.
	static void Hit(GameObject go, float x, float y)
	{
		Collision collision = new Collision { gameObject = Engine.Objects.First(o => o.tag == "Shot") };
		go.SendMessage("OnCollisionEnter", collision);
		go.SendMessage("OnCollisionExit", collision);
		go.transform.position = new Vector3(x, y, 0);
	}

	static void Show()
	{
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			string s = "  " + go.name;
			Text text = go.GetComponent<Text>();
			Toggle toggle = go.GetComponent<Toggle>();
			Image image = go.GetComponent<Image>();
			RectTransform rt = (RectTransform)go.transform;
			if (text)
				s += " \"" + text.text + "\"";
			if (toggle)
				s += toggle.isOn ? " on" : " off";
			if (image && image.sprite != null)
				s += " sprite " + image.sprite.name;
			if (rt.localScale.x != 1)
				s += " scale " + Number(rt.localScale.x);
			if (rt.position.x != 0 || rt.position.y != 0)
				s += " at " + Number(rt.position.x) + "," + Number(rt.position.y);
			if (rt.localRotation.eulerAngles.z != 0)
				s += " rotated " + Number(rt.localRotation.eulerAngles.z);
			if (rt.sizeDelta.y != 0)
				s += " height " + Number(rt.sizeDelta.y);
			Console.WriteLine(s);
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static string Number(float f)
	{
		return f.ToString("0.##", CultureInfo.InvariantCulture);
	}
}

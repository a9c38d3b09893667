/*
 * Ties a Toggle to one language: SetLang makes that language current, and Start turns the toggle
 * on if it already is.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangToggle : MonoBehaviour {

	public Languages.Language lang;

	public void SetLang(){
		Languages.SetLanguage (lang);
	}

	void Start () {
		Toggle t = GetComponent<Toggle> ();
		// Without a Toggle, it only logs an error.
		if (t) {
			if (Languages.GetLanguage () == lang) {
				t.isOn = true;
			}
		} else {
			Debug.LogError ("WARNING: Toggle not attached to " + name);
		}
	}
}

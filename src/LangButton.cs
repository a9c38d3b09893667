/*
 * Shows the sprite for the current language on the attached Image, at Start and whenever
 * Languages.OnLangChange fires while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Image))]
public class LangButton : MonoBehaviour {

	[Header("en fr ge pt ru sp")]
	public Sprite[] lang_array;
	Image img;

	void Awake(){
		img = GetComponent<Image> ();
	}

	void OnEnable(){
		Languages.OnLangChange += SetSprite;
	}

	void OnDisable(){
		Languages.OnLangChange -= SetSprite;
	}

	/// <summary>
	/// The passed language is unused; the index comes from Languages.GetLanguageOrder, so
	/// lang_array needs an entry at each index that call can return.
	/// </summary>
	void SetSprite(Languages.Language current_lang){
		img.sprite = lang_array [Languages.GetLanguageOrder()];
	}

	void Start () {
		Languages.Language current = Languages.GetLanguage ();
		SetSprite (current);
	}
	

}

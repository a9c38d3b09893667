/*
 * Opens and closes a settings panel by scaling it between 0 and 1, showing the blocker along with
 * it; a CanvasBlocker click closes the panel.
 */
using UnityEngine;
using DG.Tweening;

public class SettingsPanel : MonoBehaviour {
	bool pannel_shown =false;
	public RectTransform pannel;
	public GameObject blocker;
	public float anim_duration = 0.2f;
	public Ease easing = Ease.InCubic;

	public void OnEnable(){
		// Each enable starts closed, with the scale set to zero at once and no tween.
		ShowPannel (false,false);
		CanvasBlocker.OnClick += OnBlockerClick;
	}

	public void OnDisable(){
		CanvasBlocker.OnClick -= OnBlockerClick;
	}


	void OnBlockerClick(){
		ShowPannel (false);
	}

	void ShowPannel(bool param, bool use_tween = true){
		pannel_shown = param;
		if (use_tween) {
			// A float DOScale sets all three axes, using the chosen easing.
			pannel.DOScale (pannel_shown ? 1 : 0 , anim_duration).SetEase (easing);
		} else
			pannel.localScale = Vector3.zero;

		blocker.SetActive (pannel_shown);
	}

	public void OpenSettingsPannel(){
		ShowPannel (!pannel_shown);
	}
}

/*
 * Relays this object's enable and disable to static OnCanvasLocked listeners as true and false,
 * and forwards UI events to static OnClick listeners.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CanvasBlocker : MonoBehaviour {

	public delegate void Callback(bool locked);
	public delegate void ActionCallback();

	public static event Callback OnCanvasLocked;
	public static event ActionCallback OnClick;

	void OnEnable(){
		if (OnCanvasLocked != null) {
			OnCanvasLocked (true);
		}
	}

	void OnDisable(){
		if (OnCanvasLocked != null) {
			OnCanvasLocked (false);
		}
	}

	/// <summary>
	/// The event data is ignored, and every OnClick subscriber runs; SettingsPanel, for example,
	/// closes its panel.
	/// </summary>
	public void Action(BaseEventData e){
		if (OnClick != null) {
			OnClick ();
		}
	}


}

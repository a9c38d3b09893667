/*
 * Sets this sliding panel's height to 190 when ads are disabled and 300 otherwise, on Init and
 * again when ManagerGoogle reports that ads were disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsSlider : SlidingPannel {

	void OnEnable()
	{
		ManagerGoogle.OnAdsDisabled += OnAdsDisabled;
	}

	void OnDisable()
	{
		ManagerGoogle.OnAdsDisabled -= OnAdsDisabled;
	}

	void OnAdsDisabled()
	{
		ResizePannel( true);
	}

	private void ResizePannel(bool adsDisabled)
	{
		Vector2 sizeDelta = this.Slider.sizeDelta;
		
		sizeDelta.y = adsDisabled ? 190 : 300;
		this.Slider.sizeDelta = sizeDelta;
		
		// If the panel is open, its y is moved to the new height, which matches the open position
		// of a panel sliding up.
		if( this.sliderShown )
		{
			this.Slider.localPosition = new Vector3( this.Slider.localPosition.x, this.Slider.rect.height, this.Slider.localPosition.z);
		}
	}

	public override void Init ()
	{
		ResizePannel( ManagerGoogle.Instance.IsAdmobDisabled());
		base.Init ();
	}


}

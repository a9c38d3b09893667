/*
 * Buy button for the 'admob' product; it hides itself if adverts are already off at Start, or when
 * ManagerGoogle raises OnAdsDisabled.
 */
using UnityEngine;

public class PurchaseButton : MonoBehaviour
{
	private void Start()
	{
		gameObject.SetActive (!AdmobManager.Instance.isAdvertsDisabled);
	}

	private void OnEnable(){
		ManagerGoogle.OnAdsDisabled += DisableButton;
	}

	private void OnDisable(){
		ManagerGoogle.OnAdsDisabled -= DisableButton;
	}

	//Come here when the button is clicked
	public void Action()
	{
		BillingManager.Instance.Purchase("admob");
	}

	private void DisableButton()
	{
		gameObject.SetActive (false);
	}
}

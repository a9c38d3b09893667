// Stand-in for the billing plugin (BillingManager), not rebuilt: there is no store here, so every purchase
// answers unpaid. Only a test's own call to Pay completes one.
using UnityEngine;

public class BillingManager
{
	public static BillingManager Instance = new BillingManager();

	public void MapSKU()
	{
		Debug.Log("Billing: SKU admob mapped");
	}

	public void Init()
	{
		Debug.Log("Billing: init");
	}

	public void Purchase(string id)
	{
		Debug.Log("Billing: purchase " + id + " not paid");
	}

	// The store's word that id was paid, for tests alone.
	internal void Pay(string id)
	{
		if (id == "admob")
			ManagerGoogle.Instance.DisableAdmob();
	}
}

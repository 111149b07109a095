// Stand-in for the game's billing bridge BillingManager (the PayRaiz payment SDK behind it).
// Payments are recorded and never made; a restore gives back nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BillingManager : MonoBehaviour
{
	public enum e_PayRaiz
	{
		COUPON,
	}

	static BillingManager s_instance;

	// The one manager in the scene, created on a new GameObject when there is none.
	public static BillingManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = (BillingManager)FindObjectOfType(typeof(BillingManager));
				if (s_instance == null)
				{
					s_instance = (BillingManager)new GameObject(typeof(BillingManager).Name).AddComponent(typeof(BillingManager));
				}
			}
			return s_instance;
		}
	}

	// Each request, its name and arguments joined with '|', e.g. "requestPayRaiz|COUPON|sku||".
	public List<string> lstRequest = new List<string>();

	// Product ids given back by the last CheckPurchase.
	public List<string> lstRestored = new List<string>();

	/// <summary>
	/// Starts a payment for the product. The user does not pay, so no purchase is made and nothing
	/// comes back.
	/// </summary>
	public void requestPayRaiz(string strPayType, string strSkuCode, string strParam1, string strParam2)
	{
		lstRequest.Add(string.Join("|", new string[] { "requestPayRaiz", strPayType, strSkuCode, strParam1, strParam2 }));
	}

	/// <summary>
	/// Asks the store for this user's past purchases: the user bought nothing, so lstRestored is empty.
	/// </summary>
	public void CheckPurchase(Guid requestId)
	{
		lstRequest.Add("CheckPurchase|" + requestId.ToString());
		lstRestored = new List<string>();
	}
}

// Stand-in for the Tapjoy SDK (TapjoyUnity.Tapjoy): connection, event and purchase tracking, and
// the virtual-currency balance kept on the Tapjoy server.
using System;
using System.Collections.Generic;

// Events the SDK raises only on outside happenings (offer wall, video, view changes) are never raised here.
#pragma warning disable 0067

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		// Name of the app's virtual currency as set up on the Tapjoy dashboard.
		public static string strCurrencyName = "Currency";

		static bool s_bConnected;
		static int s_iBalance;

		public static string strUserID;
		public static string strAppDataVersion;

		// Each TrackEvent call, its arguments joined with '|'.
		public static readonly List<string> lstTrackedEvent = new List<string>();
		// Each TrackPurchase call, its arguments joined with '|'.
		public static readonly List<string> lstTrackedPurchase = new List<string>();

		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;

		public static event Action<int> OnViewWillOpen;
		public static event Action<int> OnViewDidOpen;
		public static event Action<int> OnViewWillClose;
		public static event Action<int> OnViewDidClose;

		public static event Action OnOffersResponse;
		public static event Action<string> OnOffersResponseFailure;

		public static event Action<string, int> OnAwardCurrencyResponse;
		public static event Action<string> OnAwardCurrencyResponseFailure;
		public static event Action<string, int> OnSpendCurrencyResponse;
		public static event Action<string> OnSpendCurrencyResponseFailure;
		public static event Action<string, int> OnGetCurrencyBalanceResponse;
		public static event Action<string> OnGetCurrencyBalanceResponseFailure;
		public static event Action<string, int> OnEarnedCurrency;

		public static event Action OnVideoStart;
		public static event Action<string> OnVideoError;
		public static event Action OnVideoComplete;

		public static bool IsConnected
		{
			get { return s_bConnected; }
		}

		public static void Connect()
		{
			s_bConnected = true;
			if (OnConnectSuccess != null) { OnConnectSuccess(); }
		}

		public static void SetUserID(string userId)
		{
			strUserID = userId;
		}

		public static void SetAppDataVersion(string dataVersion)
		{
			strAppDataVersion = dataVersion;
		}

		public static void TrackEvent(string name, long value)
		{
			Record(lstTrackedEvent, name, value);
		}

		public static void TrackEvent(string category, string name, long value)
		{
			Record(lstTrackedEvent, category, name, value);
		}

		public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value)
		{
			Record(lstTrackedEvent, category, name, parameter1, parameter2, value);
		}

		public static void TrackEvent(string category, string name, string parameter1, string parameter2, string value1Name, long value1, string value2Name, long value2, string value3Name, long value3)
		{
			Record(lstTrackedEvent, category, name, parameter1, parameter2, value1Name, value1, value2Name, value2, value3Name, value3);
		}

		public static void TrackPurchase(string productId, string currencyCode, double productPrice, string campaignId)
		{
			Record(lstTrackedPurchase, productId, currencyCode, productPrice, campaignId);
		}

		/// <summary>
		/// Answers with the current balance through OnGetCurrencyBalanceResponse, or through
		/// OnGetCurrencyBalanceResponseFailure when not connected.
		/// </summary>
		public static void GetCurrencyBalance()
		{
			if (!s_bConnected)
			{
				if (OnGetCurrencyBalanceResponseFailure != null) { OnGetCurrencyBalanceResponseFailure("Tapjoy is not connected"); }
				return;
			}
			if (OnGetCurrencyBalanceResponse != null) { OnGetCurrencyBalanceResponse(strCurrencyName, s_iBalance); }
		}

		/// <summary>
		/// Takes amount off the balance and answers with the new balance; fails when not connected
		/// or when the amount is more than the balance.
		/// </summary>
		public static void SpendCurrency(int amount)
		{
			if (!s_bConnected)
			{
				if (OnSpendCurrencyResponseFailure != null) { OnSpendCurrencyResponseFailure("Tapjoy is not connected"); }
				return;
			}
			if (amount > s_iBalance)
			{
				if (OnSpendCurrencyResponseFailure != null) { OnSpendCurrencyResponseFailure("Balance exceeded"); }
				return;
			}
			s_iBalance -= amount;
			if (OnSpendCurrencyResponse != null) { OnSpendCurrencyResponse(strCurrencyName, s_iBalance); }
		}

		/// <summary>
		/// Adds amount to the balance (as the Tapjoy server does when the user earns currency) and
		/// answers with the new balance through OnAwardCurrencyResponse.
		/// </summary>
		public static void AwardCurrency(int amount)
		{
			s_iBalance += amount;
			if (OnAwardCurrencyResponse != null) { OnAwardCurrencyResponse(strCurrencyName, s_iBalance); }
		}

		static void Record(List<string> lst, params object[] aArg)
		{
			string[] aText = new string[aArg.Length];
			for (int i = 0; i < aArg.Length; i++)
			{
				aText[i] = (aArg[i] == null) ? string.Empty : Convert.ToString(aArg[i], System.Globalization.CultureInfo.InvariantCulture);
			}
			lst.Add(string.Join("|", aText));
		}
	}
}

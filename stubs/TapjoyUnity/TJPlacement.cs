// Stand-in for the Tapjoy SDK's placements (TapjoyUnity.TJPlacement) and action requests
// (TapjoyUnity.TJActionRequest). Every placement gets content when it asks; shown content is
// dismissed on the next frame and must be requested again.
using System;
using UnityEngine;

// The purchase and reward requests come only from content the user acts on, so they are never raised here.
#pragma warning disable 0067

namespace TapjoyUnity
{
	public class TJActionRequest
	{
		// Tells the SDK the game has carried out the request; nothing more is owed.
		public void Completed()
		{
		}
	}

	public class TJPlacement
	{
		readonly string m_strName;
		bool m_bContentAvailable;
		bool m_bContentReady;

		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;
		public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
		public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

		TJPlacement(string placementName)
		{
			m_strName = placementName;
		}

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement(placementName);
		}

		public string GetName()
		{
			return m_strName;
		}

		public bool IsContentAvailable()
		{
			return m_bContentAvailable;
		}

		public bool IsContentReady()
		{
			return m_bContentReady;
		}

		/// <summary>
		/// Fails through OnRequestFailure when Tapjoy is not connected. Otherwise content is found
		/// (OnRequestSuccess, content available) and then made ready (OnContentReady).
		/// </summary>
		public void RequestContent()
		{
			if (!Tapjoy.IsConnected)
			{
				if (OnRequestFailure != null) { OnRequestFailure(this, "Tapjoy is not connected"); }
				return;
			}

			m_bContentAvailable = true;
			if (OnRequestSuccess != null) { OnRequestSuccess(this); }

			m_bContentReady = true;
			if (OnContentReady != null) { OnContentReady(this); }
		}

		/// <summary>
		/// Shows ready content (OnContentShow); the content is used up. As with the SDK's own view,
		/// the user dismisses it later (OnContentDismiss on the next frame), not inside this call.
		/// Does nothing when no content is ready.
		/// </summary>
		public void ShowContent()
		{
			if (!m_bContentReady) { return; }

			m_bContentReady = false;
			m_bContentAvailable = false;
			if (OnContentShow != null) { OnContentShow(this); }
			new GameObject("TJContentView").AddComponent<TJContentView>().placement = this;
		}

		internal void Dismiss()
		{
			if (OnContentDismiss != null) { OnContentDismiss(this); }
		}
	}

	// The SDK's view of shown content, over every scene; the user closes it on its first frame.
	internal class TJContentView : MonoBehaviour
	{
		internal TJPlacement placement;

		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		void Update()
		{
			Destroy(gameObject);
			placement.Dismiss();
		}
	}
}

// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): banner and interstitial ads.
// Ads load when asked and report it through their events on the next frame, as the SDK's answer
// comes back later.
using System;
using System.Collections.Generic;
using UnityEngine;

// Events the SDK raises only on outside happenings (failures, user leaving the app) are never raised here.
#pragma warning disable 0067

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Bottom,
	}

	public enum Gender
	{
		Unknown,
	}

	public class AdSize
	{
		public int Width;
		public int Height;

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		// This game's own banner sizes (in density-independent pixels).
		public static readonly AdSize demong_titleBanner = new AdSize(320, 50);
		public static readonly AdSize demong_resultBanner = new AdSize(320, 50);
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class AdRequest
	{
		public readonly List<string> TestDevices;
		public readonly List<string> Keywords;
		public readonly Gender? Gender;
		public readonly bool? TagForChildDirectedTreatment;
		public readonly Dictionary<string, string> Extras;

		AdRequest(Builder builder)
		{
			TestDevices = new List<string>(builder.m_lstTestDevice);
			Keywords = new List<string>(builder.m_lstKeyword);
			Gender = builder.m_eGender;
			TagForChildDirectedTreatment = builder.m_bChildDirected;
			Extras = new Dictionary<string, string>(builder.m_dicExtra);
		}

		public class Builder
		{
			internal readonly List<string> m_lstTestDevice = new List<string>();
			internal readonly List<string> m_lstKeyword = new List<string>();
			internal Gender? m_eGender;
			internal bool? m_bChildDirected;
			internal readonly Dictionary<string, string> m_dicExtra = new Dictionary<string, string>();

			public Builder AddTestDevice(string deviceId)
			{
				m_lstTestDevice.Add(deviceId);
				return this;
			}

			public Builder AddKeyword(string keyword)
			{
				m_lstKeyword.Add(keyword);
				return this;
			}

			public Builder SetGender(Gender gender)
			{
				m_eGender = gender;
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				m_bChildDirected = tagForChildDirectedTreatment;
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				m_dicExtra[key] = value;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(this);
			}
		}
	}

	/// <summary>
	/// A banner at a fixed place on screen. A loaded banner is shown at once; Hide and Show switch
	/// it; a destroyed banner loads and shows no more.
	/// </summary>
	public class BannerView
	{
		// Every banner made, oldest first: what the device would have on screen.
		public static readonly List<BannerView> Created = new List<BannerView>();

		public readonly string AdUnitId;
		public readonly AdSize Size;
		public readonly AdPosition Position;

		public bool IsLoaded;
		public bool IsShown;
		public bool IsDestroyed;
		public AdRequest LastRequest;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			AdUnitId = adUnitId;
			Size = adSize;
			Position = position;
			Created.Add(this);
		}

		public void LoadAd(AdRequest request)
		{
			if (IsDestroyed) { return; }
			LastRequest = request;
			AdResponse.Next(() =>
			{
				if (IsDestroyed) { return; }
				IsLoaded = true;
				IsShown = true;
				if (AdLoaded != null) { AdLoaded(this, EventArgs.Empty); }
			});
		}

		public void Show()
		{
			if (IsDestroyed) { return; }
			IsShown = true;
		}

		public void Hide()
		{
			IsShown = false;
		}

		public void Destroy()
		{
			IsDestroyed = true;
			IsShown = false;
			IsLoaded = false;
		}
	}

	/// <summary>
	/// A full-screen ad. It is loaded the frame after LoadAd; Show opens it and the user closes it at once,
	/// after which it must be loaded again before it can show.
	/// </summary>
	public class InterstitialAd
	{
		// Every full-screen ad made, oldest first.
		public static readonly List<InterstitialAd> Created = new List<InterstitialAd>();

		public readonly string AdUnitId;

		public bool IsDestroyed;
		public int ShowCount;
		public AdRequest LastRequest;

		bool m_bLoaded;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd(string adUnitId)
		{
			AdUnitId = adUnitId;
			Created.Add(this);
		}

		public void LoadAd(AdRequest request)
		{
			if (IsDestroyed) { return; }
			LastRequest = request;
			AdResponse.Next(() =>
			{
				if (IsDestroyed) { return; }
				m_bLoaded = true;
				if (AdLoaded != null) { AdLoaded(this, EventArgs.Empty); }
			});
		}

		public bool IsLoaded()
		{
			return m_bLoaded;
		}

		public void Show()
		{
			if (IsDestroyed || !m_bLoaded) { return; }
			m_bLoaded = false;
			ShowCount++;
			if (AdOpened != null) { AdOpened(this, EventArgs.Empty); }
			if (AdClosing != null) { AdClosing(this, EventArgs.Empty); }
			if (AdClosed != null) { AdClosed(this, EventArgs.Empty); }
		}

		public void Destroy()
		{
			IsDestroyed = true;
			m_bLoaded = false;
		}
	}

	// The SDK's answer to a load, arriving on the next frame after the call that asked for it.
	internal class AdResponse : MonoBehaviour
	{
		Action m_onArrive;

		internal static void Next(Action onArrive)
		{
			GameObject go = new GameObject("AdResponse");
			DontDestroyOnLoad(go);
			go.AddComponent<AdResponse>().m_onArrive = onArrive;
		}

		void Update()
		{
			Destroy(gameObject);
			m_onArrive();
		}
	}
}

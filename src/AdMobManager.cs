/*
 * Shows Google Mobile Ads banners and an interstitial for the game from one object that survives
 * scene loads. Each of the two bottom banners is created on its first request and reused after
 * that. Its loaded flag is set only by its load callback, and show, hide and destroy do nothing
 * until that flag is set. A failed banner load requests again, hidden. All ad loads use the same
 * request builder.
 */
using LitJson;
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdMobManager : MonoBehaviour {
    /// <summary>
    /// Set by HandleAdLoaded and cleared by DestroyBanner1. It gates every show, hide and destroy
    /// call for the first banner.
    /// </summary>
    bool m_bBannerViewHandle;
    bool m_bBannerViewHandle2;
    /// <summary>
    /// Read when the load event fires, so the value from the latest RequestBanner call decides
    /// whether the loaded banner is hidden.
    /// </summary>
    bool m_bHide;
    bool m_bHide2;
    BannerView bannerView;
    BannerView bannerView2;
    InterstitialAd interstitial;
    void OnDestroy () {
	}	// Use this for initialization
	void Awake () {
        // Keeps this component and its ad references alive across scene changes.
        DontDestroyOnLoad (this);
	}
	void Start () {
    }

    public void Init(){ 
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void RequestBanner(bool bHide=false) {
        string adUnitId = "BANNER_AD_UNIT_ID_PLACEHOLDER";
        // Handlers are attached only when the view is created, so repeated requests reload the
        // same view without adding duplicate subscriptions.
        if (bannerView == null) {
            bannerView = new BannerView(adUnitId, AdSize.demong_titleBanner, AdPosition.Bottom);
            bannerView.AdLoaded += HandleAdLoaded;
            bannerView.AdFailedToLoad += HandleAdFailedToLoad;
            bannerView.AdOpened += HandleAdOpened;
            bannerView.AdClosing += HandleAdClosing;
            bannerView.AdClosed += HandleAdClosed;
            bannerView.AdLeftApplication += HandleAdLeftApplication;
        }

        bannerView.LoadAd (createAdRequest ());
        m_bHide = bHide;
    }

    /// <summary>
    /// Same flow as RequestBanner, but it uses the second view, size, flags and handler set.
    /// </summary>
    public void RequestBanner2(bool bHide=false) {
        string adUnitId = "BANNER_AD_UNIT_ID_PLACEHOLDER";
        if (bannerView2 == null) {
            bannerView2 = new BannerView(adUnitId, AdSize.demong_resultBanner, AdPosition.Bottom);
            bannerView2.AdLoaded += HandleAdLoaded2;
            bannerView2.AdFailedToLoad += HandleAdFailedToLoad2;
            bannerView2.AdOpened += HandleAdOpened2;
            bannerView2.AdClosing += HandleAdClosing2;
            bannerView2.AdClosed += HandleAdClosed2;
            bannerView2.AdLeftApplication += HandleAdLeftApplication2;
        }

        bannerView2.LoadAd (createAdRequest ());
        m_bHide2 = bHide;
    }

    public void ShowBanner1() {
        if (bannerView != null && m_bBannerViewHandle) {
            bannerView.Show ();
        }
    }

    public void ShowBanner2() {
        if (bannerView2 != null && m_bBannerViewHandle2) {
            bannerView2.Show ();
        }
    }

    public void DestroyBanner1() {
        // If the banner never finished loading, the flag is false, so nothing is destroyed and the
        // view stays.
        if (bannerView != null && m_bBannerViewHandle ){
            // The reference and the loaded flag go with the view, so a later RequestBanner
            // creates a new one.
            bannerView.Destroy ();
            bannerView = null;
            m_bBannerViewHandle = false;
        }
    }

    public void DestroyBanner2() {
        if (bannerView2 != null && m_bBannerViewHandle2 ){
            bannerView2.Destroy ();
            bannerView2 = null;
            m_bBannerViewHandle2 = false;
        }
    }

    public void DestroyInterstitial() {
        // Unlike HideInterstitial, this keeps the field set and does not request a new ad.
        if (interstitial != null) {
            interstitial.Destroy ();
        }
    }

    public void HideBanner1() {
        if (bannerView != null && m_bBannerViewHandle ){
            bannerView.Hide ();
        }
    }

    public void HideBanner2() {
        if (bannerView2 != null && m_bBannerViewHandle2 ){
            bannerView2.Hide ();
        }
    }

    public void HideInterstitial() {
        if (interstitial != null) {
            interstitial.Destroy ();
            interstitial = null;

            // A replacement starts loading at once, so a later ShowInterstitial can find a loaded
            // ad.
            RequestInterstitial ();
        }
    }

    public void RequestInterstitial() {
        string adUnitId = "INTERSTITIAL_AD_UNIT_ID_PLACEHOLDER";
        // Each call replaces the field with a new instance and attaches the handlers to that
        // instance.
        interstitial = new InterstitialAd (adUnitId);
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd (createAdRequest ());
    }

    /// <summary>
    /// Every load gets a fresh request with the same keywords and extra. It registers this device
    /// as a test device, marks gender unknown and sets child-directed treatment off.
    /// </summary>
    AdRequest createAdRequest(){
        return new AdRequest.Builder ()
            .AddTestDevice (SystemInfo.deviceUniqueIdentifier)
            .AddKeyword("game")
            .AddKeyword("action")
            .AddKeyword("demong")
            .AddKeyword("hunter")
            .SetGender(Gender.Unknown)
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg","9B30FF")
            .Build ();

    }

    public void ShowInterstitial() {
        // Does nothing while the ad is still loading or has not been requested.
        if (interstitial != null && interstitial.IsLoaded()) {
            interstitial.Show();
        } else {
        }
    }

    //광고 관련
    public void HandleAdLoaded (object sender, EventArgs args)
    {
        // Marks the first banner usable. If the request asked for it hidden, it is hidden as soon
        // as it arrives.
        m_bBannerViewHandle = true;
        if (m_bHide) {
            bannerView.Hide ();
        }
    }

    public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
    {
        // Each failure triggers another load. The retry is requested hidden, so the banner stays
        // hidden until ShowBanner1 is called.
        RequestBanner (true);
    }

    /// <summary>
    /// The remaining banner events are subscribed but take no action.
    /// </summary>
    public void HandleAdOpened (object sender, EventArgs args)
    {
    }

    private void HandleAdClosing (object sender, EventArgs args)
    {
    }

    public void HandleAdClosed (object sender, EventArgs args)
    {
    }

    public void HandleAdLeftApplication (object sender, EventArgs args)
    {
    }

	public void HandleAdLoaded2 (object sender, EventArgs args)
    {
        m_bBannerViewHandle2 = true;
        if (m_bHide2) {
            bannerView2.Hide ();
        }
    }

	public void HandleAdFailedToLoad2 (object sender, AdFailedToLoadEventArgs args)
    {
        // As with the first banner, the retry is hidden until ShowBanner2 is called.
        RequestBanner2 (true);   
    }

	public void HandleAdOpened2 (object sender, EventArgs args)
    {
    }

	void HandleAdClosing2 (object sender, EventArgs args)
    {
    }

	public void HandleAdClosed2 (object sender, EventArgs args)
    {
    }

	public void HandleAdLeftApplication2 (object sender, EventArgs args)
    {
    }

	/// <summary>
	/// The interstitial events are subscribed but take no action, so a failed load is not retried.
	/// </summary>
	public void HandleInterstitialLoaded (object sender, EventArgs args)
    {
    }

	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
    {
    }

	public void HandleInterstitialOpened (object sender, EventArgs args)
    {
    }

	void HandleInterstitialClosing (object sender, EventArgs args)
    {
    }

	public void HandleInterstitialClosed (object sender, EventArgs args)
    {
    }

	public void HandleInterstitialLeftApplication (object sender, EventArgs args)
    {
    }

}

/*
 * Drives the game's ad and reward code through the test host: Tapjoy placements, Tapjoy currency
 * turned into server cash, banner images that the server lists and the client caches on disk, and
 * AdMob banners and interstitials. Each test opens a screen through TestScreen and advances time
 * with EngineHost.Step or Run. It then checks both the client side (pUserInfo, UI labels, the save
 * file) and the test server's record in pServer. Static Tapjoy events are subscribed for a single
 * test and removed in finally. Most tests end by requiring EngineHost.Exceptions to be empty, so
 * errors thrown inside engine callbacks still fail the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using TapjoyUnity;
using UnityEngine;
using Xunit;

public class AdTests : ServerTest
{
    /// <summary>
    /// Resolved on every access instead of being held in a field, so it always reads the instance
    /// the base test set up.
    /// </summary>
    CLanguageControl pLang { get { return Control<CLanguageControl>(CControl.EControlID.CI_LANG_CONTROL); } }
    /// <summary>
    /// Folder for downloaded banner images; files are checked here under their URL-encoded names,
    /// such as "banner%201.png".
    /// </summary>
    string strCache { get { return ResourceSwitcher.RESOURCE_PATH + "image_cash/"; } }

    [Fact]
    public void TapjoyRequestsEveryPlacementCountsShowsAndChainsMain1ToMain5()
    {
        // Names are recorded through the static placement events, so the assertions see what the
        // manager requested and showed without reaching into its state.
        List<string> lstRequested = new List<string>(), lstShown = new List<string>();
        Action<TJPlacement> onRequest = p => lstRequested.Add(p.GetName()), onShow = p => lstShown.Add(p.GetName());
        // These events are static and shared by every test, so the handlers must be removed in
        // finally even when an assertion fails.
        TJPlacement.OnRequestSuccess += onRequest;
        TJPlacement.OnContentShow += onShow;
        try
        {
            TestScreen.Open();
            EngineHost.Step(0.1f);
            TapjoyManager pTapjoy = CSingletonMono<TapjoyManager>.Instance;
            // Opening the screen and one step is enough for the manager to connect and request its
            // placements.
            Assert.True(Tapjoy.IsConnected);
            // Every e_TapjoyMenu name except the "Max" entry must be requested; both sides are
            // sorted because the order of requests is not asserted.
            Assert.Equal(Enum.GetNames(typeof(TapjoyManager.e_TapjoyMenu)).Where(s => s != "Max").OrderBy(s => s), lstRequested.OrderBy(s => s));
            Assert.True(pTapjoy.ReadyMainContent());

            // The second App_Launch show adds no show event: the assertion allows exactly one.
            pTapjoy.ShowContent(TapjoyManager.e_TapjoyMenu.App_Launch);
            EngineHost.Step(0.1f);
            pTapjoy.ShowContent(TapjoyManager.e_TapjoyMenu.App_Launch);
            EngineHost.Step(0.1f);
            Assert.Equal(new[] { "App_Launch" }, lstShown);
            lstShown.Clear();
            // Showing Main1 is enough for the manager to chain through Main2 to Main5 within half
            // a second, after which ReadyMainContent reports false.
            pTapjoy.ShowContent(TapjoyManager.e_TapjoyMenu.Main1);
            EngineHost.Run(0.5f);
            Assert.Equal(new[] { "Main1", "Main2", "Main3", "Main4", "Main5" }, lstShown);
            Assert.False(pTapjoy.ReadyMainContent());
            Assert.Empty(EngineHost.Exceptions);
        }
        finally
        {
            TJPlacement.OnRequestSuccess -= onRequest;
            TJPlacement.OnContentShow -= onShow;
        }
    }

    [Fact]
    public void TapjoyBalanceIsSpentSentAndAnsweredWithCashOrAnError()
    {
        // Registers a minimal popup_Adpop_ruby prefab with the label and button that the reward
        // popup looks up by name.
        GameObject goRuby = new GameObject("popup_Adpop_ruby");
        TestScreen.Add<UILabel>(goRuby.transform, "ruby_num");
        TestScreen.Button(goRuby.transform, "Btt_popup_Adpop");
        EngineHost.RegisterResource("Prefabs/UI/popup_Adpop_ruby", goRuby);
        TestScreen pScreen = TestScreen.Open(null, CDefine.strSceneCharacter);
        EngineHost.Step(0.1f);
        Assert.False(pScreen.IsExistPopUIName("popup_empty(Clone)"));

        // Awarding 300 must end with iCash at 300 on both client and server, the reward popup
        // open, and "cash=300" written to the save file.
        Tapjoy.AwardCurrency(300);
        EngineHost.Run(10f);
        Assert.True(RunUntil(() => pUserInfo.iCash == 300));
        Assert.Equal(300, pServer.GetUser(USER_SEQ).iCash);
        // The popup and its widgets are found with "adpop" appended to their names.
        Assert.True(pScreen.IsExistPopUIName("popup_Adpop_ruby(Clone)adpop"));
        // The label shows the amount, a space, then the localized text.
        Assert.Equal("300 " + pLang.GetText(10008566), ((UILabel)pScreen.GetUI("ruby_numadpop")).text);
        Assert.Contains("cash=300", File.ReadAllLines(CFileControl.strSavePath));
        Assert.False(pScreen.IsExistPopUIName("popup_empty(Clone)"));

        // A refuse code on the server user makes the next cash request fail: the awarded 50 must
        // reach neither side, and an error text is shown instead.
        pServer.GetUser(USER_SEQ).iRefuseCode = 2;
        Tapjoy.AwardCurrency(50);
        CSingletonMono<TapjoyManager>.Instance.ShowContent(TapjoyManager.e_TapjoyMenu.OfferWall);
        Assert.True(RunUntil(() => pScreen.PopupText == pLang.GetText(10006028)));
        Assert.Equal(300, pUserInfo.iCash);
        Assert.Equal(300, pServer.GetUser(USER_SEQ).iCash);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BannersListedByTheServerAreDownloadedOnceCachedAndShown()
    {
        // English is set so the "en_" keys of the banner list are the ones filled.
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_ENG, "en");
        TestScreen pScreen = TestScreen.Open();
        WebTextureManager pWeb = CSingletonMono<WebTextureManager>.Instance;
        // The URL map is filled from the server's banner list; once the key for banner 2 is
        // present, the list has been read.
        Assert.True(RunUntil(() => pWeb.GetQuitTextureUrl("en_banner_2") != string.Empty));
        // The URL keeps the space percent-encoded, while the server records the decoded path, as
        // the dictionary keys below show.
        Assert.Equal(pServer.strUrl + "image/banner%201.png", pWeb.GetQuitTextureUrl("en_banner_1"));
        EngineHost.Run(5f);
        Assert.True(RunUntil(() => File.Exists(strCache + "banner%201.png") && File.Exists(strCache + "banner%202.png")));
        // Running well past the download gives a repeated download time to happen; each image must
        // still have been fetched exactly once.
        EngineHost.Run(11f);
        Assert.Equal(1, pServer.dicImageDownload["/image/banner 1.png"]);
        Assert.Equal(1, pServer.dicImageDownload["/image/banner 2.png"]);
        // The cached file holds the server's bytes unchanged.
        Assert.Equal(GameServer.aPng, File.ReadAllBytes(strCache + "banner%201.png"));

        // Loading by a URL that is already cached puts the 4-pixel-wide image on the named
        // UITexture.
        pWeb.DownloadEditUITexture("texture_banner", pWeb.GetQuitTextureUrl("en_banner_1"));
        Assert.Equal(4, ((UITexture)pScreen.GetUI("texture_banner")).mainTexture.width);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CachedBannerIsReadInsteadOfTheWeb()
    {
        // Byte 19 is the low byte of the PNG header's width field, so this copy decodes 8 wide;
        // reading width 8 later proves the disk copy was used rather than the 4-wide server image.
        byte[] aWide = (byte[])GameServer.aPng.Clone();
        aWide[19] = 8;
        Directory.CreateDirectory(strCache);
        // Only banner 1 is put in the cache beforehand, so only banner 2 may be downloaded.
        File.WriteAllBytes(strCache + "banner%201.png", aWide);
        TestScreen pScreen = TestScreen.Open();
        WebTextureManager pWeb = CSingletonMono<WebTextureManager>.Instance;
        EngineHost.Run(5f);
        Assert.True(RunUntil(() => File.Exists(strCache + "banner%202.png")));
        Assert.False(pServer.dicImageDownload.ContainsKey("/image/banner 1.png"));
        // The ko_banner_1 URL leads to the same cache file name, so the texture comes from the
        // file written above.
        pWeb.DownloadEditUITexture("texture_banner", pWeb.GetQuitTextureUrl("ko_banner_1"));
        Assert.Equal(8, ((UITexture)pScreen.GetUI("texture_banner")).mainTexture.width);
    }

    [Fact]
    public void AdMobBannersAndInterstitialLoadShowHideAndDestroyAsTheCodeSays()
    {
        // Created lists are static and collect every view and ad made; they are cleared so the
        // indexes below count only this test's objects.
        BannerView.Created.Clear();
        InterstitialAd.Created.Clear();
        // Nothing in the program creates AdMobManager: the scene holds it, as here.
        AdMobManager pAdMob = new GameObject("AdMobManager").AddComponent<AdMobManager>();
        // Showing before any request creates nothing and must not throw.
        pAdMob.ShowBanner1();
        pAdMob.ShowInterstitial();
        Assert.Empty(BannerView.Created);

        // RequestBanner makes the title banner and shows it once loaded; RequestBanner2(true)
        // makes the bottom result banner, loaded but kept hidden.
        pAdMob.RequestBanner();
        pAdMob.RequestBanner2(true);
        EngineHost.Step(0.1f);
        BannerView pTitle = BannerView.Created[0], pResult = BannerView.Created[1];
        Assert.Same(AdSize.demong_titleBanner, pTitle.Size);
        Assert.Same(AdSize.demong_resultBanner, pResult.Size);
        Assert.Equal(AdPosition.Bottom, pResult.Position);
        Assert.True(pTitle.IsLoaded && pTitle.IsShown);
        Assert.True(pResult.IsLoaded && !pResult.IsShown);
        Assert.Equal(new[] { "game", "action", "demong", "hunter" }, pTitle.LastRequest.Keywords);
        pAdMob.HideBanner1();
        pAdMob.ShowBanner2();
        Assert.False(pTitle.IsShown);
        Assert.True(pResult.IsShown);
        // After both are destroyed, new requests create new views; RequestBanner2 without the
        // argument shows the result banner once it loads.
        pAdMob.DestroyBanner1();
        pAdMob.DestroyBanner2();
        pAdMob.RequestBanner();
        pAdMob.RequestBanner2();
        EngineHost.Step(0.1f);
        Assert.Equal(4, BannerView.Created.Count);
        Assert.True(pTitle.IsDestroyed && !pTitle.IsLoaded && pResult.IsDestroyed);
        Assert.True(BannerView.Created[2].IsShown && BannerView.Created[3].IsShown);
        pAdMob.HideBanner1();
        Assert.False(BannerView.Created[2].IsShown);

        // A second ShowInterstitial before hiding does not show again; hiding destroys the ad and
        // requests a new one, which has loaded after one step.
        pAdMob.RequestInterstitial();
        EngineHost.Step(0.1f);
        InterstitialAd pFirst = InterstitialAd.Created[0];
        pAdMob.ShowInterstitial();
        pAdMob.ShowInterstitial();
        Assert.Equal(1, pFirst.ShowCount);
        pAdMob.HideInterstitial();
        EngineHost.Step(0.1f);
        InterstitialAd pNext = InterstitialAd.Created[1];
        Assert.True(pFirst.IsDestroyed && pNext.IsLoaded());
        pAdMob.DestroyInterstitial();
        Assert.True(pNext.IsDestroyed);
    }
}

/*
 * Drives the option screen's account buttons from end to end. Each test first sets the login type
 * and the fake server's user record, then opens a TestScreen with the option child UI and clicks
 * buttons by name. It then checks the popup text, gold and cash, the account file on disk, and the
 * request lists that AndroidManager and BillingManager recorded. Results that come back from the
 * server are waited for with RunUntil instead of being asserted right after the click. Most tests
 * end by requiring EngineHost.Exceptions to be empty.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class AccountTests : ServerTest
{
    CFileControl pFile { get { return CSingleton<CFileControl>.Instance; } }
    CLanguageControl pLang { get { return Control<CLanguageControl>(CControl.EControlID.CI_LANG_CONTROL); } }

    /// <summary>
    /// Sets the login type on the shared CFileControl before the screen is created, so the option
    /// UI is built for that type. It makes the screen the main UI, adds the option child, and then
    /// runs 0.3 seconds of engine time before the caller clicks anything.
    /// </summary>
    TestScreen OpenOption(CFileControl.e_LoginType eLoginType)
    {
        pFile.eLoginType = eLoginType;
        TestScreen pScreen = TestScreen.Open();
        CSingleton<CGlobalUI>.Instance.SetMainUI(pScreen);
        pScreen.AddChildUI(CChildUI.EChildID.option);
        EngineHost.Run(0.3f);
        return pScreen;
    }

    [Fact]
    public void GuestQaLinksTheMemberAccountAndTakesTheServersGold()
    {
        pServer.GetUser(USER_SEQ).iGold = 500;
        TestScreen pScreen = OpenOption(CFileControl.e_LoginType.guest);
        pScreen.Click("Btt_QA");
        Assert.True(pScreen.IsExistPopUIName("popup_empty(Clone)"));
        Assert.True(RunUntil(() => pUserInfo.iGold == 500 + GameServer.iLinkReward));
        // The link is checked in three places: dicLink maps the new user id to USER_SEQ, the login
        // type becomes dornelor, and the account file holds the matching login and userid lines.
        Assert.Equal(USER_SEQ, pServer.dicLink[pFile.strUserID]);
        Assert.Equal(CFileControl.e_LoginType.dornelor, pFile.eLoginType);
        string[] aAccount = File.ReadAllLines(CFileControl.strAccountPath);
        Assert.Contains("login=dornelor", aAccount);
        Assert.Contains("userid=" + pFile.strUserID, aAccount);
        Assert.Equal(pLang.GetText(10010757), pScreen.PopupText);
        Assert.False(pScreen.IsExistPopUIName("popup_empty(Clone)"));
        // These four SDK requests must appear exactly and in this order; FindAll keeps only the
        // entries starting with Branodor, so other platform requests don't affect the comparison.
        Assert.Equal(new[] { "BranodorLoginSdk_CallLogin", "BranodorLoginSdk_CallLoginUtil1", "BranodorLoginSdk_CallLoginUtil2", "BranodorLoginSdk_CallLoginUtil3" },
            AndroidManager.Instance.lstRequest.FindAll(s => s.StartsWith("Branodor")));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RefusedJoinShowsItsErrorAndLogsTheSdkOut()
    {
        pServer.GetUser(USER_SEQ).strJoinId = "another member";
        TestScreen pScreen = OpenOption(CFileControl.e_LoginType.guest);
        pScreen.Click("Btt_QA");
        Assert.True(RunUntil(() => AndroidManager.Instance.lstRequest.Contains("BranodorLoginSdk_CallLogout")));
        Assert.Equal(pLang.GetText(10010756), pScreen.PopupText);

        pServer.GetUser(USER_SEQ).strJoinId = null;
        pServer.GetUser(USER_SEQ).iRefuseCode = 2;
        // Clearing the list makes the second RunUntil wait for a new logout request rather than
        // matching the one left from the first refusal.
        AndroidManager.Instance.lstRequest.Clear();
        pScreen.Click("Btt_QA");
        Assert.True(RunUntil(() => AndroidManager.Instance.lstRequest.Contains("BranodorLoginSdk_CallLogout")));
        Assert.Equal(pLang.GetText(10006028), pScreen.PopupText);
        // After a refusal nothing is linked: the login stays guest, gold stays 0, dicLink stays
        // empty and the busy popup is closed.
        Assert.Equal(CFileControl.e_LoginType.guest, pFile.eLoginType);
        Assert.Equal(0, pUserInfo.iGold);
        Assert.Empty(pServer.dicLink);
        Assert.False(pScreen.IsExistPopUIName("popup_empty(Clone)"));
    }

    [Fact]
    public void LogoutAsksThenLogsOutOrShowsTheSdksError()
    {
        pUserInfo.iGold = 100;
        TestScreen pScreen = OpenOption(CFileControl.e_LoginType.dornelor);
        pScreen.Click("Btt_google_logout");
        Assert.Equal(pLang.GetText(10006023), pScreen.PopupText);
        // Btt_no must close the confirm popup without logging out.
        pScreen.Click("Btt_no");
        Assert.False(pScreen.IsExistPopUIName("popup_set_ok_no(Clone)"));

        AndroidManager.Instance.iLogoutCode = 1;
        pScreen.Click("Btt_google_logout");
        pScreen.Click("Btt_ok");
        Assert.Equal(pLang.GetText(10006028), pScreen.PopupText);
        Assert.Equal(CFileControl.e_LoginType.dornelor, pFile.eLoginType);
        Assert.Equal(100, pUserInfo.iGold);

        AndroidManager.Instance.iLogoutCode = 0;
        pScreen.Click("Btt_google_logout");
        pScreen.Click("Btt_ok");
        Assert.Equal(pLang.GetText(10006024), pScreen.PopupText);
        Assert.False(pScreen.IsExistPopUIName("popup_set_ok_no(Clone)"));
        Assert.Equal(CFileControl.e_LoginType.none, pFile.eLoginType);
        Assert.Contains("login=none", File.ReadAllLines(CFileControl.strAccountPath));
        Assert.False(pFile.bExistSaveData);
        Assert.Equal(0, pUserInfo.iGold);
        Assert.Contains("BranodorLoginSdk_CallGoogleLogOut", AndroidManager.Instance.lstRequest);

        // A guest logs out without the SDK.
        pScreen.RemovePopupUI("popup_set_ok(Clone)");
        // A guest logout shows the same confirm and success texts, but it must leave lstRequest
        // empty, meaning no SDK call was made.
        pFile.eLoginType = CFileControl.e_LoginType.guest;
        AndroidManager.Instance.lstRequest.Clear();
        pScreen.Click("Btt_guest_logout");
        Assert.Equal(pLang.GetText(10006023), pScreen.PopupText);
        pScreen.Click("Btt_ok");
        Assert.Equal(pLang.GetText(10006024), pScreen.PopupText);
        Assert.Equal(CFileControl.e_LoginType.none, pFile.eLoginType);
        Assert.Empty(AndroidManager.Instance.lstRequest);

        // The restart popup's OK starts the game over from the main scene.
        Scenes.Register();
        pScreen.Click("Btt_ok");
        EngineHost.Step(0.01f);
        Assert.NotNull(CSingletonMono<CMainUI>.Instance);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CouponAndRestoreReachBillingAndGrantNothingAndBuyAfterProcessRelabels()
    {
        pUserInfo.iGold = 12345;
        pUserInfo.iCash = 678;
        TestScreen pScreen = OpenOption(CFileControl.e_LoginType.dornelor);
        pScreen.Click("Btt_coupon");
        pScreen.Click("Btt_restore");
        Assert.Equal("requestPayRaiz|COUPON|pr_coupon_515||", BillingManager.Instance.lstRequest[0]);
        Assert.StartsWith("CheckPurchase|", BillingManager.Instance.lstRequest[1]);
        Assert.Empty(BillingManager.Instance.lstRestored);
        Assert.Equal(12345, pUserInfo.iGold);
        Assert.Equal(678, pUserInfo.iCash);

        // BuyAfterProcess is called directly with shop item 515. It must relabel gold 12345 as
        // 12,345 and cash as 678, and join texts 10010773 and 10020515 in the popup with a blank
        // line between them.
        stShopPrice sCoupon = Control<CShopControl>(CControl.EControlID.CI_SHOP_CONTROL).GetShopEtc(515);
        ((CChildOptionUI)pScreen.GetChildUI(CChildUI.EChildID.option)).BuyAfterProcess(sCoupon);
        Assert.Equal("12,345", ((UILabel)pScreen.GetUI("shop_gold_count")).text);
        Assert.Equal("678", ((UILabel)pScreen.GetUI("shop_ruby_count")).text);
        Assert.Equal(pLang.GetText(10010773) + "\n\n" + pLang.GetText(10020515), pScreen.PopupText);
        Assert.Empty(EngineHost.Exceptions);
    }
}

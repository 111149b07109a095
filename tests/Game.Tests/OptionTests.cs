/*
 * Tests the option control both directly and through its popup. The direct tests set one enum
 * field, call the matching Set method and then look where the effect lands: Unity quality and
 * render settings, audio sources, the language control, the AndroidManager request log or the
 * account file. The popup tests open the option child on a TestScreen that is registered as the
 * global main UI. They click its checkboxes and buttons, then run engine time so the popup can
 * build and apply its settings.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class OptionTests : ServerTest
{
    /// <summary>
    /// Each read of these properties looks the control up by id again, so no test holds a control
    /// in a field of its own.
    /// </summary>
    COptionControl pOption { get { return Control<COptionControl>(CControl.EControlID.CI_OPTION_CONTROL); } }
    CLanguageControl pLang { get { return Control<CLanguageControl>(CControl.EControlID.CI_LANG_CONTROL); } }
    CSoundControl pSound { get { return Control<CSoundControl>(CControl.EControlID.CI_SOUND_CONTROL); } }

    /// <summary>
    /// Registers the new screen as the global main UI, which is the screen that the FX and language
    /// tests expect SetFX and SetLang to reach.
    /// </summary>
    TestScreen OpenMain()
    {
        TestScreen pScreen = TestScreen.Open();
        CSingleton<CGlobalUI>.Instance.SetMainUI(pScreen);
        return pScreen;
    }

    /// <summary>
    /// Runs 0.3 s of engine time after adding the option popup, so the popup is built before any
    /// check or click.
    /// </summary>
    TestScreen OpenOption()
    {
        TestScreen pScreen = OpenMain();
        pScreen.AddChildUI(CChildUI.EChildID.option);
        EngineHost.Run(0.3f);
        return pScreen;
    }

    /// <summary>
    /// High and normal both give the Good quality level and differ only in fog, which is on for
    /// high alone. High also sets a particle raycast budget of 256 and a shadow distance of 0. Low
    /// drops to Fastest, halves the budget to 128, sets masterTextureLimit 1 (which in Unity halves
    /// texture resolution) and disables anisotropic filtering.
    /// </summary>
    [Fact]
    public void GraphicLevelsReachQualityAndRenderSettings()
    {
        pOption.eGraphic = COptionControl.E_GRAPHIC.GRAPHIC_HIGH;
        pOption.SetGraphic();
        Assert.Equal((int)QualityLevel.Good, QualitySettings.GetQualityLevel());
        Assert.Equal(256, QualitySettings.particleRaycastBudget);
        Assert.Equal(0f, QualitySettings.shadowDistance);
        Assert.True(RenderSettings.fog);
        pOption.eGraphic = COptionControl.E_GRAPHIC.GRAPHIC_NORMAL;
        pOption.SetGraphic();
        Assert.Equal((int)QualityLevel.Good, QualitySettings.GetQualityLevel());
        Assert.False(RenderSettings.fog);
        pOption.eGraphic = COptionControl.E_GRAPHIC.GRAPHIC_LOW;
        pOption.SetGraphic();
        Assert.Equal((int)QualityLevel.Fastest, QualitySettings.GetQualityLevel());
        Assert.Equal(1, QualitySettings.masterTextureLimit);
        Assert.Equal(AnisotropicFiltering.Disable, QualitySettings.anisotropicFiltering);
        Assert.Equal(128, QualitySettings.particleRaycastBudget);
        Assert.False(RenderSettings.fog);
    }

    /// <summary>
    /// Sound off mutes only the BGM source and leaves the fx sources alone. FX off mutes the
    /// existing fx sources and also one fetched only after the change, so the FX state must reach
    /// sources created later. It also leaves the main screen reporting all its sounds muted, and FX
    /// on undoes both.
    /// </summary>
    [Fact]
    public void SoundAndFxMuteTheSoundControlAndTheMainScreen()
    {
        TestScreen pScreen = OpenMain();
        AudioSource pBGM = pSound.GetAudioSource("BGM_main");
        AudioSource pHit = pSound.GetAudioSource("fx_hit");
        pOption.eSound = COptionControl.E_SOUND.SOUND_OFF;
        pOption.SetSound();
        Assert.True(pBGM.mute);
        Assert.False(pHit.mute);
        pOption.eFx = COptionControl.E_FX.FX_OFF;
        pOption.SetFX();
        Assert.True(pHit.mute);
        Assert.True(pSound.GetAudioSource("fx_new").mute);
        Assert.True(pScreen.AllMuted(true));
        pOption.eFx = COptionControl.E_FX.FX_ON;
        pOption.SetFX();
        Assert.False(pHit.mute);
        Assert.True(pScreen.AllMuted(false));
    }

    /// <summary>
    /// The two setters map a yes reply in opposite ways. Earphone "yes" gives SOUND_OFF and an
    /// empty reply gives SOUND_ON, while ringer "YES" gives SOUND_ON and "NO" gives SOUND_OFF. The
    /// combined flag stays false after only the earphone reply and turns true once the ringer has
    /// answered too.
    /// </summary>
    [Fact]
    public void EarphoneAndRingerOnlyYesMeansOnAndBothRepliesAreAwaited()
    {
        pOption.SetEarphone(string.Empty);
        Assert.Equal(COptionControl.E_SOUND.SOUND_ON, pOption.eEarphone);
        Assert.False(pOption.GetResponseEarphoneANDRingerMode());
        pOption.SetEarphone("yes");
        Assert.Equal(COptionControl.E_SOUND.SOUND_OFF, pOption.eEarphone);
        pOption.SetRingerMode("NO");
        Assert.Equal(COptionControl.E_SOUND.SOUND_OFF, pOption.eRingerMode);
        pOption.SetRingerMode("YES");
        Assert.Equal(COptionControl.E_SOUND.SOUND_ON, pOption.eRingerMode);
        Assert.True(pOption.GetResponseEarphoneANDRingerMode());
    }

    [Fact]
    public void SetLangReachesTheLanguageAndRelabelsTheMainScreen()
    {
        TestScreen pScreen = OpenMain();
        pOption.eLang = COptionControl.E_LANG.LANG_ENG;
        pOption.SetLang();
        Assert.Equal("en", pLang.GetLanguageString());
        Assert.Equal("Do you want to log out?", ((UILabel)pScreen.GetUI("txt_title")).text);
        Assert.Same(pScreen, CSingleton<CGlobalUI>.Instance.pMainUI);
    }

    [Fact]
    public void MessageCyclesAndAlarmAndAdsReachTheDevice()
    {
        // SetMessage flips the state on each call: the first call gives OFF and the second gives
        // ON again.
        pOption.SetMessage();
        Assert.Equal(COptionControl.E_MESSAGE.MESSAGE_OFF, pOption.eMessage);
        pOption.SetMessage();
        Assert.Equal(COptionControl.E_MESSAGE.MESSAGE_ON, pOption.eMessage);
        pOption.eAlaram = COptionControl.E_ALARM.ALARM_ON;
        pOption.SetAlarm();
        pOption.requestAd();
        pOption.requestAd2();
        pOption.requestAd3();
        // None of these calls is checked through a field; the log must hold exactly these four
        // entries in call order. The alarm entry joins with '|' the request name, the app's main
        // activity, two texts from the language table and the alarm flag, which C# prints as
        // "True".
        Assert.Equal(new[] { "requestAlarm|" + CDefine.APP_PACKAGE_NAME + ".MainActivity|" + pLang.GetText(10006052) + "|" + pLang.GetText(10006054) + "|True", "requestAd", "requestAd2", "requestAd3" },
            AndroidManager.Instance.lstRequest);
    }

    /// <summary>
    /// The first GetSelectVideoAds call picks unityAds and writes it to the account file. Replacing
    /// the file with a marker and asking again shows that an unchanged choice is returned without
    /// saving.
    /// </summary>
    [Fact]
    public void VideoAdChoiceIsSavedOnlyWhenItChanges()
    {
        Assert.True(pOption.CanSelectVideoAds());
        Assert.Equal(COptionControl.e_SelectVideoAds.unityAds, pOption.GetSelectVideoAds());
        Assert.Contains("videoads=unityAds", File.ReadAllLines(CFileControl.strAccountPath));
        File.WriteAllText(CFileControl.strAccountPath, "untouched");
        Assert.Equal(COptionControl.e_SelectVideoAds.unityAds, pOption.GetSelectVideoAds());
        Assert.Equal("untouched", File.ReadAllText(CFileControl.strAccountPath));
    }

    /// <summary>
    /// Every row is set before the popup exists, and then the popup is opened, destroyed and added
    /// again. The re-add must leave one popup clone under the UI root, not two, and must rebuild
    /// each row from the control's fields.
    /// </summary>
    [Fact]
    public void OptionPopupOpensOnceAndRestoresEveryRow()
    {
        pOption.eGraphic = COptionControl.E_GRAPHIC.GRAPHIC_LOW;
        pOption.eSound = COptionControl.E_SOUND.SOUND_OFF;
        pOption.eAlaram = COptionControl.E_ALARM.ALARM_ON;
        pOption.eControl = COptionControl.E_CONTROL.CONTROL_FIX;
        pOption.eVibrate = COptionControl.E_VIBRATE.VIBRATE_ON;
        pOption.eLang = COptionControl.E_LANG.LANG_ENG;
        TestScreen pScreen = OpenOption();
        pScreen.DestroyChildUI(CChildUI.EChildID.option);
        pScreen.AddChildUI(CChildUI.EChildID.option);
        EngineHost.Run(0.1f);
        Assert.Single(System.Array.FindAll(pScreen.m_goUIRoot.GetComponentsInChildren<Transform>(true), t => t.name == "demong_option_set(Clone)"));

        // Each name is the one box expected on in its row. The row prefix is the name minus its
        // last digit; the graphic row has three boxes and the others two. For example, GRAPHIC_LOW
        // must show graphic_Checkbox03 on and boxes 01 and 02 off.
        string[] aChecked = { "graphic_Checkbox03", "BGM_Checkbox02", "FXS_Checkbox01", "event_Checkbox01", "control_Checkbox01", "Vibration_Checkbox01" };
        foreach (string strChecked in aChecked)
        {
            string strRow = strChecked.Substring(0, strChecked.Length - 1);
            for (int i = 1; i <= (strRow == "graphic_Checkbox0" ? 3 : 2); i++)
            {
                Assert.True(pScreen.GetUICheckbox(strRow + i) == (strRow + i == strChecked), strRow + i);
            }
        }
        Assert.Equal("flag_USA", ((UISprite)pScreen.GetUI("flag")).spriteName);
        Assert.Equal(ResourceSwitcher.GetCurrentVersionName(), ((UILabel)pScreen.GetUI("txt_version")).text);

        // Closing must remove both the popup clone and the child registration within one short
        // step, with no engine exceptions.
        pScreen.Click("Btt_close");
        EngineHost.Step(0.01f);
        Assert.Null(pScreen.GetUI("demong_option_set(Clone)"));
        Assert.Null(pScreen.GetChildUI(CChildUI.EChildID.option));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// A click checks its own box, clears the rest of the row, applies the setting at once and
    /// saves it. Graphic box 1 gives the Good level, and FX box 2 mutes the screen and sends
    /// requestSetFX|false. BGM box 1, which is already on, stays on when clicked, so a click never
    /// leaves its row empty.
    /// </summary>
    [Fact]
    public void CheckboxClickSetsAppliesAndSavesAndNeverLeavesARowEmpty()
    {
        TestScreen pScreen = OpenOption();
        pScreen.Click("graphic_Checkbox01");
        pScreen.Click("FXS_Checkbox02");
        pScreen.Click("Vibration_Checkbox01");
        pScreen.Click("BGM_Checkbox01");
        EngineHost.Run(0.3f);
        Assert.True(pScreen.GetUICheckbox("graphic_Checkbox01"));
        Assert.False(pScreen.GetUICheckbox("graphic_Checkbox02"));
        Assert.True(pScreen.GetUICheckbox("BGM_Checkbox01"));
        Assert.False(pScreen.GetUICheckbox("BGM_Checkbox02"));
        Assert.Equal((int)QualityLevel.Good, QualitySettings.GetQualityLevel());
        Assert.True(pScreen.AllMuted(true));
        Assert.Contains("requestSetFX|false", AndroidManager.Instance.lstRequest);

        // The fields are set to other values before LoadAccount, so what it returns can only come
        // from the saved file. That gives high graphic, FX off and vibrate on as clicked, and
        // sound on as kept by BGM box 1.
        pOption.eGraphic = COptionControl.E_GRAPHIC.GRAPHIC_LOW;
        pOption.eFx = COptionControl.E_FX.FX_ON;
        pOption.eVibrate = COptionControl.E_VIBRATE.VIBRATE_OFF;
        Assert.True(new CFileControl().LoadAccount());
        Assert.Equal(COptionControl.E_GRAPHIC.GRAPHIC_HIGH, pOption.eGraphic);
        Assert.Equal(COptionControl.E_FX.FX_OFF, pOption.eFx);
        Assert.Equal(COptionControl.E_VIBRATE.VIBRATE_ON, pOption.eVibrate);
        Assert.Equal(COptionControl.E_SOUND.SOUND_ON, pOption.eSound);
    }

    /// <summary>
    /// Choosing the USA flag while another language is set switches to English, relabels the
    /// screen, changes the flag sprite, closes the flag popup and saves. LoadAccount then restores
    /// LANG_ENG over a forced KOR.
    /// </summary>
    [Fact]
    public void LanguagePopupSwitchesOnlyOnChangeAndCloses()
    {
        TestScreen.RegisterFlagSet();
        TestScreen pScreen = OpenOption();
        pScreen.Click("Btt_langage");
        Assert.True(pScreen.IsExistPopUIName("demong_Flag_set(Clone)_lang"));
        pScreen.Click("Btt_langage_USA_lang");
        EngineHost.Step(0.01f);
        Assert.Equal("en", pLang.GetLanguageString());
        Assert.Equal("Do you want to log out?", ((UILabel)pScreen.GetUI("txt_title")).text);
        Assert.Equal("flag_USA", ((UISprite)pScreen.GetUI("flag")).spriteName);
        Assert.Null(pScreen.GetUI("demong_Flag_set(Clone)_lang"));
        pOption.eLang = COptionControl.E_LANG.LANG_KOR;
        new CFileControl().LoadAccount();
        Assert.Equal(COptionControl.E_LANG.LANG_ENG, pOption.eLang);

        // eLang is back at ENG from the file, so clicking USA again counts as no change. The "ko"
        // string set through SetDefaultLang stays, and the label is not redone.
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_KOR, "ko");
        pScreen.Click("Btt_langage");
        pScreen.Click("Btt_langage_USA_lang");
        Assert.Equal("ko", pLang.GetLanguageString());
        Assert.Equal("Do you want to log out?", ((UILabel)pScreen.GetUI("txt_title")).text);

        // The flag popup's own close button removes only that popup; the option child under it
        // stays.
        pScreen.Click("Btt_langage");
        pScreen.Click("Btt_close_lang");
        EngineHost.Step(0.01f);
        Assert.False(pScreen.IsExistPopUIName("demong_Flag_set(Clone)_lang"));
        Assert.NotNull(pScreen.GetChildUI(CChildUI.EChildID.option));
        Assert.Empty(EngineHost.Exceptions);
    }
}

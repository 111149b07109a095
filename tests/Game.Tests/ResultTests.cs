/*
 * Drives the infinite-mode result screen through whole flows. A match's totals are put on the user
 * info, and the result scene is loaded through a registered builder that assembles the screen's
 * widgets. Frames are then stepped until the screen and the server have answered. Assertions read
 * both the client user info and the server's user record, as well as the AndroidManager request
 * log, the save file and open popups. Scene and popup registration happen per test in the
 * constructor, and Dispose puts back the video length that a test may change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using TapjoyUnity;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The infinite-mode result screen in its scene, against the server stand-in.</summary>
public class ResultTests : ServerTest
{
    /// <summary>
    /// Name of the last scene a registered builder ran; tests poll it to learn that a load
    /// happened.
    /// </summary>
    string strLoaded;
    CResultMuhanUI pScreen;
    UserRecord pRecord { get { return pServer.GetUser(USER_SEQ); } }
    CMapControl pMaps { get { return Control<CMapControl>(CControl.EControlID.CI_MAP_CONTROL); } }
    CGameMode pMode { get { return CSingleton<CClient>.Instance.pGameMode; } }
    static CState pState { get { return CSingleton<CState>.Instance; } }

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every one. It sets the game
    /// state to none and empties the request log. It also registers each popup prefab as a
    /// GameObject holding the label and button that the tests later read and click.
    /// </summary>
    public ResultTests()
    {
        pState.GameState = CState.E_GAME_STATES.GAME_STATE_NONE;
        AndroidManager.Instance.lstRequest.Clear();
        Scenes.Register();
        EngineHost.RegisterScene(CDefine.strSceneResult, BuildResult);
        foreach (var (strPopup, strLabel, strButton) in new[] { ("popup_Adpop_ruby", "ruby_num", "Btt_popup_Adpop"), ("popup_set_ok", "txt_popup", "Btt_ok") })
        {
            GameObject go = new GameObject(strPopup);
            TestScreen.Add<UILabel>(go.transform, strLabel);
            TestScreen.Button(go.transform, strButton);
            EngineHost.RegisterResource("Prefabs/UI/" + strPopup, go);
        }
    }

    /// <summary>
    /// Restores the 15 s video length that ClickVideo overrides, before the base class tears down.
    /// </summary>
    public override void Dispose()
    {
        Advertisement.fVideoSeconds = 15f;
        base.Dispose();
    }

    // The result scene as the host builds it, with the widgets its asset holds under the UI root.
    void BuildResult()
    {
        strLoaded = CDefine.strSceneResult;
        GameObject goUIRoot = new GameObject("UI Root");
        Transform tfAnchor = new GameObject("Anchor").transform;
        tfAnchor.parent = goUIRoot.transform;
        foreach (string s in "txt_exp_num txt_result04 txt_result06 gold_up_label exp_up_label Label_movie_ad_gold txt_Lv txt_Lv_up".Split(' '))
            TestScreen.Add<UILabel>(tfAnchor, s);
        foreach (string s in "uisprite_exp_bar uisprite_next_exp_bar".Split(' ')) TestScreen.Add<UISprite>(tfAnchor, s);
        // These widgets start at x -400, so a move made by the screen shows up, such as lv_image
        // reaching -232 on level up.
        foreach (string s in "round_txt new_record02 ui_gold_up ui_exp_up lv_image".Split(' '))
            TestScreen.Add<Transform>(tfAnchor, s).localPosition = new Vector3(-400f, 0f, 0f);
        foreach (string s in "Btt_movie_ad Btt_reward_back_home Btt_reward_onemore Btt_screenshot".Split(' ')) TestScreen.Button(tfAnchor, s);
        // Builds four item slots, 01 to 04, each with rune, material and etc sprites and a count
        // label.
        for (int i = 1; i <= 4; i++)
        {
            string n = "0" + i;
            Transform tfSlot = TestScreen.Add<Transform>(tfAnchor, "get_item_slot" + n);
            foreach (string s in "rune material etc".Split(' ')) TestScreen.Add<UISprite>(tfSlot, "get_item_" + s + n);
            TestScreen.Add<UILabel>(tfSlot, "get_item_num" + n);
        }
        // In Unity a component added to an inactive GameObject does not wake until the object is
        // activated. The screen therefore starts only after m_goUIRoot points at its widgets.
        GameObject goScreen = new GameObject("ResultMuhanUI");
        goScreen.SetActive(false);
        pScreen = goScreen.AddComponent<CResultMuhanUI>();
        pScreen.m_goUIRoot = goUIRoot;
        goScreen.SetActive(true);
    }

    /// <summary>
    /// A widget counts as shown only if it exists and is itself active.
    /// </summary>
    bool Shown(string s) { Component c = pScreen.GetUI(s); return c != null && c.gameObject.activeSelf; }
    string Text(string s) { return ((UILabel)pScreen.GetUI(s)).text; }
    float Fill(string s) { return ((UISprite)pScreen.GetUI(s)).fillAmount; }
    string Lang(int i) { return Control<CLanguageControl>(CControl.EControlID.CI_LANG_CONTROL).GetText(i); }
    void Click(string s) { pScreen.GetUI(s).gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); }

    // Frames of fDt until pDone (at most fMax game seconds
    // and 20 s of wall clock: web answers and videos take real time).
    void Until(Func<bool> pDone, float fMax = 10f, float fDt = 1f / 30f)
    {
        Stopwatch pWatch = Stopwatch.StartNew();
        // The loop stops at whichever comes first: done, fMax game seconds or 20 s of real time.
        // The final assert then fails the test if only a limit was reached. The 2 ms sleep each
        // frame gives background web and video work real time to progress.
        for (double dEnd = Time.time + fMax; !pDone() && Time.time < dEnd && pWatch.Elapsed.TotalSeconds < 20;)
        {
            Thread.Sleep(2);
            EngineHost.Step(fDt);
        }
        Assert.True(pDone());
    }

    // The clearmap and infinitymap answers applied, in little game time (as a near server would).
    void Answered(int iMap)
    {
        // Waits in steps of 1 ms for up to 1 game second, until the character has cleared the map
        // and the blocking popup_empty is gone.
        Until(() => pMaps.CheckStageClearCharacter(iMap) && !pScreen.IsExistPopUIName("popup_empty(Clone)"), 1f, 0.001f);
    }

    // The user's match totals as the match leaves them, then the result scene.
    void LoadResult(int iMap, int iExpBefore, int iExp, int iGold, int iRounds, bool bAnswered = true)
    {
        // The server record starts at iExpBefore while the player holds iExpBefore + iExp, so the
        // test can see what the clear adds. iRounds becomes the run's drop item count.
        pMode.iMapIndex = iMap;
        pMode.bWin = true;
        pRecord.dicCharacterExp[0] = iExpBefore;
        pUserInfo.GetMainPlayer().m_iExperience = iExpBefore + iExp;
        pUserInfo.m_iHunterExp = iExp;
        pUserInfo.m_iHunterGold = iGold;
        pUserInfo.m_iGetDropItemCount = iRounds;
        CWebManager pWeb = CSingletonMono<CWebManager>.newInstance;   // made by the scenes before, kept across loads
        Application.LoadLevel(CDefine.strSceneResult);
        // Runs one frame so the scene starts before any wait. With bAnswered false, the caller
        // does its own waiting, as in a refused clear.
        EngineHost.Step(1f / 30f);
        if (bAnswered) { Answered(iMap); }
    }

    void UntilButtons() { Until(() => Shown("Btt_reward_back_home")); }

    [Fact]
    public void WonInfiniteMatchFillsResultClearsOnServerAndOffersHomeOneMoreAndVideo()
    {
        // Plays the real in-game scene on map 10020. Every monster takes 1e5 damage each frame
        // until the match reaches the result state, for up to 40 game seconds.
        pMode.iMapIndex = 10020;
        Application.LoadLevel(CDefine.GAMEINGAME);
        Until(() => pState.EventState == CState.E_EVENT_STATES.ESTATE_INIT, 40f);
        CUnitManager pUnits = (CUnitManager)CSingletonMono<CGamePlay>.Instance.Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        Until(() =>
        {
            foreach (CUnit u in pUnits.Unit.FindAll(u => u.eUnitType == CUnit.e_UnitType.monster))
                pUnits.DamageProcess(pUnits.GetUserUnit(), u, Vector3.zero, 1e5f, false, CCollisionProcess.e_CollisionPart.BODY, 0f, 0f, 0);
            return pState.EventState == CState.E_EVENT_STATES.ESTATE_RESULT;
        }, 40f);
        pUserInfo.m_iGetDropItemCount = 35;     // the run's rounds: rewards of 10, 20, 30; none at 40
        int iExp = pUserInfo.m_iHunterExp, iGold = pUserInfo.m_iHunterGold;
        // The count of item 6001 the match dropped, or 0 if none. The clear adds 5 more, the count
        // shown in slot 03.
        int iDropped = pUserInfo.GetMainPlayer().GetDropItem().GetValueOrDefault(6001);
        Until(() => strLoaded == CDefine.strSceneResult);

        Assert.Equal(CState.E_GAME_STATES.GAME_STATE_RESULT, pState.GameState);
        // On its first frame the screen shows no button or item slot, and the bar starts empty at
        // 0%.
        Assert.False(Shown("Btt_reward_back_home") || Shown("Btt_reward_onemore") || Shown("Btt_movie_ad") || Shown("get_item_slot01"));
        EngineHost.Step(1f / 30f);
        Assert.Equal(0f, Fill("uisprite_exp_bar"));
        Assert.Equal("0%", Text("txt_exp_num"));
        Assert.Equal("icon_rune_fire", ((UISprite)pScreen.GetUI("get_item_rune01")).spriteName);
        Assert.Equal("icon_mat_iron", ((UISprite)pScreen.GetUI("get_item_material02")).spriteName);
        Assert.Equal("5", Text("get_item_num03"));

        // After the answers, the server record holds the clear, the user's gold and exp, item
        // 4001, the extra 5 of 6001 and 35 as the round count. The client mirrors the gold and
        // 6001 and shows the new-record mark.
        Answered(10020);
        ClearRecord pClear = pRecord.dicClear[(0, 10020)];
        Assert.True(pClear.bCleared);
        Assert.Equal(iGold, pRecord.iGold);
        Assert.Equal(iExp, pRecord.dicCharacterExp[0]);
        Assert.Equal(1, pRecord.dicItem[4001]);
        Assert.Equal(iDropped + 5, pRecord.dicItem[6001]);
        Assert.Equal(35, pClear.iInfinityRound);
        Assert.Equal(iDropped + 5, pUserInfo.dicItem[6001]);
        Assert.Equal(iGold, pUserInfo.iGold);
        Assert.True(Shown("new_record02"));

        UntilButtons();
        // With 100 exp per level here, 30 exp gives a next bar of 0.3.
        Assert.True(Fill("uisprite_exp_bar") >= iExp / 100f);    // exactly: BarEndsOnTheExperienceHad
        Assert.Equal(iExp / 100f, Fill("uisprite_next_exp_bar"), 3);
        // 35 rounds earn three slots, so slot 04 stays hidden.
        Assert.True(Shown("get_item_slot03") && !Shown("get_item_slot04"));
        Assert.Equal("+ " + iExp, Text("txt_result04"));
        Assert.True(Shown("Btt_reward_onemore") && Shown("Btt_movie_ad") && Text("Label_movie_ad_gold") == "+300");
        Click("Btt_reward_back_home");
        Until(() => CSingletonMono<CMainUI>.Instance != null, 1f);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Going home creates the main screen, which turns a Tapjoy award into cash. The 300 must reach
    /// the user info, the server record and the save file within 15 game seconds. The main screen
    /// must also carry no background shader component, with the background using Mobile/Diffuse.
    /// </summary>
    [Fact]
    public void HomeBringsUpTheMainScreenWhereTheTapjoyBalanceBecomesCash()
    {
        LoadResult(10020, 0, 30, 0, 0);
        UntilButtons();
        Click("Btt_reward_back_home");
        Until(() => CSingletonMono<CMainUI>.Instance != null, 1f);
        Tapjoy.AwardCurrency(300);
        Until(() => pUserInfo.iCash == 300, 15f);
        Assert.Equal(300, pRecord.iCash);
        Assert.Contains("cash=300", System.IO.File.ReadAllLines(CFileControl.strSavePath));
        Assert.Null(CSingletonMono<CMainUI>.Instance.GetComponent<CSetBackGroundShader>());
        Assert.Equal("Mobile/Diffuse", GameObject.Find("BackGround").GetComponent<MeshRenderer>().materials[0].shader.name);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Refuse code 2 makes the server reject the clear, so nothing is cleared on either side and no
    /// infinitymap request follows. The match gold of 40 is still added locally to the 7 already
    /// held, giving 47.
    /// </summary>
    [Fact]
    public void RefusedClearMapAppliesNothingAndSendsNoInfinityMap()
    {
        pRecord.iRefuseCode = 2;
        pUserInfo.iGold = 7;
        LoadResult(10020, 0, 30, 40, 12, false);
        Until(() => !pScreen.IsExistPopUIName("popup_empty(Clone)"), 1f, 0.001f);
        EngineHost.Run(0.5f);
        Assert.False(pMaps.CheckStageClearCharacter(10020));
        Assert.Empty(pRecord.dicClear);
        Assert.Equal(47, pUserInfo.iGold);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// A 50% gold boost and a 100% exp boost are active for an hour, so 40 gold becomes 60 and 30
    /// exp becomes 60 on the server. The up badges show the percentages, and with 0 rounds neither
    /// the round text nor any item slot appears.
    /// </summary>
    [Fact]
    public void LiveBoostsRaiseTheGoldAndExpSentAndShowTheirShare()
    {
        foreach (var (eType, fValue) in new[] { (stLiveItem.e_LiveType.goldup, 0.5f), (stLiveItem.e_LiveType.expup, 1f) })
        {
            stLiveItem s = new stLiveItem { eLiveType = eType, fItemValue = fValue, dtServerDate = DateTime.Now, dtEndDate = DateTime.Now.AddHours(1) };
            s.Init();
            pUserInfo.lstLiveItem.Add(s);
        }
        LoadResult(10020, 0, 30, 40, 0);
        Assert.Equal(60, pRecord.iGold);
        Assert.Equal(60, pRecord.dicCharacterExp[0]);
        Assert.True(Shown("ui_gold_up") && Shown("ui_exp_up"));
        Assert.Equal("+ 50% UP|+ 100% UP", Text("gold_up_label") + "|" + Text("exp_up_label"));
        Assert.False(Shown("round_txt") || Shown("get_item_slot01"));
    }

    /// <summary>
    /// Adding 200 exp to 4000 crosses from level 9 into level 10. The first bar stops at 0.9, the
    /// next bar fills, and the level-10 leaderboard request is sent. The level label and a floating
    /// level-up label show until the buttons appear; by then the next bar reads 100/1200 and the
    /// badge slides to -232.
    /// </summary>
    [Fact]
    public void LevelUpCountsTheNewLevelMovesItsBadgeAndReportsIt()
    {
        pUserInfo.m_bCompleteAchieve = true;
        LoadResult(10020, 4000, 200, 0, 0);      // 900/1000 of level 9, then 100/1200 of level 10
        Assert.Equal(0.9f, Fill("uisprite_exp_bar"), 3);
        Assert.Equal(1f, Fill("uisprite_next_exp_bar"));
        Assert.Equal(10, pUserInfo.GetMainPlayer().m_byLevel);
        Assert.Contains("BranodorLoginSdk_CallRegisterLeaderboards|lb_shura_level|10", AndroidManager.Instance.lstRequest);
        Until(() => Text("txt_Lv") != "");
        Assert.True(Text("txt_Lv") == "레벨. 10" && GameObject.Find("txt_Lv_up(Clone)") != null);
        UntilButtons();
        Assert.Null(GameObject.Find("txt_Lv_up(Clone)"));
        Assert.Equal(100f / 1200f, Fill("uisprite_next_exp_bar"), 3);
        Assert.Equal("10", Text("txt_result06"));      // counted up from 9
        Until(() => pScreen.GetUI("lv_image").transform.localPosition.x == -232f, 3f);
    }

    /// <summary>
    /// A touch 2.3 game seconds in, while the bar still runs, sets time scale 5. The scale returns
    /// to 1 when the buttons appear.
    /// </summary>
    [Fact]
    public void TouchDuringTheBarRunsItFiveTimesFasterUntilItEnds()
    {
        LoadResult(10020, 0, 30, 0, 0);
        Until(() => Time.time > 2.3f);
        EngineHost.PressKey(KeyCode.Mouse0);
        EngineHost.Step(1f / 30f);
        Assert.Equal(5f, Time.timeScale);
        UntilButtons();
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Even when sped up from 2.25 s, the bar ends on exactly 30/100 = 0.3, with no overshoot from
    /// the larger steps.
    /// </summary>
    [Fact]
    public void BarEndsOnTheExperienceHadEvenSpedUp()
    {
        LoadResult(10020, 0, 30, 0, 0);
        Until(() => Time.time > 2.25f);
        EngineHost.PressKey(KeyCode.Mouse0);
        UntilButtons();
        Assert.Equal(0.3f, Fill("uisprite_exp_bar"), 3);
    }

    /// <summary>
    /// One more shows unless the map is the locked map 2, and the video button shows in none of
    /// these cases.
    /// </summary>
    [Theory]
    [InlineData(2, false, false)]       // hidden map, locked: no one more; 10020 not cleared: no video
    [InlineData(2, true, false)]        // hidden map opened by map 1's clear
    [InlineData(10020, false, true)]    // the next ad not yet allowed
    public void OneMoreAndVideoFollowTheMapAndTheAdTime(int iMap, bool bOpened, bool bAdLater)
    {
        if (bOpened) { pMaps.SetClearMap(new stClearMapInfo { m_iMapIndex = 1, m_bMapClear = true }); }
        // Sets the next ad time five minutes past now, so the ad must still wait.
        if (bAdLater) { pUserInfo.InitAdTime(DateTime.Now.AddMinutes(5), DateTime.Now); }
        LoadResult(iMap, 0, 30, 0, 0);
        UntilButtons();
        Assert.Equal(iMap != 2 || bOpened, Shown("Btt_reward_onemore"));
        Assert.False(Shown("Btt_movie_ad"));
    }

    /// <summary>
    /// Registering the in-game scene as an empty builder lets the click be seen without playing a
    /// match. One more keeps map 10020 and the infinity type, and zeros the run's rounds and hunter
    /// exp.
    /// </summary>
    [Fact]
    public void OneMoreRestartsTheSameMapAfresh()
    {
        EngineHost.RegisterScene(CDefine.GAMEINGAME, () => strLoaded = CDefine.GAMEINGAME);
        LoadResult(10020, 0, 30, 0, 12);
        UntilButtons();
        Click("Btt_reward_onemore");
        Until(() => strLoaded == CDefine.GAMEINGAME, 1f);
        Assert.Equal(10020, pMode.iMapIndex);
        Assert.Equal(stMapInfo.e_Type.infinity, pMode.eMapType);
        Assert.Equal(0, pUserInfo.m_iGetDropItemCount + pUserInfo.m_iHunterExp);
    }

    /// <summary>
    /// The server record equips skills 9004 to 9006 in slots 0 to 2. After one more starts a real
    /// match, keys 1 to 3 must cast them in slot order, each one waited out before the next.
    /// </summary>
    [Fact]
    public void SkillsTheRecordEquipsAreTheNextMatchsSlots()
    {
        for (int i = 0; i < 3; i++) { pRecord.dicSkill[(0, 9004 + i)] = new SkillRecord { iLevel = 1, iSlot = i, bEquipped = true }; }
        LoadResult(10020, 0, 30, 0, 0);
        UntilButtons();
        Click("Btt_reward_onemore");
        Until(() => pState.EventState == CState.E_EVENT_STATES.ESTATE_PLAYING, 40f);
        CUnitManager pUnits = (CUnitManager)CSingletonMono<CGamePlay>.Instance.Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        CPlayerInfo pPlayer = pUnits.GetUserUnit().pPlayerInfo;
        foreach (KeyCode eKey in new[] { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3 })
        {
            pUnits.Unit.ForEach(u => u.pUnitInfo.fHP = 1e6f);      // the match goes on
            EngineHost.PressKey(eKey);
            EngineHost.Step(1f / 30f);
            Assert.Equal(9004 + (eKey - KeyCode.Alpha1), pPlayer.pActiveSkill.clsInfo.iIndex);
            Until(() => pPlayer.pActiveSkill == null);
        }
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Sets how long the video plays, reaches the result buttons and clicks the video button.
    /// popup_empty must then be up while the video runs.
    /// </summary>
    void ClickVideo(float fSeconds)
    {
        Advertisement.fVideoSeconds = fSeconds;
        LoadResult(10020, 0, 30, 0, 0);
        UntilButtons();
        Click("Btt_movie_ad");
        Assert.True(pScreen.IsExistPopUIName("popup_empty(Clone)"));
    }

    /// <summary>
    /// A 13.1 s video passes the 13 s threshold. The server counts a watch and grants 300 gold, the
    /// reward popup replaces popup_empty, the video button hides and the next ad waits about 300 s.
    /// Escape closes the reward popup, and Escape is then checked again on the screenshot popup.
    /// </summary>
    [Fact]
    public void VideoOver13sSendsAdmovieShowsTheRewardPopupAndEscapeClosesIt()
    {
        ClickVideo(13.1f);
        Until(() => pScreen.IsExistPopUIName("popup_Adpop_ruby(Clone)adpop"), 1000f);
        Assert.Equal(1, pRecord.iAdWatchCount);
        Assert.Equal(300, pRecord.iGold);        // 300 + 100 a hunter rank
        Assert.Equal(300, pUserInfo.iGold);
        Assert.Equal("300 " + Lang(10008566), Text("ruby_numadpop"));
        Assert.False(pScreen.IsExistPopUIName("popup_empty(Clone)"));
        Assert.False(Shown("Btt_movie_ad"));
        Assert.InRange(pUserInfo.LimitAdTime(), 290, 300);
        Assert.Contains("requestAd", AndroidManager.Instance.lstRequest);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step(1f / 30f);
        Assert.False(pScreen.IsExistPopUIName("popup_Adpop_ruby(Clone)adpop"));
        EngineHost.Step(1f / 30f);       // the key up
        Click("Btt_screenshot");
        Assert.True(pScreen.IsExistPopUIName("popup_ScreenShot(Clone)"));
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step(1f / 30f);
        Assert.False(pScreen.IsExistPopUIName("popup_ScreenShot(Clone)"));
    }

    /// <summary>
    /// A 0.05 s video ends below the threshold: no watch is counted, no gold is given and the video
    /// button stays.
    /// </summary>
    [Fact]
    public void VideoShorterThan13sGivesNothing()
    {
        ClickVideo(0.05f);
        Until(() => !pScreen.IsExistPopUIName("popup_empty(Clone)"), 100f);
        EngineHost.Run(1f);
        Assert.Equal(0, pRecord.iAdWatchCount);
        Assert.Equal(0, pUserInfo.iGold);
        Assert.True(Shown("Btt_movie_ad"));
    }

    // The server refuses (next watch not yet come) a video the screen counts as long: its start
    // time set back, the one real 13 s wait being spent above.
    void RefusedVideo()
    {
        // Puts the server's next allowed watch five minutes ahead, so the reward is refused.
        pRecord.dtNextAdWatch = DateTime.Now.AddMinutes(5);
        ClickVideo(0.05f);
        // Moving the start time 14 s back puts it a second past the 13 s threshold.
        typeof(CResultMuhanUI).GetField("m_dtAdMovieStartTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(pScreen, DateTime.Now.AddSeconds(-14));
        Until(() => pScreen.IsExistPopUIName("popup_set_ok(Clone)"), 100f);
    }

    [Fact]
    public void RefusedVideoRewardShowsTheErrorAndGivesNothing()
    {
        RefusedVideo();
        Assert.Equal(Lang(10006028), Text("txt_popup"));
        Assert.Equal(0, pUserInfo.iGold);
        Assert.Equal(0, pRecord.iAdWatchCount);
        Click("Btt_ok");
        Assert.False(pScreen.IsExistPopUIName("popup_set_ok(Clone)"));
    }

    /// <summary>
    /// After OK, no popup_empty is left open to block the screen.
    /// </summary>
    [Fact]
    public void RefusedVideoLeavesNoBlockingPopup()
    {
        RefusedVideo();
        Click("Btt_ok");
        Assert.False(pScreen.IsExistPopUIName("popup_empty(Clone)"));
    }
}

/*
 * Plays whole matches through the test host. LoadMatch registers the scenes and the popup prefab,
 * loads the in-game scene, adds HUD widgets to CGamePlayUI, then steps frames until CState reaches
 * the wanted event state. Frame, Until and Click advance one frame at 30 frames a second, so every
 * assertion sees what the game loop reached rather than an immediate result. Managers are fetched
 * through CGamePlay on each access, because each match builds new ones. The tests cover win, loss
 * and continue flows, the sound manager and its pool, timed triggers, and background and shader
 * handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using EState = CState.E_EVENT_STATES;
using EID = CManager.EManagerID;

/// <summary>The match as the host joins it; HUD widgets and popup buttons added as assets would.</summary>
public class MatchTests : ServerTest
{
    /// <summary>
    /// Set by the result scene's load callback, so a test can tell when the match has handed over
    /// to it.
    /// </summary>
    bool bResultLoaded;
    /// <summary>
    /// The match's UI, found once the scene is built; GetUI and Click go through it.
    /// </summary>
    CGamePlayUI pUI;

    /// <summary>
    /// Casts whatever manager is registered under eID; asking for the wrong type throws.
    /// </summary>
    T Manager<T>(EID eID) where T : CManager { return (T)CSingletonMono<CGamePlay>.Instance.Manager(eID); }
    CUnitManager pUnits { get { return Manager<CUnitManager>(EID.MI_UNIT_MANAGER); } }
    CSoundControl pSound { get { return Control<CSoundControl>(CControl.EControlID.CI_SOUND_CONTROL); } }
    CUnit pUser { get { return pUnits.GetUserUnit(); } }
    /// <summary>
    /// Static because it reads the CState singleton rather than anything owned by the test.
    /// </summary>
    static EState eState { get { return CSingleton<CState>.Instance.EventState; } }

    // CState outlives the scene: wait for this match's INIT before later states.
    void LoadMatch(EState eUntil)
    {
        // The result scene only sets a flag, so leaving the match can be seen without building
        // that scene.
        Scenes.Register();
        EngineHost.RegisterScene(CDefine.strSceneResult, () => bResultLoaded = true);
        EngineHost.RegisterScene(CDefine.GAMEINGAME, () =>
        {
            // HUD children get the names the UI code looks up, and AddDynamicUI places them under
            // its "Anchor" root.
            Scenes.BuildGamePlay();
            pUI = (CGamePlayUI)UnityEngine.Object.FindObjectOfType(typeof(CGamePlayUI));
            GameObject goHud = new GameObject("hud");
            TestScreen.Add<UISprite>(goHud.transform, "hp_bar");
            TestScreen.Add<UILabel>(goHud.transform, "hp_bar_txt");
            new GameObject("team_hp_bar").transform.parent = goHud.transform;
            TestScreen.Button(goHud.transform, "Btt_search");
            pUI.AddDynamicUI(goHud.transform, "Anchor", string.Empty);
        });
        // The continue popup is registered under the resource path the game loads it from.
        GameObject goPopup = new GameObject("popup_set_ok_no");
        TestScreen.Add<UILabel>(goPopup.transform, "txt_popup");
        TestScreen.Button(goPopup.transform, "Btt_ok");
        TestScreen.Button(goPopup.transform, "Btt_no");
        EngineHost.RegisterResource("Prefabs/UI/popup_set_ok_no", goPopup);
        Application.LoadLevel(CDefine.GAMEINGAME);
        Frame();
        Until(EState.ESTATE_INIT);
        if (eUntil != EState.ESTATE_INIT) { Until(eUntil); }
    }

    static void Frame() { EngineHost.Step(1f / 30f); }

    static void Until(EState eWanted) { Until(() => eState == eWanted, 40f); }

    static void Until(Func<bool> pDone, float fMax = 10f)
    {
        // Polls once per frame for up to fMax seconds of game time, for example 1200 frames for 40
        // seconds; the final assert turns a timeout into a failure instead of an endless loop.
        for (float f = 0f; !pDone() && f < fMax; f += 1f / 30f) { Frame(); }
        Assert.True(pDone());
    }

    void Click(string strButton)
    {
        // Delivers OnClick the way the UI system would, without requiring a receiver; the frame
        // lets the click's effects run.
        pUI.GetUI(strButton).gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frame();
    }

    void KillUser()
    {
        // Waits until a monster exists to act as the attacker.
        Until(() => pUnits.Unit.Count > 1);
        // Damage far above the user's HP kills in one call.
        pUnits.DamageProcess(pUnits.Unit.Find(u => u.eUnitType == CUnit.e_UnitType.monster), pUser, Vector3.zero, 100000f, true, CCollisionProcess.e_CollisionPart.BODY, 0f, 0f, 0);
    }

    CSoundManager pSoundManager { get { return Manager<CSoundManager>(EID.MI_SOUND_MANAGER); } }
    CTriggerManager pTriggers { get { return Manager<CTriggerManager>(EID.MI_TRIGGER_MANAGER); } }
    COptionControl pOption { get { return Control<COptionControl>(CControl.EControlID.CI_OPTION_CONTROL); } }

    static Material AddRenderer(GameObject go, string strShader)
    {
        MeshRenderer pRenderer = go.AddComponent<MeshRenderer>();
        // Reading materials gives the renderer its own copy, and that copy is the material whose
        // shader the test then watches.
        pRenderer.sharedMaterial = new Material(Shader.Find(strShader));
        return pRenderer.materials[0];
    }

    bool Has2DUI(CUIManager pUIManager, string strName)
    {
        // Spawned 2D UI carries the "(Clone)" suffix that Unity gives instantiated objects.
        return pUIManager.lst2DInGameUI.Exists(go => go.name == strName + "(Clone)");
    }

    [Fact]
    public void MatchBuildsTheUserPlaysAndIsWonAfterTheLastWave()
    {
        LoadMatch(EState.ESTATE_INIT);
        // The user unit does not exist until the intro state.
        Assert.Null(pUser);
        Until(EState.ESTATE_INTRO);
        // The user is built with 300 HP and 20 attack, and the HUD label shows the HP.
        Assert.Equal(300f, pUser.pUnitInfo.fHP);
        Assert.Equal(20f, pUser.pPlayerInfo.fAttack);
        Assert.Equal("300/300", ((UILabel)pUI.GetUI("hp_bar_txt")).text);
        Assert.False(pUI.GetUI("team_hp_bar").gameObject.activeSelf);
        Assert.Single(pUnits.Unit);
        CSoldierCamera pCamera = Manager<CCameraManager>(EID.MI_CAMERA_MANAGER).pSoldierCamera;
        Assert.Same(GameObject.Find("CameraTarget").transform, pCamera.target);
        Assert.Same(pUser.pVisual.pTransform, pCamera.soldier);
        Assert.True(pSound.IsPlaying("voice_shura_start"));
        Assert.False(pUI.GetUI("Btt_search").gameObject.activeSelf);

        Until(EState.ESTATE_PLAYING);
        CMapManager pMap = Manager<CMapManager>(EID.MI_MAP_MANAGER);
        CUIManager pUIManager = Manager<CUIManager>(EID.MI_UI_MANAGER);
        // Each frame kills every monster present until the match reaches RESULT; new waves keep
        // spawning, so this runs to the last wave, where iWave is iWaveCount - 1.
        Until(() =>
        {
            foreach (CUnit pMonster in pUnits.Unit.FindAll(u => u.eUnitType == CUnit.e_UnitType.monster))
                pUnits.DamageProcess(pUser, pMonster, Vector3.zero, 1e5f, false, CCollisionProcess.e_CollisionPart.BODY, 0f, 0f, 0);
            return eState == EState.ESTATE_RESULT;
        });
        Assert.Equal(pMap.iWaveCount - 1, pMap.iWave);
        Assert.True(CSingleton<CClient>.Instance.pGameMode.bWin);
        Assert.Equal(CAnimatorController.e_State.AnimSuccess, pUser.GetNextAnimState());
        Assert.True(pSound.IsPlaying("fx_ui_success"));

        Until(EState.ESTATE_END_GAME);
        // The clear popup must appear while the result scene is not yet loaded.
        Until(() => Has2DUI(pUIManager, "stage_clear_set"));
        Assert.False(bResultLoaded);
        Until(() => bResultLoaded);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LossWithContinueAndCashOffersPopupWhoseOkRevives()
    {
        // 5 cash is enough for one continue.
        pUserInfo.iCash = 5;
        LoadMatch(EState.ESTATE_PLAYING);
        KillUser();
        Until(EState.ESTATE_CONTINUE);
        Assert.True(pUI.IsExistPopUIName("popup_set_ok_no(Clone)"));

        // OK must spend iContinueCash, use up the continue count, revive the user at full HP and
        // return play to PLAYING.
        Click("Btt_ok");
        Assert.Equal(EState.ESTATE_PLAYING, eState);
        Assert.False(pUI.IsExistPopUIName("popup_set_ok_no(Clone)"));
        Assert.Equal(5 - CGamePlayUI.iContinueCash, pUserInfo.iCash);
        Assert.Equal(0, CSingleton<CClient>.Instance.pGameMode.btContinue);
        Assert.False(pUser.pUnitInfo.bDied);
        Assert.Equal(pUser.pUnitInfo.fMaxHP, pUser.pUnitInfo.fHP);
    }

    [Fact]
    public void MonstersActAgainAfterAContinue()
    {
        pUserInfo.iCash = 5;
        LoadMatch(EState.ESTATE_PLAYING);
        KillUser();
        Until(EState.ESTATE_CONTINUE);
        Click("Btt_ok");
        // No unit may stay stopped after the revive.
        Assert.True(pUnits.Unit.TrueForAll(u => !u.pUnitInfo.bIsStop));
    }

    [Theory]
    [InlineData(5)]
    [InlineData(0)]
    public void LossGivenUpOrWithoutCashFailsAndEnds(int iCash)
    {
        // With 5 cash the continue offer appears and No is chosen; with 0 the offer is skipped and
        // the match goes straight to failure.
        pUserInfo.iCash = iCash;
        LoadMatch(EState.ESTATE_PLAYING);
        CUIManager pUIManager = Manager<CUIManager>(EID.MI_UI_MANAGER);
        KillUser();
        Until(EState.ESTATE_RESULT);
        if (iCash > 0)
        {
            Until(EState.ESTATE_CONTINUE);
            // While the continue is offered, no 2D in-game UI is shown.
            Assert.Empty(pUIManager.lst2DInGameUI);
            Click("Btt_no");
            Until(EState.ESTATE_RESULT);
        }
        Until(() => Has2DUI(pUIManager, "stage_fail_set"), 1f);
        // On failure the background colour turns gray, and the continue popup must not remain.
        Assert.Equal(Color.gray, CSingletonMono<CGamePlay>.Instance.colBack);
        Assert.False(pUI.IsExistPopUIName("popup_set_ok_no(Clone)"));
        Until(EState.ESTATE_END_GAME);
        Until(() => bResultLoaded);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SoundManagerPlaysKeysAndMotionsNotEmptyKeysNorWithFxOff()
    {
        LoadMatch(EState.ESTATE_INIT);
        pSoundManager.Play("fx_key");
        Assert.True(pSound.IsPlaying("fx_key"));
        Transform tfSources = GameObject.Find("SoundControl").transform;
        // The number of sound sources is the baseline: empty keys, null, and the motion calls
        // below must not add any source.
        int iSources = tfSources.childCount;
        pSoundManager.Play("");
        pSoundManager.AddPlay(null);
        pSoundManager.PlayMotionSound(0, "");
        pSoundManager.PlayMotionSoundAtState(102, CAnimatorController.e_State.Attack);
        Assert.Equal(iSources, tfSources.childCount);

        // Unit 101's attack sound and unit 1's die voice both play.
        pSoundManager.PlayMotionSoundAtState(101, CAnimatorController.e_State.Attack);
        pSoundManager.PlayMotionSoundAtState(1, CAnimatorController.e_State.Die);
        Assert.True(pSound.IsPlaying("fx_slime_attack"));
        Assert.True(pSound.IsPlaying("voice_player_die"));

        EngineHost.Run(1.5f);
        // With FX off, neither Play, AddPlay nor a motion sound may start a clip.
        pOption.eFx = COptionControl.E_FX.FX_OFF;
        pOption.SetFX();
        pSoundManager.Play("fx_key");
        pSoundManager.AddPlay("fx_key");
        pSoundManager.PlayMotionSoundAtState(101, CAnimatorController.e_State.Attack);
        Assert.False(pSound.IsPlaying("fx_key"));
        Assert.False(pSound.IsPlaying("fx_slime_attack"));
    }

    [Fact]
    public void UserMotionPlaysPlayerMotionSound()
    {
        LoadMatch(EState.ESTATE_PLAYING);
        KillUser();
        Frame();
        Assert.True(pSound.IsPlaying("voice_player_die"));
    }

    [Fact]
    public void AddPlayPoolsOverlapsAndFreesAfterTheClip()
    {
        // Every clip lasts 2 seconds in this test.
        EngineHost.AudioClipLength = 2f;
        LoadMatch(EState.ESTATE_INIT);
        Transform tfPool = GameObject.Find("AudioSource").transform;
        // Two calls in one frame share a single pooled source. A call a second later, while that
        // clip plays, adds a second source. Once the first clip has ended, further calls keep the
        // pool at two.
        pSoundManager.AddPlay("fx_hit");
        pSoundManager.AddPlay("fx_hit");
        Assert.Equal(1, tfPool.childCount);
        Assert.True(pSound.IsPlaying("fx_hit") && tfPool.GetChild(0).GetComponent<AudioSource>().isPlaying);
        EngineHost.Run(1f);
        pSoundManager.AddPlay("fx_hit");
        Assert.Equal(2, tfPool.childCount);
        EngineHost.Run(1.2f);
        Assert.True(tfPool.GetChild(1).GetComponent<AudioSource>().isPlaying);
        pSoundManager.AddPlay("fx_hit");
        pSoundManager.AddPlay("fx_hit");
        Assert.Equal(2, tfPool.childCount);
    }

    [Fact]
    public void AttackUpTriggerRaisesAttackForItsDuration()
    {
        LoadMatch(EState.ESTATE_INTRO);
        // The trigger starts 0.5 seconds from now: attack is 20 before, 30 while it runs, and 20
        // again once it has ended.
        pTriggers.CreateTrigger(new CTriggerAttackUp(Time.time + 0.5f, 1f, 0.5f));
        EngineHost.Run(0.3f);
        Assert.Equal(20f, pUser.pPlayerInfo.fAttack);
        EngineHost.Run(0.5f);
        Assert.Equal(30f, pUser.pPlayerInfo.fAttack);
        CUnit pMonster = pUnits.CreateMonster(0, 0, 101, "regen01", Vector3.one);
        // 0 damage is passed in, yet the monster ends at 10 HP, so the user's raised attack is
        // what gets applied.
        pUnits.DamageProcess(pUser, pMonster, Vector3.zero, 0f, false, CCollisionProcess.e_CollisionPart.BODY, 0f, 0f, 0);
        Assert.Equal(10f, pMonster.pUnitInfo.fHP);
        EngineHost.Run(1f);
        Assert.Equal(20f, pUser.pPlayerInfo.fAttack);
    }

    [Fact]
    public void VibrateTriggerReachesDeviceUnlessOff()
    {
        LoadMatch(EState.ESTATE_INIT);
        List<string> lstRequest = AndroidManager.Instance.lstRequest;
        pOption.eVibrate = COptionControl.E_VIBRATE.VIBRATE_ON;
        // The vibrate request reaches the device only once its start, 0.2 seconds on, has passed.
        pTriggers.CreateTrigger(new CTriggerVibrate(Time.time + 0.2f, 0f, 300));
        EngineHost.Step(0.1f);
        Assert.DoesNotContain("requestVibrate|300", lstRequest);
        EngineHost.Step(0.1f);
        Assert.Contains("requestVibrate|300", lstRequest);

        pOption.eVibrate = COptionControl.E_VIBRATE.VIBRATE_OFF;
        // With vibration off, the request never reaches the device.
        pTriggers.CreateTrigger(new CTriggerVibrate(Time.time, 0f, 200));
        EngineHost.Step(0.1f);
        Assert.DoesNotContain("requestVibrate|200", lstRequest);
    }

    [Fact]
    public void TriggersRevertBackgroundRemoveUnitRestoreShader()
    {
        LoadMatch(EState.ESTATE_PLAYING);
        Until(() => pUnits.Unit.Count > 1);
        CUnit pMonster = pUnits.Unit.Find(u => u.eUnitType == CUnit.e_UnitType.monster);
        // Ground and body materials are the renderers' own copies, so their shader names can be
        // checked directly.
        Material pGround = Manager<CMapManager>(EID.MI_MAP_MANAGER).lstBackGround[0].materials[0];
        Material pBody = AddRenderer(pUser.pVisual.pGameObject, "Mobile/Skin");
        // The body is switched to Custom/Hit first, so the restore trigger has something to undo.
        Manager<CVisualManager>(EID.MI_VISUAL_MANAGER).ChangeShader(pUser.pVisual.sVisualIndex, "Custom/Hit");
        float fNow = Time.time;
        // Black starts now; revert, removal and restore are due at +0.5, so they are checked at
        // 0.3 (not yet) and 0.6 (done).
        pTriggers.CreateTrigger(new CTriggerBackGroundShaderBlack(fNow, 0f, "Custom/Black"));
        pTriggers.CreateTrigger(new CTriggerBackGroundShaderRevert(fNow + 0.5f, 0f));
        pTriggers.CreateTrigger(new CTriggerRemoveUnit(fNow + 0.5f, 0f, pMonster.iIndex));
        pTriggers.CreateTrigger(new CTriggerRestoreShader(fNow + 0.5f, 0f, pUser.pVisual.sVisualIndex));
        EngineHost.Run(0.3f);
        Assert.Equal("Custom/Black", pGround.shader.name);
        Assert.Same(pMonster, pUnits.GetUnit(pMonster.iIndex));
        Assert.Equal("Custom/Hit", pBody.shader.name);
        EngineHost.Run(0.3f);
        Assert.Equal("Mobile/Diffuse", pGround.shader.name);
        Assert.Null(pUnits.GetUnit(pMonster.iIndex));
        Assert.Equal("Mobile/Skin", pBody.shader.name);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EmptyHookTriggersRunTheirTiming()
    {
        LoadMatch(EState.ESTATE_INIT);
        float fStart = Time.time + 0.5f;
        // Triggers with no effect of their own still keep time: they start at +0.5, stay listed
        // while active, and are removed after their 0.5 s duration.
        CTrigger[] aTrigger = { new CTriggerUnitType(fStart, 0.5f, 1, 2), new CTriggerAnimSubTypeChange(fStart, 0.5f, 1, 2), new CTriggerAnimSubType2Change(fStart, 0.5f, 1, 2) };
        foreach (CTrigger pTrigger in aTrigger) { pTriggers.CreateTrigger(pTrigger); }
        EngineHost.Run(0.3f);
        Assert.All(aTrigger, p => Assert.False(p.bStart));
        EngineHost.Run(0.5f);
        Assert.All(aTrigger, p => Assert.True(p.bStart && pTriggers.lstTrigger.Contains(p)));
        EngineHost.Run(0.5f);
        Assert.All(aTrigger, p => Assert.DoesNotContain(p, pTriggers.lstTrigger));
    }

    [Fact]
    public void SetBackGroundShaderSwapsHandsOnAndGoes()
    {
        LoadMatch(EState.ESTATE_INIT);
        GameObject goBackGround = GameObject.Find("BackGround");
        // lstBackGround holds every renderer under BackGround, including inactive ones.
        // CSetBackGroundShader must already have set Mobile/Diffuse and removed itself.
        Assert.Equal(goBackGround.GetComponentsInChildren<Renderer>(true), Manager<CMapManager>(EID.MI_MAP_MANAGER).lstBackGround);
        Assert.Equal("Mobile/Diffuse", goBackGround.GetComponent<Renderer>().materials[0].shader.name);
        Assert.Null(goBackGround.GetComponent<CSetBackGroundShader>());
    }

    [Fact]
    public void DelayDestroyDestroysAfterThreeSeconds()
    {
        // Needs no match: the object must survive 2.9 seconds and be gone by 3.2. Unity's
        // overloaded == reports a destroyed object as null.
        GameObject go = new GameObject("fx");
        go.AddComponent<CDelayDestroy>();
        EngineHost.Run(2.9f);
        Assert.False(go == null);
        EngineHost.Run(0.3f);
        Assert.True(go == null);
    }
}

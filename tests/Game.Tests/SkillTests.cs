/*
 * Plays the in-game scene's skills end to end. MatchTest loads the scene with the chosen skills in
 * the main player's slots, then waits for play and the first two monsters. It offers helpers to
 * place monsters, press the first skill key, wait on conditions and count spawned effects. Each
 * SkillTests case casts one skill and follows its timing, targets and damage frame by frame. It
 * then casts again after the cooldown to show that the second cast behaves like the first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A running match of the in-game scene (the host's, plus the HUD's skill buttons): PLAYING, with
/// the first wave in.
/// </summary>
public abstract class MatchTest : ServerTest
{
    protected CUnit pUser;

    protected void StartMatch(params int[] aSkill)
    {
        for (int i = 0; i < aSkill.Length; i++)
        {
            // Each skill's key index is its position in the arguments. The first skill therefore
            // lands on the key PressSkill presses and on btt_skill_set0.
            pUserInfo.GetMainPlayer().dicSkill[aSkill[i]] = new CCharacter.cSkillInfo { m_iSkillIndex = aSkill[i], m_byKeyIndex = (byte)i, m_bActived = true };
        }
        Scenes.Register();
        // BuildScene runs when the scene loads, so the HUD buttons exist before the game play
        // objects are built.
        EngineHost.RegisterScene(CDefine.GAMEINGAME, BuildScene);
        Application.LoadLevel(CDefine.GAMEINGAME);
        // The two waits follow the state order, INIT then PLAYING. The user unit is read only once
        // play has begun, and two monsters mark the first wave.
        StepUntil(() => CSingleton<CState>.Instance.EventState == CState.E_EVENT_STATES.ESTATE_INIT);
        StepUntil(() => CSingleton<CState>.Instance.EventState == CState.E_EVENT_STATES.ESTATE_PLAYING);
        pUser = Units.GetUserUnit();
        StepUntil(() => Monsters().Count == 2);
    }

    void BuildScene()
    {
        // Found first by CGamePlayUI, so its skill buttons are the HUD's.
        GameObject goRoot = new GameObject("UI Root");
        for (int i = 0; i < 3; i++) { new GameObject("btt_skill_set" + i).AddComponent<UIButton>().transform.parent = goRoot.transform; }
        Scenes.BuildGamePlay();
    }

    protected CUnitManager Units { get { return (CUnitManager)CSingletonMono<CGamePlay>.Instance.Manager(CManager.EManagerID.MI_UNIT_MANAGER); } }
    protected CMissileManager Missiles { get { return (CMissileManager)CSingletonMono<CGamePlay>.Instance.Manager(CManager.EManagerID.MI_MISSILE_MANAGER); } }
    protected List<CUnit> Monsters() { return Units.Unit.FindAll(p => p.eUnitType == CUnit.e_UnitType.monster); }
    protected CPlayerSkill Active { get { return pUser.pPlayerInfo.pActiveSkill; } }

    /// <summary>
    /// Monsters put where the test says stay there (they do not walk) unless something moves them.
    /// </summary>
    protected CUnit Place(CUnit pUnit, float x, float z)
    {
        pUnit.pUnitInfo.bIsStop = true;
        pUnit.GetMyTransform().position = new Vector3(x, 0f, z);
        return pUnit;
    }

    protected void StepUntil(Func<bool> fnDone, float fMax = 10f)
    {
        float fEnd = Time.time + fMax;
        // Time advances only through these 1/30-second steps, so fMax = 1 allows about 30 frames.
        // The assert fails the test once the limit passes without the condition holding.
        while (!fnDone()) { Assert.True(Time.time < fEnd, "timed out"); EngineHost.Step(1f / 30f); }
    }

    protected void PressSkill()
    {
        EngineHost.PressKey(KeyCode.Alpha1);
        // One frame lets the key reach the skill, which must then be active.
        EngineHost.Step(1f / 30f);
        Assert.NotNull(Active);
    }

    /// <summary>Until the cast ended and the slot cooled down, for the key again.</summary>
    protected void CoolDown()
    {
        // The cooldown end is read from slot 0, the slot Alpha1 presses, on every poll.
        StepUntil(() => Active == null && Time.time >= pUser.pPlayerInfo.aSlotSkill[0].fCoolEndTime);
    }

    protected static int Count(string strModel)
    {
        // Spawned copies carry Unity's "(Clone)" suffix. Only active ones are counted, so hidden
        // objects are left out.
        return Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == strModel + "(Clone)" && t.gameObject.activeInHierarchy).Length;
    }
}

public class SkillTests : MatchTest
{
    [Fact]
    public void Shura1HoldsAndLiftsTheCaughtEnemyThenFiresItsWave()
    {
        StartMatch(9001);
        // The target stands in reach at x = 3, with HP raised to 1000 so it survives. The other
        // monster is moved far out of reach.
        CUnit pTarget = Place(Monsters()[0], 3f, 0f);
        Place(Monsters()[1], -20f, 0f);
        pTarget.pUnitInfo.fHP = 1000f;
        PressSkill();
        StepUntil(() => pTarget.GetMyTransform().position.y > 0f);
        // While held in the air, the target is both stopped and unable to move. bIsNotMove is
        // cleared once the cast ends.
        Assert.True(pTarget.pUnitInfo.bIsStop && pTarget.pUnitInfo.bIsNotMove);
        StepUntil(() => Missiles.lstMissile.Exists(m => m.sMissileInfo.iIndex == 801));
        StepUntil(() => pTarget.pUnitInfo.fHP < 1000f);
        StepUntil(() => Active == null);
        Assert.False(pTarget.pUnitInfo.bIsNotMove);
        float fDamage = 1000f - pTarget.pUnitInfo.fHP;
        CoolDown();
        Place(pTarget, 3f, 0f);       // back where it was caught, from its walk to the user
        float fHP = pTarget.pUnitInfo.fHP;
        PressSkill();
        StepUntil(() => Active == null);
        // The second cast must deal exactly the damage of the first.
        Assert.Equal(fDamage, fHP - pTarget.pUnitInfo.fHP);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Shura2StrikesUpToItsTargetCountAfterItsTimeAndCoolsDown()
    {
        StartMatch(9002);
        // Two extra monsters make four, more than the three the skill is expected to strike.
        Units.CreateMonster(0, 2, 101, "regen01", Vector3.one);
        Units.CreateMonster(0, 3, 101, "regen01", Vector3.one);
        List<CUnit> lstMonster = Monsters();
        UIButton pButton = ((CUIManager)CSingletonMono<CGamePlay>.Instance.Manager(CManager.EManagerID.MI_UI_MANAGER)).cUIBase.GetUI("btt_skill_set0").GetComponent<UIButton>();
        // The skill is started through the HUD button's press and release instead of the key.
        pButton.OnPress(true);
        EngineHost.Step(1f / 30f);
        pButton.OnPress(false);
        Assert.NotNull(Active);
        EngineHost.Run(0.3f);
        // Nothing is struck during the first 0.3 seconds, so every monster still has its 40 HP.
        Assert.All(lstMonster, p => Assert.Equal(40f, p.pUnitInfo.fHP));
        StepUntil(() => lstMonster.Exists(p => p.pUnitInfo.fHP < 40f), 1f);
        EngineHost.Step(1f / 30f);
        // One more frame lets every hit of the strike land before exactly three struck monsters
        // are counted.
        Assert.Equal(3, lstMonster.FindAll(p => p.pUnitInfo.fHP < 40f).Count);
        Assert.True(Count("901") > 0);
        StepUntil(() => Active == null);
        // A second press right after the cast is refused while the slot cools down.
        EngineHost.PressKey(KeyCode.Alpha1);
        EngineHost.Step(1f / 30f);
        Assert.Null(Active);
        float fHP = lstMonster.Find(p => p.pUnitInfo.fHP < 40f).pUnitInfo.fHP;
        CoolDown();
        PressSkill();
        StepUntil(() => lstMonster.Exists(p => p.pUnitInfo.fHP < fHP), 1f);
    }

    [Fact]
    public void Shura3PullsEnemiesTowardItsVortexFromItsHitTimeToItsEnd()
    {
        StartMatch(9003);
        CUnit pNear = Place(Monsters()[0], 4f, 0f);
        PressSkill();
        StepUntil(() => Missiles.lstMissile.Exists(m => m.sMissileInfo.iIndex == 804));
        CMissile pVortex = Missiles.lstMissile.Find(m => m.sMissileInfo.iIndex == 804);
        Func<float> fnDistance = () => CDefine.GetDistance2D(pVortex.clsMove.position, pNear.GetMyTransform().position);
        // The distance is taken at spawn. It must stay unchanged, to three decimals, until just
        // before the hit time, then shrink by more than 0.5 within 0.3 seconds.
        float fStart = fnDistance();
        StepUntil(() => Time.time >= pVortex.fToHitTime - 0.05f);
        Assert.Equal(fStart, fnDistance(), 3);
        EngineHost.Run(0.3f);
        Assert.True(fnDistance() < fStart - 0.5f);
        Assert.Equal(1, Count("902"));
        StepUntil(() => Active == null);
        // The cast ends only after the vortex's destroy time.
        Assert.True(Time.time > pVortex.fDestroyTime);
        CoolDown();
        PressSkill();
        StepUntil(() => Count("902") == 1, 1f);
    }

    [Fact]
    public void Shura3VortexStandsItsRangeAheadOfTheCaster()
    {
        StartMatch(9003);
        Place(Monsters()[0], 4f, 0f);
        PressSkill();
        StepUntil(() => Missiles.lstMissile.Exists(m => m.sMissileInfo.iIndex == 804));
        // The vortex is expected near x = 8, to one decimal, and not at the monster standing at x
        // = 4.
        Assert.Equal(8f, Missiles.lstMissile.Find(m => m.sMissileInfo.iIndex == 804).clsMove.position.x, 1);
    }

    [Fact]
    public void Shura4CutsTheConeInFrontNotBehind()
    {
        StartMatch(9004);
        CUnit pFront = Place(Monsters()[0], 3f, 0f);
        CUnit pBehind = Place(Monsters()[1], -3f, 0f);
        pFront.pUnitInfo.fHP = 1000f;
        PressSkill();
        StepUntil(() => pFront.pUnitInfo.fHP < 1000f, 1f);
        // The monster behind the caster keeps its 40 HP on both casts.
        Assert.Equal(40f, pBehind.pUnitInfo.fHP);
        StepUntil(() => Active == null);
        float fDamage = 1000f - pFront.pUnitInfo.fHP;
        CoolDown();
        float fHP = pFront.pUnitInfo.fHP;
        PressSkill();
        StepUntil(() => Active == null);
        Assert.Equal(fDamage, fHP - pFront.pUnitInfo.fHP);
        Assert.Equal(40f, pBehind.pUnitInfo.fHP);
    }

    [Fact]
    public void Shura4PullsWhatItCutTowardTheCaster()
    {
        StartMatch(9004);
        CUnit pFront = Place(Monsters()[0], 3f, 0f);
        PressSkill();
        StepUntil(() => Active == null);
        // The cut monster ends nearer the caster than the x = 3 where it was placed.
        Assert.True(pFront.GetMyTransform().position.x < 2.9f);
    }

    [Fact]
    public void Shura2SendsATrailToEachStruckEnemy()
    {
        StartMatch(9002);
        PressSkill();
        StepUntil(() => Monsters().TrueForAll(p => p.pUnitInfo.fHP < 40f), 2f);
        // With only the first wave present, both monsters are struck and one 901 trail is counted
        // per monster.
        Assert.Equal(2, Count("901"));
    }

    [Fact]
    public void Shura5ArrowBouncesOnToTheNextEnemyThroughTheCollision()
    {
        StartMatch(9005);
        // The first monster is nearer. The second stands 3 units to the side, where the bounce is
        // expected to reach it.
        CUnit pFirst = Place(Monsters()[0], 4f, 0f);
        CUnit pSecond = Place(Monsters()[1], 4f, 3f);
        pFirst.pUnitInfo.fHP = pSecond.pUnitInfo.fHP = 1000f;
        PressSkill();
        StepUntil(() => Missiles.lstMissile.Exists(m => m.sMissileInfo.iIndex == 806));
        CMissile pArrow = Missiles.lstMissile.Find(m => m.sMissileInfo.iIndex == 806);
        Assert.Equal(pFirst.iIndex, pArrow.iTargetIndex);
        StepUntil(() => Missiles.lstMissile.Exists(m => m.sMissileInfo.iIndex == 807), 2f);
        CMissile pBounce = Missiles.lstMissile.Find(m => m.sMissileInfo.iIndex == 807);
        Assert.Equal(pSecond.iIndex, pBounce.iTargetIndex);
        // At the bounce, the first monster is recorded as hit and the second is not yet.
        Assert.True(((CPlayerSkill_Shura5)Active).IsHitMonster(pBounce, pFirst.iIndex));
        Assert.False(((CPlayerSkill_Shura5)Active).IsHitMonster(pBounce, pSecond.iIndex));
        Assert.True(pFirst.pUnitInfo.fHP < 1000f);
        StepUntil(() => Active == null);
        Assert.Equal(3, ((CPlayerSkill_Shura5)pUser.pPlayerInfo.aSlotSkill[0]).GetAttackCount());
        CoolDown();
        PressSkill();
        StepUntil(() => Active == null, 3f);
        // The attack count is 3 after each cast, so it does not add up across casts.
        Assert.Equal(3, ((CPlayerSkill_Shura5)pUser.pPlayerInfo.aSlotSkill[0]).GetAttackCount());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Shura6PausesAroundThePlayerDarkensTheBackgroundAndStrikesAtItsEnd()
    {
        StartMatch(9006);
        Renderer pBackGround = GameObject.Find("BackGround").GetComponent<Renderer>();
        CUnit pNear = Monsters()[0];
        pNear.pUnitInfo.fHP = 1000f;
        pNear.GetMyTransform().position = new Vector3(5f, 0f, 0f);
        // An enemy missile aimed at the user is in flight when the skill starts, and it must be
        // gone once the pause begins.
        int iEnemyMissile = Missiles.CreateMissile(pNear, pUser, Vector3.zero, 801, 0f, null, 0f);
        PressSkill();
        // A pause end time in the future means the pause has started.
        StepUntil(() => Time.time < pNear.fPauseEndTime);
        EngineHost.Step(1f / 30f);
        Assert.Null(Missiles.GetMissile(iEnemyMissile));
        // The background shader switches while paused and returns to Mobile/Diffuse once the cast
        // ends.
        Assert.Equal("Mobile/WhiteScale", pBackGround.materials[0].shader.name);
        Vector3 vPaused = pNear.GetMyTransform().position;
        float fHP = pNear.pUnitInfo.fHP;
        EngineHost.Run(0.5f);
        // The paused monster does not move over half a second.
        Assert.Equal(vPaused, pNear.GetMyTransform().position);
        StepUntil(() => Active == null);
        EngineHost.Step(1f / 30f);
        // Damage is checked one frame after the cast ends, against the HP read while paused.
        Assert.True(pNear.pUnitInfo.fHP < fHP);
        Assert.Equal("Mobile/Diffuse", pBackGround.materials[0].shader.name);
        fHP = pNear.pUnitInfo.fHP;
        CoolDown();
        PressSkill();
        StepUntil(() => Time.time < pNear.fPauseEndTime, 1f);
        StepUntil(() => Active == null);
        EngineHost.Step(1f / 30f);
        Assert.True(pNear.pUnitInfo.fHP < fHP);
    }
}

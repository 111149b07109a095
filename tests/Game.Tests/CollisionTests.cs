/*
 * Exercises CCollisionProcess trigger handling inside real matches. Missiles and units come from
 * the match's managers and are placed so they overlap; one fixed step at 30 frames a second lets
 * the engine raise the trigger callbacks. Results are read from unit HP, from whether a missile
 * index still resolves through GetMissile, and from spawned effects and playing audio. Missile
 * codes and monster rows come from the match's tables, so the outcomes depend on their hit and
 * destroy settings rather than on values set here.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// CCollisionProcess.OnTriggerEnter as the engine calls it when colliders start to overlap, on
/// units and missiles made by the match's managers.
/// </summary>
public class CollisionTests : MatchTest
{
    /// <summary>
    /// A missile of the owner resting at the point (speed 0), its collider in the scene.
    /// </summary>
    int Shoot(CUnit pOwner, int iCode, Vector3 vPosition)
    {
        // Start and target are the same point with speed 0, so the missile stays where it was put
        // until a collision or its own rules remove it.
        return Missiles.CreateMissile(pOwner, null, vPosition, iCode, 0f, null, 0f, string.Empty, Vector3.zero, vPosition, pOwner.eUnitType, Vector3.zero, false, 0);
    }

    void Step()
    {
        // One frame at 30 frames a second; trigger callbacks need a physics step after objects are
        // created or moved.
        EngineHost.Step(1f / 30f);
    }

    [Fact]
    public void MissileOnSceneryExplodesAndGoesUnlessImmuneToWalls()
    {
        StartMatch();
        // A trigger collider that is neither a unit nor a missile counts as scenery; its name is
        // not used.
        GameObject goWall = new GameObject("Wall");
        goWall.transform.position = new Vector3(0f, 0f, -20f);
        goWall.AddComponent<BoxCollider>().isTrigger = true;
        int iWave = Shoot(pUser, 801, new Vector3(0f, 0f, -20f));
        int iImmune = Shoot(pUser, 803, new Vector3(0.2f, 0f, -20f));
        Step();
        Assert.Null(Missiles.GetMissile(iWave));
        Assert.NotNull(Missiles.GetMissile(iImmune));
        // One step must spawn two hit_wave effects, although only the first missile is removed.
        Assert.Equal(2, Count("hit_wave"));
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), p => p.isPlaying && p.clip != null && p.clip.name == "fx_hit");
    }

    [Fact]
    public void MissileOnMissileRemovesOnlyTheDestroyableOne()
    {
        StartMatch();
        // The monster stands away from the shots, so only missile-on-missile overlaps occur.
        CUnit pMonster = Place(Monsters()[0], 6f, 0f);
        // At z -10 the user's 801 meets the monster's 802 and only the user's goes; at z 10 two of
        // the user's 801s overlap and neither goes.
        int iMine = Shoot(pUser, 801, new Vector3(0f, 0f, -10f));
        int iTheirs = Shoot(pMonster, 802, new Vector3(0f, 0f, -10f));
        int iMineToo = Shoot(pUser, 801, new Vector3(0f, 0f, 10f));
        int iMineAgain = Shoot(pUser, 801, new Vector3(0f, 0f, 10f));
        Step();
        Assert.Null(Missiles.GetMissile(iMine));
        Assert.NotNull(Missiles.GetMissile(iTheirs));
        Assert.NotNull(Missiles.GetMissile(iMineToo));
        Assert.NotNull(Missiles.GetMissile(iMineAgain));
    }

    [Fact]
    public void MissileOnABodyDamagesThroughTheUnitManagerAndGoesByItsDestroyKind()
    {
        StartMatch();
        CUnit pA = Place(Monsters()[0], 0f, 10f);
        CUnit pB = Place(Monsters()[1], 10f, 10f);
        // pC and pUntouchable are made directly by the unit manager; the nonetargetOn skill added
        // to pUntouchable must block all damage to it.
        CUnit pC = Place(Units.CreateMonster(0, 0, 101, "regen02", Vector3.one), -10f, 10f);
        CUnit pUntouchable = Place(Units.CreateMonster(0, 1, 101, "regen02", Vector3.one), -10f, -10f);
        pUntouchable.pMonsterInfo.lstMonsterSkill.Add(new stMonsterSkill { eType = stMonsterSkill.e_Type.nonetargetOn });
        // A step lets the new units' colliders register before the missiles appear.
        Step();
        int iPossible = Shoot(pUser, 801, new Vector3(0f, 0f, 10f));
        int iImmune = Shoot(pUser, 802, new Vector3(10f, 0f, 10f));
        int iImpossible = Shoot(pUser, 804, new Vector3(-10f, 0f, 10f));
        int iBlocked = Shoot(pUser, 801, new Vector3(-10f, 0f, -10f));
        Step();
        // A hit takes 20 of the 40 HP. 801 and 802 are removed on hitting, 804 stays, and the 801
        // on the nonetargetOn monster neither damages nor is removed.
        Assert.Equal(new float[] { 20f, 20f, 20f, 40f }, new float[] { pA.pUnitInfo.fHP, pB.pUnitInfo.fHP, pC.pUnitInfo.fHP, pUntouchable.pUnitInfo.fHP });
        Assert.Null(Missiles.GetMissile(iPossible));
        Assert.Null(Missiles.GetMissile(iImmune));
        Assert.NotNull(Missiles.GetMissile(iImpossible));
        Assert.NotNull(Missiles.GetMissile(iBlocked));
        // The hit is also recorded in the user's lstHitUnitIndex.
        Assert.Contains(pA.iIndex, pUser.pPlayerInfo.lstHitUnitIndex);
    }

    [Fact]
    public void ALaserStopsOnALaserStopMonsterWithoutDamage()
    {
        StartMatch();
        CUnit pMonster = Place(Monsters()[0], 10f, -10f);
        pMonster.pMonsterInfo.lstMonsterSkill.Add(new stMonsterSkill { eType = stMonsterSkill.e_Type.laserStopOn });
        Step();
        // Laser 808 moves at speed 10 from z 10 toward z -11, through the monster standing at z
        // -10.
        CMissile pLaser = Missiles.GetMissile(Missiles.CreateMissile(pUser, null, new Vector3(10f, 0f, 10f), 808, 10f, null, 0f, string.Empty, Vector3.zero, new Vector3(10f, 0f, -11f), CUnit.e_UnitType.user, Vector3.zero, false, 0));
        // bHitLaser turns true when the laser meets the laserStopOn monster; from then on it must
        // neither move nor deal damage.
        StepUntil(() => ((CMissileLaser)pLaser).bHitLaser, 0.3f);
        Vector3 vStopped = pLaser.clsMove.position;
        EngineHost.Run(0.3f);
        Assert.Equal(40f, pMonster.pUnitInfo.fHP);
        Assert.Equal(vStopped, pLaser.clsMove.position);
    }

    [Fact]
    public void ATargetIsHitOncePerActivationOfTheCollider()
    {
        StartMatch();
        CUnit pMonster = Place(Monsters()[0], 0f, 10f);
        Step();
        // 804 is not removed on hitting, so its collider keeps overlapping the monster.
        CCollisionProcess pCollision = Missiles.GetMissile(Shoot(pUser, 804, new Vector3(0f, 0f, 10f))).pVisual.pGameObject.GetComponent<CCollisionProcess>();
        // Moving the monster out and back makes the engine raise a fresh enter, which must not
        // count as a second hit.
        System.Action fnReenter = () =>
        {
            pMonster.GetMyTransform().position = new Vector3(0f, 0f, 20f);
            Step();
            pMonster.GetMyTransform().position = new Vector3(0f, 0f, 10f);
            Step();
        };
        Step();
        Assert.Equal(20f, pMonster.pUnitInfo.fHP);
        fnReenter();
        Assert.Equal(20f, pMonster.pUnitInfo.fHP);
        // Re-enabling the collider starts a new activation, so the next step hits again: 40, then
        // 20, then 0.
        pCollision.EnableCollider(true);
        Step();
        Assert.Equal(0f, pMonster.pUnitInfo.fHP);
    }

    [Fact]
    public void TheRayPicksThePartAndItsDamagePercent()
    {
        StartMatch();
        CUnit pPlain = Place(Monsters()[0], 0f, 10f);
        CUnit pHeaded = Place(Monsters()[1], 10f, 10f);
        Step();
        GameObject goHead = new GameObject("Head");
        // The head collider is a child of the unit's visual with HEAD part and 50 damage percent,
        // and is registered in lstCollisionProcess so the ray can choose it.
        goHead.transform.parent = pHeaded.pVisual.pTransform;
        goHead.transform.position = new Vector3(10f, 0f, 9.6f);
        goHead.AddComponent<SphereCollider>().radius = 0.3f;
        goHead.GetComponent<SphereCollider>().isTrigger = true;
        CCollisionProcess pHead = goHead.AddComponent<CCollisionProcess>();
        pHead.COLLISION_PART = CCollisionProcess.e_CollisionPart.HEAD;
        pHead.DAMAGE_PERCENT = 50f;
        pHead.SetUnit(pHeaded);
        pHeaded.lstCollisionProcess.Add(pHead);
        Step();
        // Missiles fired from 6 short of each unit, then put on it: the ray runs back toward the start.
        foreach (CUnit pUnit in new CUnit[] { pPlain, pHeaded })
        {
            // The missile sits on the unit's centre, but its recorded start is 6 short, so for
            // pHeaded the ray back toward the start crosses the head at z 9.6 before the body.
            Vector3 vAt = pUnit.GetMyTransform().position;
            Missiles.GetMissile(Shoot(pUser, 801, vAt - new Vector3(0f, 0f, 6f))).clsMove.position = vAt;
        }
        Step();
        // The two losses differ only in which part the ray picked.
        Assert.Equal(20f, pPlain.pUnitInfo.fHP);
        Assert.Equal(10f, pHeaded.pUnitInfo.fHP);
        // GetSize reports the collider's radius: 0.5 for the plain body and 0.3 as set for the
        // head.
        Assert.Equal(0.5f, pPlain.lstCollisionProcess[0].GetSize(), 3);
        Assert.Equal(0.3f, pHead.GetSize(), 3);
    }
}

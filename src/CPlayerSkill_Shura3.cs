/*
 * Fires a pulling zone. After Skill3 starts, the caster aims and launches a missile fRange ahead,
 * plus a second missile from iReference2 that lasts until the first one's destroy time. From the
 * first missile's hit time, PullArea shows an area marker that follows the ground height under the
 * missile and drags nearby attackable units toward it every frame. The skill ends once the
 * animation has changed and the destroy time has passed. Stun is not checked here.
 */
using UnityEngine;

public class CPlayerSkill_Shura3 : CPlayerSkill
{
    CAnimatorController.e_State myAnim;

    bool bShootSkill = false;
    bool bAttackCheck = false;

    float fAttackTime = 0;

    /// <summary>
    /// Index of the main missile; while it is 0, PullArea does nothing.
    /// </summary>
    int iMissileIndex;

    /// <summary>
    /// bAreaEffect makes the area marker spawn only once; cVisualArea holds that marker.
    /// </summary>
    bool bAreaEffect = false;
    CVisual cVisualArea = null;

    public override void Start()
    {
        bShootSkill = false;
        bAttackCheck = false;

        myAnim = CAnimatorController.e_State.Skill3;
    }

    public override void OnDestroy()
    {
        CommonOnDestroy();
    }

    public override void Update()
    {
        if(!bShootSkill)
        {
            CAnimatorController.e_State state = csl.GetAnimState();
            if (state == myAnim)
                bShootSkill = true;
            else
                csl.SetAnimState((int)myAnim, false);
        }
        else
        {
            // Runs once; an early return below leaves bAttackCheck set, so a missing missile entry
            // is not retried.
            if (!bAttackCheck)
            {
                bAttackCheck = true;
                CUnitManager cUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
                CUnit Target = cUnitManager.SearchToNearestEnemy(csl, false, true);
                Vector3 vPosition = csl.GetMyTransform().position + csl.GetMyModelTransform().forward * this.clsInfo.fDistance;
                if (Target != null)
                {
                    float fDist = Vector3.Distance(csl.GetMyTransform().position, Target.GetMyTransform().position);
                    if (fDist < clsInfo.fDistance)
                    {
                        vPosition = Target.GetMyTransform().position;
                    }
                }
                csl.SetTargetRotation(csl.GetMyTransform().position, vPosition);
                csl.GetMyTransform().vMoveVelocity = Vector2.zero;

                CMissileManager cMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
                stMissileInfo info = cMissileManager.GetMissileInfo(this.clsInfo.iReference);
                if (info.iCode == 0)
                    return;
                // Missiles start fRange in front of the caster, regardless of the aimed point; the
                // hit time is now + fToHitTime / fAnimationSpeed.
                Vector3 vSkillStartPos = csl.GetMyTransform().position + csl.GetMyModelTransform().forward * this.clsInfo.fRange;

                iMissileIndex = cMissileManager.CreateMissile(csl, null, vSkillStartPos, info.iCode, info.fSpeed,
                    clsFields.clsAttack, Time.time + (clsInfo.fToHitTime / clsInfo.fAnimationSpeed));

                CMissile missile = cMissileManager.GetMissile(iMissileIndex);
                if (missile != null)
                {
                    // The first missile's destroy time both ends the skill and sets the second
                    // missile's lifetime.
                    fAttackTime = missile.fDestroyTime;

                    // 임시 범위 공격! 체크 범위 공격은 지정된 시간 동안 확인! 실제 타격은 그대로 고정
                    stMissileInfo sinfo = cMissileManager.GetMissileInfo(this.clsInfo.iReference2);
                    if (sinfo.iCode == 0)
                        return;
                    cMissileManager.CreateMissile(csl, null, vSkillStartPos, sinfo.iCode, sinfo.fSpeed,
                        clsFields.clsAttack, fAttackTime);
                }
            }

            // Called every frame after setup; it returns early until the missile reaches its hit
            // time.
            PullArea();

            CAnimatorController.e_State state = csl.GetAnimState();
            // Ending requires both a changed animation and a passed destroy time.
            if (bAttackCheck && state != myAnim && fAttackTime != 0 && fAttackTime < Time.time)
            {
                OnDestroy();
            }
        }
    }

    public override bool Shoot(Ray ray)
    {
        return false;
    }

    public override void DamageAfterProcess()
    {
        if (this.clsDamageUnit == null)
            return;
    }

    public override void HitAfterProcess(Vector3 vTargetPosition, float fHitDelay = 0)
    {
        if (this.clsDamageUnit == null)
            return;
    }

    /// <summary>
    /// From the hit time onward: spawns the marker once, with radius fDistance and lasting from hit
    /// time to destroy time, keeps it at NavMesh height under the missile, and pulls units.
    /// </summary>
    void PullArea()
    {
        if (iMissileIndex == 0)
            return;

        CMissileManager cMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
        CMissile missile = cMissileManager.GetMissile(iMissileIndex);
        if (missile == null)
            return;

        if (Time.time < missile.fToHitTime)
            return;

        CUIManager cUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
        if (!bAreaEffect)
        {
            bAreaEffect = true;
            cVisualArea = cUIManager.AddDamageFX(clsInfo.iAreaFx, missile.clsMove.position, clsInfo.fDistance, missile.fDestroyTime - missile.fToHitTime);
        }

        if (cVisualArea != null)
        {
            CVisualManager cManager = (CVisualManager)Manager(CManager.EManagerID.MI_VISUAL_MANAGER);
            // Samples within 100 units on all areas; without a hit, the marker keeps its last
            // position.
            if(UnityEngine.NavMesh.SamplePosition(missile.clsMove.position, out CDefine.navHit, 100.0f, -1))
            {
                Vector3 loc = missile.clsMove.position;
                loc.y = CDefine.navHit.position.y;
                cManager.SetLocalPosition(cVisualArea.sVisualIndex, loc);
            }
           
        }

        CUnitManager cUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        CUnit clsTarget = null;
        for (int i = 0; i < cUnitManager.Unit.Count; i++)
        {
            clsTarget = cUnitManager.Unit[i];
            if (cUnitManager.AttackAble(csl, clsTarget, true))
            {
                // 몬스터와 너무 밀착되지 않도록 기준 설정
                float dist = CDefine.GetDistance2D(missile.clsMove.position, clsTarget.GetMyTransform().position);
                // Units closer than 0.5 stay where they are.
                if (dist < 0.5f)
                    continue;
                if (dist < clsInfo.fDistance)
                {
                    // Players are always pulled; monsters are skipped if End_Adding_Damage is 0 or
                    // they have the knockback-immune or teleport skill.
                    bool bResult = true;
                    if(clsTarget.eUnitType != CUnit.e_UnitType.user && clsTarget.pMonsterInfo.End_Adding_Damage == 0)
                    {
                        bResult = false;
                    }
                    if (clsTarget.eUnitType != CUnit.e_UnitType.user)
                    {
                        if (clsTarget.pMonsterInfo.GetHaveMonsterSkill(stMonsterSkill.e_Type.knuckbackImmune) != null
                        || clsTarget.pMonsterInfo.GetHaveMonsterSkill(stMonsterSkill.e_Type.teleport) != null)
                            bResult = false;
                    }
                    if (bResult)
                    {
                        // 당기는 시간 속도 설정
                        clsTarget.GetMyTransform().position = Vector3.Slerp(clsTarget.GetMyTransform().position,
                            missile.clsMove.position,
                            Time.deltaTime * missile.sMissileInfo.fPullSpeed);

                        // Snaps to the nearest NavMesh point within 100 units, and the model, nav
                        // stop point and shadow follow. Without a hit, only the transform keeps
                        // the Slerp result.
                        if (UnityEngine.NavMesh.SamplePosition(clsTarget.GetMyTransform().position, out CDefine.navHit, 100.0f, -1))
                        {
                            CDefine.v3CheckPosition = CDefine.navHit.position;
                            clsTarget.GetMyModel().position = clsTarget.GetMyTransform().position = CDefine.v3CheckPosition;
                            clsTarget.SetNavStopPosition(clsTarget.GetMyModel().position);
                            cUIManager.UpdatePositionToShadow(clsTarget.pShadow, clsTarget.pVisual);
                        }
                    }
                }
            }
        }
    }
}

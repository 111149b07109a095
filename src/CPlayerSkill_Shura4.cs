/*
 * Runs a cone strike followed by a pull. Once Skill4 plays, the caster aims and schedules
 * angle-limited area damage at the hit time. Each unit reported through HitAfterProcess is
 * recorded once in Pull_Unit and gets the slot's hit-after option. After fTotalSkillTime /
 * fAnimationSpeed, PullArea deals follow-up damage to the recorded units once and then drags them
 * toward the caster every frame. A stun cancels the skill.
 */
using System.Collections.Generic;
using UnityEngine;

public class CPlayerSkill_Shura4 : CPlayerSkill
{
    CAnimatorController.e_State myAnim;

    bool bShootSkill = false;
    bool bAttackCheck = false;

    float fAttackTime = 0;
    float fPullTime = 0;
    float fPullEndTime = 0;

    int iMissileIndex;

    bool bAreaEffect = false;
    bool bStart = false;

    /// <summary>
    /// Units hit by the cone, keyed by unit index, so repeated hits record a unit only once.
    /// </summary>
    Dictionary<int, CUnit> Pull_Unit = new Dictionary<int, CUnit>();

    public override void Start()
    {
        bShootSkill = false;
        bAttackCheck = false;

        myAnim = CAnimatorController.e_State.Skill4;
    }

    public override void OnDestroy()
    {
        CommonOnDestroy();
    }

    public override void Update()
    {
        if (csl.pUnitInfo.bIsStun)
        {
            OnDestroy();
            return;
        }

        if (!bShootSkill)
        {
            CAnimatorController.e_State state = csl.GetAnimState();
            if (state == myAnim)
                bShootSkill = true;
            else
                csl.SetAnimState((int)myAnim, false);
        }
        else
        {
            if(!bAttackCheck)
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

                // Both times are scaled by animation speed. For example, fToHitTime 0.4,
                // fTotalSkillTime 1.0 and fAnimationSpeed 2 give damage at +0.2 s and pulling from
                // +0.5 s.
                fAttackTime = Time.time + (clsInfo.fToHitTime / clsInfo.fAnimationSpeed);
                fPullTime = Time.time + (clsInfo.fTotalSkillTime / clsInfo.fAnimationSpeed);

                CTriggerManager cTriggerManager = (CTriggerManager)Manager(CManager.EManagerID.MI_TRIGGER_MANAGER);
                // Damage is centred on the caster's position at cast time, with radius fRange and
                // spread fAngleTargetting.
                cTriggerManager.CreateTrigger(new CTriggerDamageAreaAngle(fAttackTime, 0, csl.iIndex, csl.GetMyTransform().position,
                  clsFields.clsAttack, clsInfo.fRange, clsInfo.fAngleTargetting, 0, 0, true, 0, 0.5f));
            }
            else if(fPullTime < Time.time)
            {
                // Pulling runs every frame after fPullTime, but never in the setup frame.
                PullArea();
            }

            CMissileManager cMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
            // iMissileIndex is never set in this class, so this looks up id 0.
            CMissile missile = cMissileManager.GetMissile(iMissileIndex);

            // Ending requires that setup is done, the animation has left Skill4, and no missile is
            // returned for iMissileIndex.
            CAnimatorController.e_State state = csl.GetAnimState();
            if (bAttackCheck && state != myAnim && missile == null)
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

    /// <summary>
    /// Called after a hit lands; only the first hit on each unit records it and schedules the
    /// option trigger from the first slot option entries.
    /// </summary>
    public override void HitAfterProcess(Vector3 vTargetPosition, float fHitDelay = 0)
    {
        if (this.clsDamageUnit == null)
            return;

        if (!Pull_Unit.ContainsKey(clsDamageUnit.iIndex))
        {
            Pull_Unit.Add(clsDamageUnit.iIndex, clsDamageUnit);

            CTriggerManager cTriggerManager = (CTriggerManager)Manager(CManager.EManagerID.MI_TRIGGER_MANAGER);
            cTriggerManager.CreateTrigger(new CTriggerSkillHitAfterOption(Time.time, 0,
                clsDamageUnit.iIndex, csl.iIndex, clsInfo.iSlotSkillOption[0], clsInfo.iSlotCountOption[0], clsDamageUnit.GetMyTransform().position,
                clsInfo.iSlotSkiiOptSper[0], clsFields.clsAttack, 0));
        }
    }

    /// <summary>
    /// The first call applies one damage trigger per recorded attackable unit, plus a second one
    /// after fSwitchTime when iRefinery is above 0. Units recorded afterwards are pulled but do not
    /// get this damage. Every call pulls the recorded units toward the caster.
    /// </summary>
    void PullArea()
    {
        CUnitManager cUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        CUIManager cUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
        CTriggerManager cTriggerManager = (CTriggerManager)Manager(CManager.EManagerID.MI_TRIGGER_MANAGER);
        CVisualManager cVisualManager = (CVisualManager)Manager(CManager.EManagerID.MI_VISUAL_MANAGER);

        CUnit clsTarget = null;

        if (!bStart)
        {
            bStart = true;

            foreach (int iUnitIndex in Pull_Unit.Keys)
            {
                clsTarget = Pull_Unit[iUnitIndex];
                if (cUnitManager.AttackAble(csl, clsTarget, true))
                {
                    cTriggerManager.CreateTrigger(
                        new CTriggerSkillDamage(Time.time, 0, csl.iIndex, clsTarget.iIndex, clsFields.clsAttack
                        , 0.5f)
                        );

                    if (clsInfo.iRefinery > 0)
                    {
                        cTriggerManager.CreateTrigger(
                        new CTriggerSkillDamage(Time.time + clsInfo.fSwitchTime, 0, csl.iIndex, clsTarget.iIndex, clsFields.clsAttack
                        , 0.5f)
                        );
                    }
                }
            }
        }

        // The pull loop does not recheck AttackAble, so every recorded unit is considered for
        // pulling.
        foreach (int iUnitIndex in Pull_Unit.Keys)
        {
            clsTarget = Pull_Unit[iUnitIndex];
            float dist = CDefine.GetDistance2D(csl.GetMyTransform().position, clsTarget.GetMyTransform().position);
            // Units within 0.5 of the caster stay where they are.
            if (dist < 0.5f)
                continue;

            bool bResult = true;
            // Players always move; monsters are skipped if End_Adding_Damage is 0 or they have the
            // knockback-immune or teleport skill.
            if (clsTarget.eUnitType != CUnit.e_UnitType.user && clsTarget.pMonsterInfo.End_Adding_Damage == 0)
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
                // Uses a fixed Slerp factor of deltaTime × 5, about 0.083 per frame at 60 fps.
                clsTarget.GetMyTransform().position = Vector3.Slerp(clsTarget.GetMyTransform().position,
                csl.GetMyTransform().position, Time.deltaTime * 5);

                // Snaps to NavMesh within 100 units; the model, nav stop point and shadow follow
                // only on success.
                if (UnityEngine.NavMesh.SamplePosition(clsTarget.GetMyTransform().position, out CDefine.navHit, 100.0f, -1))
                {
                    CDefine.v3CheckPosition = CDefine.navHit.position;
                    clsTarget.GetMyModel().position = clsTarget.GetMyTransform().position = CDefine.v3CheckPosition;
                    clsTarget.SetNavStopPosition(clsTarget.GetMyModel().position);
                    cUIManager.UpdatePositionToShadow(clsTarget.pShadow, clsTarget.pVisual);
                }

                // Runs even without a NavMesh hit, so existing stop-move triggers and the
                // indicator get the current transform position.
                cTriggerManager.UpdateExistTriggerStopMove(clsTarget.iIndex, clsTarget.GetMyTransform().position);
                cVisualManager.SetPosition(clsTarget.pVisualIndicator, clsTarget.GetMyTransform().position);
            }
        }
    }
}

/*
 * Casts a timed area strike. Once Skill2 is queued, the caster faces the nearest enemy within
 * fDistance and shows a damage marker of radius fRange. After fTotalSkillTime / fAnimationSpeed,
 * it hits up to iTargetCount attackable units within fRange. Attack schedules each hit as a damage
 * trigger and sends a trail visual from the caster past the target. The skill ends when neither
 * the current nor the next animation is Skill2.
 */
using UnityEngine;

public class CPlayerSkill_Shura2 : CPlayerSkill
{
    bool bShootSkill = false;
    bool bAttackCheck = false;

    CAnimatorController.e_State myAnim;

    float fAttackTime = 0;

    public override void Start()
    {
        bShootSkill = false;
        bAttackCheck = false;

        myAnim = CAnimatorController.e_State.Skill2;
    }

    public override void OnDestroy()
    {
        CTriggerManager cTriggerManager = (CTriggerManager)Manager(CManager.EManagerID.MI_TRIGGER_MANAGER);
        cTriggerManager.RemoveTrigger(typeof(CTriggerShakeCamera));
        cTriggerManager.RemoveTrigger(typeof(CTriggerVibrate));

        CommonOnDestroy();
    }

    public override void Update()
    {
        if (csl.pUnitInfo.bIsStun)
        {
            OnDestroy();
            return;
        }

        if(!bShootSkill)
        {

            // Uses the next animation state, so the skill proceeds as soon as Skill2 is queued
            // rather than waiting for it to play.
            CAnimatorController.e_State state = csl.GetNextAnimState();
            if (state == myAnim)
                bShootSkill = true;
            else
                csl.SetAnimState((int)myAnim, false);
        }
        else
        {
            if (!bAttackCheck)
            {
                // Runs once: aims, stops movement and sets the strike time. For example,
                // fTotalSkillTime 1.2 at fAnimationSpeed 1.5 strikes 0.8 s later, matching the
                // marker's duration.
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

                fAttackTime = Time.time + (clsInfo.fTotalSkillTime / clsInfo.fAnimationSpeed);

                CUIManager cUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
                cUIManager.AddDamageFX(clsInfo.iDamageFx, csl.GetMyTransform().position, clsInfo.fRange, clsInfo.fTotalSkillTime / clsInfo.fAnimationSpeed
                    );
            }

            // 공격 사용! 최대 적 타겟팅 수까지만! 
            if (fAttackTime != 0 && fAttackTime < Time.time)
            {
                // Zeroing fAttackTime limits the strike to a single pass.
                fAttackTime = 0;
                int iCnt = 0;
                CUnit Target = null;
                CUnitManager cUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
                // Units are taken in list order, not by distance; with iTargetCount 3 and five
                // units in range, only the first three in Unit are hit.
                for (int i = 0; i < cUnitManager.Unit.Count; i++)
                {
                    if (clsInfo.iTargetCount <= iCnt)
                        break;
                    Target = cUnitManager.Unit[i];
                    if (CDefine.GetDistance2D(csl.GetMyTransform().position, Target.GetMyTransform().position) <= clsInfo.fRange)
                    {
                        if (cUnitManager.AttackAble(csl, Target, true))
                        {
                            iCnt++;
                            Attack(Target);
                        }
                    }
                }
            }

            CAnimatorController.e_State state = csl.GetAnimState();
            CAnimatorController.e_State nextState = csl.GetNextAnimState();
            // This path calls CommonOnDestroy directly rather than OnDestroy, so the shake and
            // vibrate removals are not run here.
            if (state != myAnim && nextState != myAnim)
                CommonOnDestroy();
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
    }

    /// <summary>
    /// Schedules damage on the target, then builds a trail. Start and end are each unit's Bip01
    /// bone position when it exists, otherwise its position raised by its height, and both are
    /// lowered by 0.5.
    /// </summary>
    void Attack(CUnit Target)
    {
        CTriggerManager cTriggerManager = (CTriggerManager)Manager(CManager.EManagerID.MI_TRIGGER_MANAGER);
        
        cTriggerManager.CreateTrigger(
        new CTriggerSkillDamage(Time.time, 0, csl.iIndex, Target.iIndex, clsFields.clsAttack
        , 0.5f)
        );


        CVisualManager cVisualManager = (CVisualManager)Manager(CManager.EManagerID.MI_VISUAL_MANAGER);

        Vector3 vStart = csl.GetMyTransform().position + new Vector3(0, csl.GetHeight(), 0);

        if (csl.pVisual.dicBip != null)
        {
            if (csl.pVisual.dicBip.ContainsKey("Bip01"))
                vStart = cVisualManager.GetPositionBip(csl.pVisual, "Bip01");
        }
        vStart.y -= 0.5f;

        Vector3 vEnd = Target.GetMyTransform().position + new Vector3(0, Target.GetHeight(), 0);

        if (Target.pVisual.dicBip != null)
        {
            if (Target.pVisual.dicBip.ContainsKey("Bip01"))
                vEnd = cVisualManager.GetPositionBip(Target.pVisual, "Bip01");
        }
        vEnd.y -= 0.5f;

        // The trail is oriented from start to end; if no visual is returned, the movement setup is
        // skipped.
        CVisual cVisual = cVisualManager.AddNotUseVisual(clsInfo.iMagnetVfx, false, vStart, Quaternion.LookRotation(vEnd - vStart));

        if (cVisual != null)
        {
            cVisualManager.TrailRendererEnable(cVisual.sVisualIndex, true);

            // The move destination lies 1.5 times the start-to-end distance from the start, at an
            // angle taken from CalDegree; units 4 apart give a point 6 away. The shared CDefine
            // fields serve as scratch values for this.
            CDefine.fMagnetAngle = 360f - CDefine.CalDegree(vStart.x, vStart.z, vEnd.x, vEnd.z);
            CDefine.v3CheckPosition = vStart;
            CDefine.v3CheckPosition.x = -(Vector3.Distance(vStart, vEnd) * 1.5f) * Mathf.Cos(CDefine.fMagnetAngle * Mathf.Deg2Rad) + vStart.x;
            CDefine.v3CheckPosition.z = Vector3.Distance(vStart, vEnd) * 1.5f * Mathf.Sin(CDefine.fMagnetAngle * Mathf.Deg2Rad) + vStart.z;

            cTriggerManager.CreateTrigger(new CTriggerMove(Time.time, 0.05f, cVisual.sVisualIndex, CDefine.v3CheckPosition, false, 0));
            // Marks the visual as unused one second later.
            cTriggerManager.CreateTrigger(new CTriggerSetUseVisual(Time.time + 1f, 0, cVisual.sVisualIndex, false));

            CUnitManager cUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
            // Places the trail under the unit root object.
            cVisual.pTransform.parent = cUnitManager.goUnitRoot.transform;
        }
    }
}

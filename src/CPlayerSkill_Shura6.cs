using UnityEngine;

//----------------------------------------------------------------------------
// CPlayerSkill Shura6
//----------------------------------------------------------------------------
public class CPlayerSkill_Shura6 : CPlayerSkill
{
    //--------------------------------------------------------------------------------
    // 멤버 변수 Start
    //--------------------------------------------------------------------------------
    float endTime;
    /// <summary>
    /// Set once the Skill6 state is confirmed as current. Until then Update keeps requesting that
    /// state.
    /// </summary>
    bool animStarted;
    /// <summary>
    /// attacked guards the one-shot setup block so that pause, darkening and the triggers run only
    /// once per cast.
    /// </summary>
    bool attacked;
    CAnimatorController.e_State skillState;
    /// <summary>
    /// Set inside Attack, which runs before the damage triggers below are created, so they use the
    /// player's position at cast time.
    /// </summary>
    Vector3 attackPos;
    //--------------------------------------------------------------------------------
    // 멤버 변수 End
    //--------------------------------------------------------------------------------

    //--------------------------------------------------------------------------------
    // 생성자
    //--------------------------------------------------------------------------------
    public CPlayerSkill_Shura6()
    {
    }

    //--------------------------------------------------------------------------------
    // 스킬을 시작한다.
    //--------------------------------------------------------------------------------
    public override void Start()
    {
        animStarted = false;
        attacked = false;
        skillState = CAnimatorController.e_State.Skill6;
    }

    //--------------------------------------------------------------------------------
    // 스킬이 끝나게 되었다면 호출된다.
    //--------------------------------------------------------------------------------
    public override void OnDestroy()
    {
        // 모든 미사일들 일시 정지를 풀어준다.

        CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
        // The resume calls use the same centre, radius and duration as the pause calls in Attack.
        // If the player has moved since then, the centre is the current position instead.
        pMissileManager.ThePause(false, csl, csl.GetMyTransform().position, clsInfo.fRange, clsInfo.fTotalSkillTime);

        CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        pUnitManager.ThePause(false, csl, csl.GetMyTransform().position, clsInfo.fRange, clsInfo.fTotalSkillTime);

        CMapManager pMapManager = (CMapManager)Manager(CManager.EManagerID.MI_MAP_MANAGER);
        pMapManager.BackGroundShaderRevert();

        CommonOnDestroy();
    }

    //--------------------------------------------------------------------------------
    // 스킬을 갱신 한다. (Update Method)
    // dt => 이전 프레임과 현재 프레임간의 시간차.
    //--------------------------------------------------------------------------------
    public override void Update()
    {
        if (animStarted == false)
        {
            CAnimatorController.e_State animState = csl.GetAnimState();

            if (animState == skillState)
            {
                animStarted = true;
            }
            else
            {
                csl.SetAnimState((int)skillState, false);
            }
        }
        else
        {
            if (attacked == false)
            {
                attacked = true;

                CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
                CUnit pAttackTarget = pUnitManager.SearchToNearestEnemy(csl, false, true);
                // The default aim is clsInfo.fDistance units ahead, replaced by the nearest enemy only when it
                // is within that distance. This uses 3D distance, unlike Shura5.
                Vector3 vTargetPos = csl.GetMyTransform().position + (csl.GetMyModelTransform().forward * clsInfo.fDistance);

                // 공격 대상이 한계 거리 보다 작다면...
                if (pAttackTarget != null)
                {
                    float fDist = Vector3.Distance(csl.GetMyTransform().position, pAttackTarget.GetMyTransform().position);

                    if (fDist < clsInfo.fDistance)
                    {
                        vTargetPos = pAttackTarget.GetMyTransform().position;
                    }
                }

                csl.SetTargetRotation(csl.GetMyTransform().position, vTargetPos);

                // 캐릭터 회전시키는 명령 초기화.
                csl.GetMyTransform().vMoveVelocity = Vector2.zero;

                // Attack must run before the triggers because it sets attackPos.
                Attack();

                // endTime starts at 0, and the end check requires a non-zero value, so the skill
                // cannot end before this line has run.
                endTime = Time.time + clsInfo.fTotalSkillTime;

                CTriggerManager pTriggerManager = (CTriggerManager)Manager(CManager.EManagerID.MI_TRIGGER_MANAGER);

                // 배경을 검게 만든다.
                pTriggerManager.CreateTrigger(
                    new CTriggerBackGroundShaderBlack(Time.time, 0.0f, "Mobile/WhiteScale"));

                // 특정한 시전 시간이 지난 뒤에 캐릭터 근처에 데미지를 주는 트리거를 발동시킨다.
                if (clsInfo.iRefinery > 0)
                {
                    pTriggerManager.CreateTrigger(new CTriggerDamageAreaCircle(Time.time, 0.0f
                                                                                    , csl.iIndex, attackPos, clsFields.clsAttack, clsInfo.fRange
                                                                                    , 0.5f, false));
                }
            }

            CAnimatorController.e_State animState = csl.GetAnimState();

            // The skill ends after the animation leaves Skill6 and clsInfo.fTotalSkillTime seconds have passed
            // since the cast. Final area damage with radius clsInfo.fRange is applied at attackPos.
            if ((animState != skillState) && (endTime != 0.0f) && (endTime < Time.time))
            {
                CTriggerManager pTriggerManager = (CTriggerManager)Manager(CManager.EManagerID.MI_TRIGGER_MANAGER);

                pTriggerManager.CreateTrigger(new CTriggerDamageAreaCircle(Time.time, 0.0f
                                                                                , csl.iIndex, attackPos, clsFields.clsAttack, clsInfo.fRange
                                                                                , 0.5f, false));

                OnDestroy();
            }
        }
    }
    //--------------------------------------------------------------------------------
    // public method end
    //--------------------------------------------------------------------------------

    // 스킬 계승자는 해당 아래부터 사용하시면 됩니다.
    //--------------------------------------------------------------------------------
    // private method
    //--------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------
    // 카메라가 Ray를 발사(PC의 경우 마우스, Mobile의 경우에는 손가락)
    // ray => 카메라에서 발사된 ray
    //--------------------------------------------------------------------------------
    public override bool Shoot(Ray ray)
    {
        return false;
    }

    //--------------------------------------------------------------------------------
    // 데미지가 적용된 후에 호출.
    //--------------------------------------------------------------------------------
    public override void DamageAfterProcess()
    {
        // clsDamageUnit가 null이면 해당 스킬이 몬스터에게 적용되는 스킬이 아니므로 패스한다.
        if (clsDamageUnit == null)
        {
            return;
        }
    }

    //--------------------------------------------------------------------------------
    // 데미지를 입힌 대상에 히트가 되었을 때 호출된다.
    // vPos는 히트이펙트가 나와야 하는 위치로, 몬스터 중앙으로 들어온다.
    //--------------------------------------------------------------------------------
    public override void HitAfterProcess(Vector3 vPos, float fHitEffectRadius = 0.0f)
    {
        // clsDamageUnit가 null이면 해당 스킬이 몬스터에게 적용되는 스킬이 아니므로 패스한다.
        if (clsDamageUnit == null)
        {
            return;
        }
    }
    //--------------------------------------------------------------------------------
    // private method end
    //--------------------------------------------------------------------------------

    private void Attack()
    {
        CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);

        // With clsInfo.iRefinery > 0, missiles in range are destroyed instead of paused. Units are paused in
        // both cases.
        if (clsInfo.iRefinery > 0)
        {
            pMissileManager.DestroyMissileAtRange(csl.iIndex, csl.GetMyTransform().position, clsInfo.fRange, true, false);
        }
        else
        {
            pMissileManager.ThePause(true, csl, csl.GetMyTransform().position, clsInfo.fRange, clsInfo.fTotalSkillTime);
        }

        CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        pUnitManager.ThePause(true, csl, csl.GetMyTransform().position, clsInfo.fRange, clsInfo.fTotalSkillTime);

        attackPos = csl.GetMyTransform().position;

        CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
        pUIManager.AddDamageFX(clsInfo.iDamageFx, csl.GetMyTransform().position, clsInfo.fRange, clsInfo.fTotalSkillTime, false, true);
    }
}

/*
 * Implements a two-stage held skill. While the slot input is held, the caster plays Skill1, aims
 * once at a point and lifts and freezes units there. A button release after at least fToHitTime of
 * holding, or the end of Skill1, moves to stage 2, which plays S_Second1 and fires a missile whose
 * entry depends on how long stage 1 lasted. Update drives the stages through iSkillState, and
 * CheckButton turns input edges into bShootReady. SturnProcess and Sturn keep caught units in
 * Sturned_Unit so that SturnOff can release them in OnDestroy. stRuneOption holds an option type
 * and values stored relative to a "no rune" baseline.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one option entry; both numeric values are stored offset by the CDefine "no rune"
/// constants, so an untouched instance reads back 0.
/// </summary>
public class stRuneOption
{
    public CItem.e_OptionType type;
    public string strOption = null;
    /// <summary>
    /// Starts at the baseline, so fOption returns 0 until assigned; setting fOption = 5 stores
    /// fNoRuneOption + 5, and reading it gives 5 again.
    /// </summary>
    float m_fOption = CDefine.fNoRuneOption;
    int m_iOption = CDefine.noRuneOption;
    public float fOption {
        get { return m_fOption - CDefine.fNoRuneOption; }
        set { m_fOption = CDefine.fNoRuneOption + value; }}
    /// <summary>
    /// Uses the same offset scheme as fOption, but with noRuneOption for the integer value.
    /// </summary>
    public int iOption {
        get { return m_iOption - CDefine.noRuneOption; }
        set { m_iOption = CDefine.noRuneOption + value; }
    }

    public stRuneOption()
    {
    }
}

public class CPlayerSkill_Shura1 : CPlayerSkill
{
    /// <summary>
    /// True while none of the slot's inputs are held; CheckButton recomputes it every frame.
    /// </summary>
    bool c_ButtonUp = true;
    /// <summary>
    /// Seconds spent in stage 1; CheckButton compares it with fToHitTime, and stage 2 uses it to
    /// pick the missile level.
    /// </summary>
    float fHoldTime = 0;
    /// <summary>
    /// Stage counter: 1 is the hold-and-lift stage, 2 is the missile stage.
    /// </summary>
    byte iSkillState;

    /// <summary>
    /// bTargetAim makes aiming happen once; bTargetSearch is reset at each stage change and marks
    /// that the stage's animation has started.
    /// </summary>
    bool bTargetAim = false;
    bool bTargetSearch = false;

    Vector3 vPosition;
    CUnit tSkillTarget = null;
    /// <summary>
    /// Caught units mapped to the position they had when first caught; their x and z are pinned to
    /// it every frame.
    /// </summary>
    Dictionary<CUnit, Vector3> Sturned_Unit = new Dictionary<CUnit, Vector3>();

    /// <summary>
    /// Starts as "up", so a release only counts after at least one frame with the button down
    /// during the skill.
    /// </summary>
    bool bPrevButton = true;
    /// <summary>
    /// Set by a release edge, or by the second SturnProcess call when nothing or only attacking
    /// units were caught; CheckButton needs it to advance the stage.
    /// </summary>
    bool bShootReady = false;

    bool bNotMoveDamage = false;
    float fNotMoveDamageTime = 0f;

    /// <summary>
    /// One-shot flags: the first SturnProcess call schedules damage on the caught units, and the
    /// second decides bShootReady.
    /// </summary>
    bool bSturnColliderAdd = false;
    bool bSturnColliderDelete = false;

    /// <summary>
    /// Set once Sturn holds any unit; the stage-2 missile fires only when it is true.
    /// </summary>
    bool bMagnet = false;

    public override void Start()
    {
        fHoldTime = 0;
        bTargetAim = false;
        bTargetSearch = false;

        iSkillState = 1;

        csl.SetAnimState((int)CAnimatorController.e_State.Skill1, false);
    }

    public override void OnDestroy()
    {
        // Releases caught units before the triggers and the common state are cleared.
        SturnOff();

        CTriggerManager cTriggerManager = (CTriggerManager)Manager(CManager.EManagerID.MI_TRIGGER_MANAGER);
        // Move, missile and circle-damage triggers are removed only for this caster's index;
        // camera shake and vibration are removed for everyone.
        cTriggerManager.RemoveTrigger(csl.iIndex, typeof(CTriggerMove));
        cTriggerManager.RemoveTrigger(typeof(CTriggerShakeCamera));
        cTriggerManager.RemoveTrigger(typeof(CTriggerVibrate));

        cTriggerManager.RemoveTrigger(csl.iIndex, typeof(CTriggerCreateMissile));
        cTriggerManager.RemoveTrigger(csl.iIndex, typeof(CTriggerDamageAreaCircle));

        CommonOnDestroy();
    }

    public override void Update()
    {
        // A stun cancels the skill immediately and releases caught units.
        if (csl.pUnitInfo.bIsStun)
        {
            OnDestroy();
            return;
        }

        // Runs before the stage logic so that a release this frame can already advance
        // iSkillState.
        CheckButton();

        CAnimatorController.e_State state = csl.GetAnimState();
        if (iSkillState == 1)
        {
            // Counts every stage-1 frame, including the frames spent waiting for the animation to
            // start.
            fHoldTime += Time.deltaTime;

            if (bTargetSearch == false)
            {
                if (state == CAnimatorController.e_State.Skill1)
                    bTargetSearch = true;
                else
                   csl.SetAnimState((int)CAnimatorController.e_State.Skill1, false);
            }
            else
            {
                if (!bTargetAim)
                {
                    bTargetAim = true;
                    // Aims once. The point defaults to fDistance straight ahead, and the nearest
                    // enemy replaces it, becoming tSkillTarget, when it is closer than fDistance.
                    // For example, with fDistance 5 an enemy 3 away is chosen, while one 7 away is
                    // ignored.
                    CUnitManager cUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
                    CUnit Target = cUnitManager.SearchToNearestEnemy(csl, false, true);
                    vPosition = csl.GetMyTransform().position + csl.GetMyModelTransform().forward * this.clsInfo.fDistance;
                    if (Target != null)
                    {
                        float fDist = Vector3.Distance(csl.GetMyTransform().position, Target.GetMyTransform().position);
                        if (fDist < clsInfo.fDistance)
                        {
                            vPosition = Target.GetMyTransform().position;
                            tSkillTarget = Target;
                        }
                    }
                    csl.SetTargetRotation(csl.GetMyTransform().position, vPosition);
                    csl.GetMyTransform().vMoveVelocity = Vector2.zero;
                }

                // Runs every stage-1 frame after aiming, so caught units keep rising.
                SturnProcess();

                // Skill1 ending also finishes stage 1, even without a button release.
                if (state != CAnimatorController.e_State.Skill1)
                {
                    iSkillState++;
                    bTargetSearch = false;
                }
            }
        }
        else if (iSkillState == 2)
        {
            if (bTargetSearch == false)
            {
                if (state == CAnimatorController.e_State.S_Second1)
                {
                    bTargetSearch = true;
                    // With fAnimationSpeed 2, this lets the missile fire 0.05 s after S_Second1
                    // starts.
                    fNotMoveDamageTime = Time.time + (0.1f / clsInfo.fAnimationSpeed);
                }
                else
                    csl.SetAnimState((int)CAnimatorController.e_State.S_Second1, false);

                SturnProcess();
            }
            else
            {
                // Units stay held until fNotMoveDamageTime and are then left to SturnOff.
                if (Time.time <= fNotMoveDamageTime)
                    SturnProcess();

                if (fNotMoveDamageTime <= Time.time && !bNotMoveDamage && bMagnet == true)
                {
                    bNotMoveDamage = true;
                    
                    // Missile level from stage-1 time: over 0.7 s gives 2, over 0.35 s gives 1,
                    // otherwise 0. For example, 0.5 s selects entry iReference + 1.
                    int iRangeSkillLvl = 0;
                    if (fHoldTime > 0.7f)
                    { 
                        iRangeSkillLvl = 2;
                    }
                    else if (fHoldTime > 0.35f)
                    {
                        iRangeSkillLvl = 1;
                    }

                    CMissileManager cMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
                    stMissileInfo info = cMissileManager.GetMissileInfo(this.clsInfo.iReference + iRangeSkillLvl);

                    // An entry with code 0 fires nothing, and because bNotMoveDamage is already
                    // set it is not tried again.
                    if (info.iCode == 0)
                        return;
                    CTriggerManager cTriggerManager = (CTriggerManager)Manager(CManager.EManagerID.MI_TRIGGER_MANAGER);
                    cTriggerManager.CreateTrigger(new CTriggerShakeCamera(Time.time + 0.1f, 0, 0.3f, 20, 0.2f, CTriggerShakeCamera.e_ShakeDirection.leftRight));
                    cTriggerManager.CreateTrigger(new CTriggerVibrate(Time.time + 0.1f, 0, 100));
                    cTriggerManager.CreateTrigger(new CTriggerCreateMissile(Time.time, 0, csl.iIndex, 0, vPosition, info.iCode, info.fSpeed, clsFields.clsAttack, 0));
                }

                // Ends the skill once the stage animation is no longer playing.
                if ((iSkillState == 1 && state != CAnimatorController.e_State.Skill1) || (iSkillState == 2 && state != CAnimatorController.e_State.S_Second1)) 
                {
                    OnDestroy();
                }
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

    public override void HitAfterProcess(Vector3 v3StartPosition, float fHitDelay=0)
    {
        if (this.clsDamageUnit == null)
            return;
    }

    /// <summary>
    /// The slot number selects which key, on-screen button and joystick button count as the skill
    /// input, and any of them held makes c_ButtonUp false. For slot values other than 0–2,
    /// c_ButtonUp keeps its last value.
    /// </summary>
    void CheckButton()
    {
        CUIManager cUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);

        switch(clsSlot.iSelectSlotType)
        {
        case 0:
            this.c_ButtonUp = !Input.GetKey(KeyCode.Alpha1)
                        && !cUIManager.cUIBase.GetUIButtonPressed("btt_skill_set0")
                        && !Input.GetKey("joystick button 2")
                        ;
            break;
        case 1:
            this.c_ButtonUp = !Input.GetKey(KeyCode.Alpha2)
                        && !cUIManager.cUIBase.GetUIButtonPressed("btt_skill_set1")
                        && !Input.GetKey("joystick button 3")
                        ;
            break;
        case 2:
             this.c_ButtonUp = !Input.GetKey(KeyCode.Alpha3)
                        && !cUIManager.cUIBase.GetUIButtonPressed("btt_skill_set2")
                        && !Input.GetKey("joystick button 1")
                        ;
            break;
        }

        // Detects the press-to-release edge: down last frame, up this frame.
        if(!bShootReady && !bPrevButton && this.c_ButtonUp)
        {
            bShootReady = true;
        }

        // Advances only after aiming and after stage 1 has lasted fToHitTime. With fToHitTime 0.3
        // and a release at 0.2 s, the advance waits until 0.3 s.
        if (bShootReady && iSkillState != 2 && bTargetAim && clsInfo.fToHitTime <= fHoldTime)
        {
            iSkillState++;
            bTargetSearch = false;
        }

        bPrevButton = this.c_ButtonUp;
    }

    /// <summary>
    /// Catches units every call: with iRefinery 0 only tSkillTarget, otherwise every attackable
    /// unit within fRange (2D) of the aim point. The first call schedules one damage trigger per
    /// unit caught so far. The second call sets bShootReady if nothing was caught or if every
    /// caught unit with unit info is attacking. Later calls only catch and lift.
    /// </summary>
    void SturnProcess()
    {
        if (clsInfo.iRefinery == 0)
        {
            Sturn(tSkillTarget);
        }
        else
        {
            CUnitManager cUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
            CUnit clsTarget = null;
            for (int i = 0; i < cUnitManager.Unit.Count; i++)
            {
                clsTarget = cUnitManager.Unit[i];
                if (CDefine.GetDistance2D(vPosition, clsTarget.GetMyTransform().position) <= clsInfo.fRange)
                {
                    if (cUnitManager.AttackAble(csl, clsTarget, true))
                    {
                        Sturn(clsTarget);
                    }
                }
            }
        }

        if (bSturnColliderAdd == false)
        {
            bSturnColliderAdd = true;
            CTriggerManager cTriggerManager = (CTriggerManager)Manager(CManager.EManagerID.MI_TRIGGER_MANAGER);

            foreach (CUnit cUnit in Sturned_Unit.Keys)
            {
                if(cUnit != null)
                {
                    cTriggerManager.CreateTrigger(
                        new CTriggerSkillDamage(Time.time, 0, csl.iIndex, cUnit.iIndex, clsFields.clsAttack
                        , 0.5f)
                        ); 
                }

            }
        }
        else if (bSturnColliderDelete == false)
        {
            bSturnColliderDelete = true;

            // With no caught units there is nothing to hold, so the release is not waited for.
            if (Sturned_Unit.Count == 0)
            {
                bShootReady = true;
            }

            bool bAllAttacking = true;
            foreach(CUnit cUnit in Sturned_Unit.Keys)
            {
                if (cUnit != null && cUnit.pUnitInfo != null && cUnit.pUnitInfo.bIsAttack == false)
                {
                    bAllAttacking = false;
                    break;
                }
            }

            if(bAllAttacking)
                bShootReady = true;
        }
    }
    /// <summary>
    /// Skips null units, units without info and units that are attacking. The first catch stores
    /// the unit's position and idles it. Every call re-flags the unit as stopped, pins its x and z,
    /// and raises y by deltaTime × fSwitchTime, so height keeps growing; with fSwitchTime 2 at 60
    /// fps that is about 0.033 per frame.
    /// </summary>
    void Sturn(CUnit Target)
    {
        if (Target == null)
            return;
        if (Target.pUnitInfo == null)
            return;
        if (Target.pUnitInfo.bIsAttack)
            return;

        if (!Sturned_Unit.ContainsKey(Target))
        {
            Sturned_Unit.Add(Target, Target.GetMyTransform().position);
            Target.Idle(true);
        }

        Target.pUnitInfo.bIsStop = true;
        Target.pUnitInfo.bIsNotMove = true;
        
        Target.GetMyTransform().position.x = Sturned_Unit[Target].x;
        Target.GetMyTransform().position.z = Sturned_Unit[Target].z;
        Vector3 vLiftedPos = Target.GetMyTransform().position;
        vLiftedPos.y += Time.deltaTime * clsInfo.fSwitchTime;
        Target.GetMyModel().position = Target.GetMyTransform().position = vLiftedPos;

        bMagnet = true;
    }
    /// <summary>
    /// Clears the stop flags on every caught unit and leaves their positions as they are.
    /// </summary>
    void SturnOff()
    {
        foreach (CUnit Unit in Sturned_Unit.Keys)
        {
            Unit.pUnitInfo.bIsStop = false;
            Unit.pUnitInfo.bIsNotMove = false;
        }
    }
}

/*
 * Runs a multi-volley arrow skill. It holds the Skill5 animation, fires one arrow per volley at
 * the nearest enemy not yet aimed at, and tracks each arrow in a slot so it can bounce on to
 * further enemies. Update calls AttackReady to pick a target and set attackTime, then calls Attack
 * once that time passes, which creates the missile and stores its handle in the first free slot.
 * IsPossibleNextAttack then clears attackReady to begin the next volley. AddHitMonster records a
 * hit and has LaunchMissile re-fire from the hit point into the same slot, and the skill ends once
 * the animation has left Skill5 and every slot is finished.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

//----------------------------------------------------------------------------
// CPlayerSkill Shura5
//----------------------------------------------------------------------------
public class CPlayerSkill_Shura5 : CPlayerSkill
{
    //--------------------------------------------------------------------------------
    // 멤버 변수 Start
    //--------------------------------------------------------------------------------
    private int targetHandle;
    /// <summary>
    /// Its origin is the player position raised by 0.5, and Attack reads only that origin as the
    /// shoot position.
    /// </summary>
    private Ray attackRay;
    private Vector3 targetPos;
    private bool attacked;
    private float attackTime;
    private float elapsedTime;
    /// <summary>
    /// Incremented by each AttackReady, so it counts prepared volleys: 1 selects the first-volley
    /// delay, its parity picks the effect socket, and IsPossibleNextAttack compares it with
    /// clsInfo.btVolleyCount.
    /// </summary>
    private byte attackCount;
    private bool animStarted;
    /// <summary>
    /// False means the next animated Update must call AttackReady; IsPossibleNextAttack is what
    /// sets it back to false between volleys.
    /// </summary>
    private bool attackReady;
    private CAnimatorController.e_State skillState;
    /// <summary>
    /// Unit indexes aimed at by volleys, in volley order; SearchTarget skips them and empties the
    /// list once every enemy in range has been used.
    /// </summary>
    private List<int> targetedUnits = new List<int>();
    /// <summary>
    /// One slot per volley. Start adds clsInfo.btVolleyCount slots, and IsPossibleNextAttack stops at that many
    /// attacks, so each volley finds a free slot.
    /// </summary>
    private List<cReflectMissile> reflectMissiles = new List<cReflectMissile>();

    // 이 부분은 스킬 제작자가 수정하지 마시기 바랍니다.
    // cReflectMissile class
    //---------------------------------------------------------------
    public class cReflectMissile
    {
        /// <summary>
        /// Zero means no arrow has been fired into this slot yet; each bounce replaces it with the
        /// new missile's handle.
        /// </summary>
        public int missileHandle;
        /// <summary>
        /// Number of shots from this slot, the first shot included, checked against
        /// clsInfo.btBounceCount.
        /// </summary>
        public byte reflectCount;
        public List<int> targetedUnits = new List<int>();
        /// <summary>
        /// Units this slot's arrow has hit; bounce searches skip them and IsHitMonster reads them.
        /// </summary>
        public List<int> hitUnits = new List<int>();
        public bool reserved;
        public bool isFinished;
    }
    //--------------------------------------------------------------------------------
    // 멤버 변수 End
    //--------------------------------------------------------------------------------

    //--------------------------------------------------------------------------------
    // 생성자
    //--------------------------------------------------------------------------------
    public CPlayerSkill_Shura5()
    {
    }

    //--------------------------------------------------------------------------------
    // 스킬을 시작한다.
    //--------------------------------------------------------------------------------
    public override void Start()
    {
        // Per-cast timing and phase flags are reset here.
        elapsedTime = 0.0f;
        animStarted = false;
        attackReady = false;
        skillState = CAnimatorController.e_State.Skill5;

        // Slots are appended and never removed here, so calling Start again on the same instance
        // would grow the list past clsInfo.btVolleyCount.
        for (byte a = 0; a < clsInfo.btVolleyCount; ++a)
        {
            reflectMissiles.Add(new cReflectMissile());
        }
    }

    //--------------------------------------------------------------------------------
    // 스킬이 끝나게 되었다면 호출된다.
    //--------------------------------------------------------------------------------
    public override void OnDestroy()
    {
        CommonOnDestroy();
    }

    //--------------------------------------------------------------------------------
    // 스킬을 갱신 한다. (Update Method)
    // dt => 이전 프레임과 현재 프레임간의 시간차.
    //--------------------------------------------------------------------------------
    public override void Update()
    {
        // When csl.pUnitInfo.bIsStun is set, no new arrows will fill empty slots. If the first slot never
        // got an arrow, the skill ends now. Otherwise every unfilled slot is marked finished so
        // the end check can pass.
        if (csl.pUnitInfo.bIsStun == true)
        {
            // Slot 0 is the first one Attack fills, so a zero handle there means no arrow has been
            // fired at all.
            if (reflectMissiles[0].missileHandle == 0)
            {
                OnDestroy();
                return;
            }

            for (byte a = 0; a < reflectMissiles.Count; ++a)
            {
                if (reflectMissiles[a].missileHandle == 0)
                {
                    // Setting attacked also stops the pending Attack call in the animated branch,
                    // so no arrow leaves while stunned.
                    attacked = true;
                    reflectMissiles[a].isFinished = true;
                }
            }
        }

        // elapsedTime counts from Start, not from the last volley. It is compared against clsInfo.fTotalSkillTime
        // / clsInfo.fAnimationSpeed to allow the next volley.
        elapsedTime += Time.deltaTime;

        // First phase: Skill5 is requested every frame until the animator reports it as the next
        // state, and no attack logic runs before that.
        if (animStarted == false)
        {
            CAnimatorController.e_State animState = csl.GetNextAnimState();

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
            CAnimatorController.e_State animState = csl.GetAnimState();
            CAnimatorController.e_State nextAnimState = csl.GetNextAnimState();

            // AttackReady must run before the attack check below, because it sets attackTime;
            // attacked is cleared so that Attack fires exactly once when that time passes.
            if (attackReady == false)
            {
                attackReady = true;
                AttackReady();
                attacked = false;
            }

            if ((attackReady == true) && (attacked == false) && (attackTime < Time.time))
            {
                attacked = true;
                Attack();
            }

            // Slot states are refreshed before the end check, so a missile that vanished this
            // frame counts as finished now.
            ExistMissile();

            // Unfilled slots keep isFinished false, so the skill cannot end before all volleys
            // have fired unless the stun branch marked them.
            bool bStateOff = true;

            for (byte a = 0; a < reflectMissiles.Count; ++a)
            {
                if (reflectMissiles[a].isFinished == false)
                {
                    bStateOff = false;
                    break;
                }
            }

            // Both the current and the next animator state must differ from Skill5, so a pending
            // transition back into the skill keeps it alive.
            if ((animState != skillState) && (nextAnimState != skillState) && (bStateOff == true))
            {
                OnDestroy();
            }
        }

        // With fTotalSkillTime 1 and fAnimationSpeed 2 the threshold is 0.5 s; because elapsedTime
        // is never reset, later volleys follow each fired arrow after only the fVolleyTime delay,
        // e.g. 0.3/2 = 0.15 s.
        if (IsPossibleNextAttack() == true)
        {
            attackReady = false;
        }
    }

    //--------------------------------------------------------------------------------
    // 미사일 존재 유무 확인
    //--------------------------------------------------------------------------------
    private void ExistMissile()
    {
        CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);

        for (byte a = 0; a < reflectMissiles.Count; ++a)
        {
            // Slots with no arrow yet are skipped, so they keep whatever isFinished value they
            // already have.
            if (reflectMissiles[a].missileHandle != 0)
            {
                CMissile missile = pMissileManager.GetMissile(reflectMissiles[a].missileHandle);
                // Reassigned every frame, so a slot that bounced into a new live missile becomes
                // unfinished again.
                reflectMissiles[a].isFinished = (missile == null);
            }
        }
    }

    //--------------------------------------------------------------------------------
    // 공격대상 결정
    //--------------------------------------------------------------------------------
    private void AttackReady()
    {
        // Incremented before targeting, so the first call sees 1.
        ++attackCount;

        Vector3 vPos = csl.GetMyTransform().position;
        // The raised point is both the search origin and the arrow's launch point.
        vPos.y += 0.5f;

        // Passing true lets targets cycle: with enemies A (nearer) and B and three volleys, the
        // picks are A, B, then the list is cleared and A is chosen again.
        CUnit pAttackTarget = SearchTarget(vPos, targetedUnits, clsInfo.fDistance, true);

        if (pAttackTarget != null)
        {
            targetHandle = pAttackTarget.iIndex;
            targetPos = pAttackTarget.GetMyTransform().position;
            // After a cycle reset this index starts the fresh list.
            targetedUnits.Add(pAttackTarget.iIndex);
        }
        else
        {
            // With no enemy in range, the arrow is aimed clsInfo.fRange units straight ahead of the
            // player model, and targetHandle keeps its previous value.
            targetPos = csl.GetMyModelTransform().position + (csl.GetMyModelTransform().forward * clsInfo.fRange);
        }

        Vector3 vDir = (targetPos - vPos).normalized;

        attackRay = new Ray(vPos, vDir);

        if (attackCount == 1)
        {
            // The first volley waits clsInfo.fToHitTime / clsInfo.fAnimationSpeed seconds and later ones wait clsInfo.fVolleyTime /
            // clsInfo.fAnimationSpeed. For example, with fToHitTime 0.4 and fAnimationSpeed 2, the first arrow leaves 0.2 s after
            // aiming.
            attackTime = Time.time + (clsInfo.fToHitTime / clsInfo.fAnimationSpeed);

            CAnimatorController.e_State animState = csl.GetAnimState();
            CAnimatorController.e_State nextAnimState = csl.GetNextAnimState();

            // Turning only on the first volley and only outside a roll leaves a roll's facing
            // untouched.
            if ((animState != CAnimatorController.e_State.Roll) && (nextAnimState != CAnimatorController.e_State.Roll))
            {
                csl.SetTargetRotation(csl.GetMyTransform().position, targetPos);

                // 캐릭터 회전시키는 명령 초기화.
                csl.GetMyTransform().vMoveVelocity = Vector2.zero;
            }
        }
        else
        {
            attackTime = Time.time + (clsInfo.fVolleyTime / clsInfo.fAnimationSpeed);
        }
    }

    //--------------------------------------------------------------------------------
    // 공격대상을 찾는다.
    //--------------------------------------------------------------------------------
    private CUnit SearchTarget(Vector3 vPos, List<int> targetedUnit, float fEnemyFindRange, bool bFindForMovement)
    {
        // Finds the nearest attackable unit within fEnemyFindRange by 2D distance whose iIndex is
        // not in targetedUnit; with equal distances the earlier unit in the manager list wins,
        // since the comparison is strict.
        CUnit pNearEnemyUnit = null;
        CUnit pEnemyUnit = null;
        CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        // Despite its name, this holds the smallest distance found so far.
        float fMaxDist = float.MaxValue;

        for (int j = 0; j < pUnitManager.Unit.Count; ++j)
        {
            pEnemyUnit = pUnitManager.Unit[j];

            if (pUnitManager.AttackAble(csl, pEnemyUnit, true, true, false) == false)
            {
                continue;
            }

            float fDistance = CDefine.GetDistance2D(vPos, pEnemyUnit.GetMyTransform().position);

            if (fDistance > fEnemyFindRange)
            {
                continue;
            }

            bool Skip = false;

            for (int i = 0; i < targetedUnit.Count; ++i)
            {
                if (targetedUnit[i] == pEnemyUnit.iIndex)
                {
                    Skip = true;
                    break;
                }
            }

            if (Skip == false)
            {
                if (fDistance < fMaxDist)
                {
                    fMaxDist = fDistance;
                    pNearEnemyUnit = pEnemyUnit;
                }
            }
        }

        // Bounce searches stop here and may return null; LaunchMissile handles its own fallbacks.
        if (bFindForMovement == false)
        {
            return pNearEnemyUnit;
        }

        fMaxDist = float.MaxValue;

        // The second pass runs only when exclusions blocked every candidate; it clears the
        // caller's list object itself, and with the list empty it simply returns the nearest unit
        // in range.
        if ((targetedUnit.Count > 0) && (pNearEnemyUnit == null))
        {
            targetedUnit.Clear();

            for (int j = 0; j < pUnitManager.Unit.Count; ++j)
            {
                pEnemyUnit = pUnitManager.Unit[j];

                if (pUnitManager.AttackAble(csl, pEnemyUnit, true, true, false) == false)
                {
                    continue;
                }

                float fDistance = CDefine.GetDistance2D(vPos, pEnemyUnit.GetMyTransform().position);

                if (fDistance > fEnemyFindRange)
                {
                    continue;
                }

                bool Skip = false;

                for (int i = 0; i < targetedUnit.Count; ++i)
                {
                    if (targetedUnit[i] == pEnemyUnit.iIndex)
                    {
                        Skip = true;
                        break;
                    }
                }

                if (Skip == false)
                {
                    if (fDistance < fMaxDist)
                    {
                        fMaxDist = fDistance;
                        pNearEnemyUnit = pEnemyUnit;
                    }
                }
            }
        }

        // Still null when no attackable unit lies within range.
        return pNearEnemyUnit;
    }

    //--------------------------------------------------------------------------------
    // 화살 발사
    //--------------------------------------------------------------------------------
    private void Attack()
    {
        CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
        stMissileInfo mi = pMissileManager.GetMissileInfo(clsInfo.iReference);

        // A zero code means no missile info for clsInfo.iReference; no missile is created, the
        // slot stays empty and attacked stays true.
        if (mi.iCode == 0)
        {
            return;
        }

        int dwAttackCount = attackCount;
        float fAngle = 0.0f;
        float fAngleZ = 0.0f;
        // Odd volleys (1, 3, ...) keep the ArrowSocket effect point and even volleys use
        // ArrowSocket2.
        int dwDivideCount = Mathf.FloorToInt(dwAttackCount % 2);
        string sSocketName = "ArrowSocket";

        if (dwDivideCount == 0)
        {
            fAngle = 90.0f;
            fAngleZ = 0.2f;
            sSocketName = "ArrowSocket2";
        }
        else
        {
            fAngle = 270.0f;
            fAngleZ = 0.2f;
        }

        // The arrow starts at the aim point raised 0.5 above the player, not at a socket; sockets
        // only place the shoot effect.
        Vector3 vShootPos = attackRay.origin;

        int missileHandle = pMissileManager.CreateMissile(	csl, null, targetPos
                                                            , mi.iCode, mi.fSpeed, clsFields.clsAttack, Time.time
                                                            , "", Vector3.zero, vShootPos
                                                            , CUnit.e_UnitType.user
                                                            , Vector3.zero, false, targetHandle);

        for (byte a = 0; a < reflectMissiles.Count; ++a)
        {
            // The first slot with a zero handle takes the missile, and its reflectCount becomes 1
            // for this first shot.
            if (reflectMissiles[a].missileHandle == 0)
            {
                reflectMissiles[a].missileHandle = missileHandle;
                ++reflectMissiles[a].reflectCount;

                if (0 < targetedUnits.Count)
                {
                    // Walks down from the slot index until it is below the list length and copies
                    // that entry, e.g. slot 2 with two targeted units copies targetedUnits[1].
                    for (byte i = a; i >= 0; --i)
                    {
                        if (i < targetedUnits.Count)
                        {
                            reflectMissiles[a].targetedUnits.Add(targetedUnits[i]);
                            break;
                        }
                    }
                }

                break;
            }
        }

        // ArrowSocket must exist in dicBip, because this indexer is read before the ContainsKey check
        // and serves as the fallback.
        Vector3 vShootEffectPos = csl.pVisual.dicBip["ArrowSocket"].position;

        if (csl.pVisual.dicBip.ContainsKey(sSocketName))
        {
            vShootEffectPos = csl.pVisual.dicBip[sSocketName].position;
        }

        CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
        pUIManager.ShootEffect(vShootEffectPos);
    }

    //--------------------------------------------------------------------------------
    // 미사일 발사
    //--------------------------------------------------------------------------------
    private void LaunchMissile(ref int missileHandle, ref byte reflectCount, ref List<int> targetedUnits, ref List<int> hitUnits, ref bool reserved, ref bool isFinished
                                        , Vector3 hitPoint)
    {
        // Each slot may bounce up to clsInfo.btBounceCount times in total, counting the first shot. After that the
        // arrow is not re-fired and ExistMissile marks it finished.
        if (reflectCount < clsInfo.btBounceCount)
        {
            // The attempt is counted before the search, so a bounce that finds no target still
            // uses up one of the allowed shots.
            reflectCount = (byte)(reflectCount + 1);

            // The search starts at the hit point, uses clsInfo.fBounceRange and excludes only
            // units already hit by this arrow, with no automatic list reset.
            CUnit pTarget = SearchTarget(hitPoint, hitUnits, clsInfo.fBounceRange, false);

            if (pTarget == null)
            {
                // Each list is trimmed to its last entry, so earlier units become valid again but
                // the most recent one is still excluded, e.g. hitUnits [A,B,C] becomes [C].
                if (targetedUnits.Count > 1)
                {
                    targetedUnits.RemoveRange(0, targetedUnits.Count - 1);
                }

                if (hitUnits.Count > 1)
                {
                    hitUnits.RemoveRange(0, hitUnits.Count - 1);
                }

                pTarget = SearchTarget(hitPoint, hitUnits, clsInfo.fBounceRange, false);

                if (pTarget == null)
                {
                    // With both lists empty, any attackable unit within bounce range qualifies,
                    // including the one just hit.
                    targetedUnits.Clear();
                    hitUnits.Clear();

                    pTarget = SearchTarget(hitPoint, hitUnits, clsInfo.fBounceRange, false);

                    if (pTarget == null)
                    {
                        // The handle is left unchanged, so ExistMissile will reassign isFinished
                        // on the next frame based on whether that missile still exists.
                        isFinished = true;
                    }
                }
            }

            if (pTarget != null)
            {
                targetedUnits.Add(pTarget.iIndex);
                CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
                stMissileInfo mi = pMissileManager.GetMissileInfo(clsInfo.iReference2);

                // With no info for clsInfo.iReference2 the slot keeps its old handle and no new
                // arrow is made.
                if (mi.iCode == 0)
                {
                    return;
                }

                // 공격시작지점.
                Vector3 vAttackBegine = hitPoint;
                // The bounce heads for the new target's transform position, starting from the hit
                // point.
                Vector3 vAttackEnd = pTarget.GetMyTransform().position;
                // 공격 방향 벡터를 구한다.
                Vector3 vAttackDir = (vAttackEnd - vAttackBegine).normalized;
                // 공격시작지점 에서 공격 방향으로 쏠 광선을 만든다.
                Ray AttackRay = new Ray(vAttackBegine, vAttackDir);

                // The slot takes the new handle so later hits on this missile are matched in
                // AddHitMonster and IsHitMonster.
                missileHandle = pMissileManager.CreateMissile(	csl, null, vAttackEnd
                                                        , mi.iCode, mi.fSpeed, clsFields.clsAttack, Time.time
                                                        , "", Vector3.zero, vAttackBegine
                                                        , CUnit.e_UnitType.user
                                                        , Vector3.zero, false, pTarget.iIndex);
            }
        }
    }
    //--------------------------------------------------------------------------------
    // 다음 공격 가능한지 여부 확인.
    //--------------------------------------------------------------------------------
    public bool IsPossibleNextAttack()
    {
        // 최대 공격 횟수를 초과 했다면...
        if (attackCount >= clsInfo.btVolleyCount)
        {
            // With btVolleyCount 3, AttackReady runs for counts 1, 2 and 3, and this returns false
            // from then on.
            return false;
        }

        // A new volley needs the previous arrow fired, targeting done and the scaled total skill
        // time passed since Start.
        if ((attacked == true) && (attackReady == true)
                && ((clsInfo.fTotalSkillTime / clsInfo.fAnimationSpeed) < elapsedTime))
        {
            return true;
        }

        return false;
    }

    //--------------------------------------------------------------------------------
    // 카메라가 Ray를 발사(PC의 경우 마우스, Mobile의 경우에는 손가락)
    // ray => 카메라에서 발사된 ray
    //--------------------------------------------------------------------------------
    public override bool Shoot(Ray ray)
    {
        // Camera rays are ignored; aiming comes only from SearchTarget.
        return false;
    }

    //--------------------------------------------------------------------------------
    // 데미지가 적용된 후에 호출.
    //--------------------------------------------------------------------------------
    public override void DamageAfterProcess()
    {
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
    public byte GetAttackCount()
    {
        // Counts prepared volleys, including one whose arrow has not yet left.
        return attackCount;
    }

    /// <summary>
    /// Finds the slot that owns the hitting missile; a missile owned by no slot is ignored.
    /// </summary>
    public void AddHitMonster(CMissile pMissile, int unitHandle)
    {
        for (byte a = 0; a < reflectMissiles.Count; ++a)
        {
            if (reflectMissiles[a].missileHandle == pMissile.iIndex)
            {
                reflectMissiles[a].hitUnits.Add(unitHandle);
                // Slot fields go by reference, so LaunchMissile updates the slot directly, with
                // the missile's current position as the bounce origin.
                LaunchMissile(ref reflectMissiles[a].missileHandle, ref reflectMissiles[a].reflectCount, ref reflectMissiles[a].targetedUnits, ref reflectMissiles[a].hitUnits, ref reflectMissiles[a].reserved, ref reflectMissiles[a].isFinished, pMissile.clsMove.position);
                break;
            }
        }
    }

    /// <summary>
    /// Returns true only if a slot holding this missile's handle already lists the unit among its
    /// hits.
    /// </summary>
    public bool IsHitMonster(CMissile pMissile, int unitHandle)
    {
        for (byte a = 0; a < reflectMissiles.Count; ++a)
        {
            if (reflectMissiles[a].missileHandle == pMissile.iIndex)
            {
                for (int i = 0; i < reflectMissiles[a].hitUnits.Count; ++i)
                {
                    if (reflectMissiles[a].hitUnits[i] == unitHandle)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
}

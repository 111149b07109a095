/*
 * Handles trigger contacts for the colliders of units and missiles. Each instance sits on one
 * collider part of a unit (body, head, weapon and so on) or on a missile, and gets its owner
 * through SetUnit or SetMissile. OnTriggerEnter then works out what a contact means. A missile
 * that touches a collider with no CCollisionProcess is treated as hitting terrain. When two
 * missiles touch, one or both are removed depending on their destroy types. A contact on a unit's
 * BODY picks the struck sub-part with a ray and passes damage to the unit manager. A per-instance
 * hit list stops the same target from being handled twice until EnableCollider or SetMissile
 * clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


// 충돌 체크
// 미사일일경우 m_pUnit
// 유저나 몬스터일 경우 m_pMissile

public class CCollisionProcess : MonoBehaviour
{
	/// <summary>
	/// OnTriggerEnter only accepts contacts on a target's BODY collider. It then picks a more
	/// specific part, other than BODY or WEAPON, by ray, and the chosen part's DAMAGE_PERCENT and
	/// SLOW_PERCENT go into the damage call.
	/// </summary>
	public enum e_CollisionPart
	{
		BODY, // 몸당이
		HEAD, // 대가리
		ARM,
		LEG,
		WEAK_POINT,
		WEAPON,
	}
	/// <summary>
	/// On the attacker's side, a WEAPON part lets a unit with no missile and no body attack still
	/// deal contact damage.
	/// </summary>
	public e_CollisionPart COLLISION_PART;
	public bool BROKEN;		// 파괴대상(몬스터 : 부셔짐, 하이드런트: 원자력로폭발)
	/// <summary>
	/// When set, EnableCollider turns the collider on only if the condition it is given appears in
	/// SWITCH_CONDITION. When clear, the condition is ignored.
	/// </summary>
	public bool SWITCH;		// 스위치 켜져있을때만 충돌. 내 몸으로 막을 수 있는 스킬일 경우
	public float WEEK_THICKNESS = 0.1f;
	/// <summary>
	/// Read from the struck part, not from the attacker, and passed to DamageProcess.
	/// </summary>
	public float DAMAGE_PERCENT; // 데미지 퍼센트
	public float SLOW_PERCENT;   // 슬로우 퍼센트

	public List<int> SWITCH_CONDITION = new List<int>();

	/// <summary>
	/// Damage source for every hit, missiles included. OnTriggerEnter skips the contact when this
	/// is null.
	/// </summary>
	private CUnit m_pUnit;
	private CMissile m_pMissile;
	/// <summary>
	/// Targets already handled since the last clear. AddHit appends to it; EnableCollider and
	/// SetMissile empty it.
	/// </summary>
	private List<cHitInfo> m_lstHit = new List<cHitInfo>();
	private int m_iSkillIndex;
	/// <summary>
	/// Owner's x scale multiplied by the collider's dimensions; see SetUnit and SetMissile.
	/// </summary>
	private float m_fSize;
	/// <summary>
	/// When not zero, OnTriggerEnter uses this instead of the target's closest bounds point as the
	/// effect position.
	/// </summary>
	private Vector3 m_v3HittedPoint = Vector3.zero;

	public CUnit GetUnit()
	{
		return (m_pUnit);
	}

	public CMissile GetMissile()
	{
		return (m_pMissile);
	}

	public float GetSize()
	{
		return (m_fSize);
	}

	//=========================================================
	// 기능 : collider(trigger) 유효여부
	//=========================================================
	public void EnableCollider(bool bValue, int iSwitchCondition = 0)
	{
		// 초기화

		m_lstHit.Clear();                                                                                                          
		// Turning on first switches both the component and the collider off, so the enable that
		// follows is an off-to-on change for the trigger.
		if (bValue == true)
		{
			// A switched part can turn a request to enable into a disable. For example, with
			// SWITCH_CONDITION {2, 5} and condition 3 the collider ends up off.
			bValue = checkSwitch(iSwitchCondition);
			enabled = false; // trigger 동작을 하도록 한번 끈다.
			if (GetComponent<Collider>() != null)
				GetComponent<Collider>().enabled = false;
		}

		enabled = bValue;
		if (GetComponent<Collider>() != null)
			GetComponent<Collider>().enabled = bValue;

		// 이미 죽어서 드랍중일 경우는 exception
		if (m_pUnit != null && m_pUnit.pUnitInfo != null && m_pUnit.pUnitInfo.bDied == true)
		{
			// A dead unit's part colliders are forced off, but a collider carrying a missile stays
			// as requested, so the missile keeps hitting after its owner dies.
			if (m_pMissile == null)
			{
				enabled = false; // trigger 동작을 끈다.
				if (GetComponent<Collider>() != null)
					GetComponent<Collider>().enabled = false;
			}
		}
	}

	//=========================================================
	// 기능 : collider(trigger) 유효 여부
	//=========================================================
	public bool	IsEnableCollider()
	{
		// Reports the collider's own enabled state, not the component's flag, and returns false
		// when there is no collider.
		if (GetComponent<Collider>() != null)
			return (GetComponent<Collider>().enabled);
		return (false);
	}

	//=========================================================
	// 기능 : 엑티브 스킬일 경우 스킬 인덱스 설정
	//=========================================================
	public void SetSkillIndex(int iIndex)
	{
		// SetMissile also overwrites this with the missile's skill index. On a user unit, a
		// non-zero value selects the per-skill hit rules in OnTriggerEnter.
		m_iSkillIndex = iIndex;
	}

	public int GetSkillIndex()
	{
		return (m_iSkillIndex);
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	public void Update()
	{
	}

	//=========================================================
	// 기능 : 트리거 체크
	//=========================================================
	bool OnTriggerEnter(Collider other)
	{
		// Every early exit returns false, including all terrain and missile-versus-missile
		// contacts. True is returned once the unit path reaches the end.
		if (other == null)
			return (false);
		CCollisionProcess pController = (CCollisionProcess)other.GetComponent(typeof(CCollisionProcess));
		// A collider without CCollisionProcess is either a drop item, which is ignored, or
		// terrain, which matters only when this side is a missile.
		if (pController == null)
		{
			CDropItem pDropItem = (CDropItem)other.GetComponent(typeof(CDropItem));
			if (pDropItem != null)
				return (false);
			// 미사일일경우 지형체크도 한다.
			if (m_pMissile != null)
			{
				// Terrain contacts are ignored until one frame's duration has passed since the
				// missile's fStartTime.
				if (Time.time < m_pMissile.fStartTime + Time.deltaTime)
					return (false);
				// Terrain is keyed by collider name, so terrain colliders that share a name count
				// as one hit.
				if (IsHit(cHitInfo.e_Type.etc, 0, other.name) == true)
					return (false); // 맞은거면 그다음은 것들은 통과
				AddHit(cHitInfo.e_Type.etc, 0, other.name);

				CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
				CSoundManager pSoundManager = (CSoundManager)Manager(CManager.EManagerID.MI_SOUND_MANAGER);

                Vector3 vFXPos = m_pMissile.clsMove.position;
                Collider collider = GetComponent<Collider>();
                if (collider != null)
                {
                    // The effect goes at the point of this collider's bounds nearest its own
                    // transform. Without a collider it falls back to the missile's move position.
                    vFXPos = collider.ClosestPointOnBounds(collider.transform.position);
                }
                pUIManager.AddDamageFX(m_pMissile.sMissileInfo.strExplosionFile, vFXPos, m_pMissile.sMissileInfo.fExplosionScale, 0.0f, false, false);
				pSoundManager.AddPlay(m_pMissile.sMissileInfo.strExplosionSound);

				CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
				// Missiles whose eDestroy is impossibleImmuneWall survive terrain, yet they still
				// play the effect and still run both summon calls below.
				if (m_pMissile.sMissileInfo.eDestroy != stMissileInfo.e_Destroy.impossibleImmuneWall) // 삭제하지 못하는 종류의 미사일이 아니라면
					pMissileManager.RemoveMissile(m_pMissile.iIndex);
				// 소환될 미사일에 대한 처리 : 웨이브 몬스터(지면에 착탄)
				pMissileManager.SummonWaveMonster(m_pMissile, stMissileInfo.e_SpecialInvoke.summonWave_parabolicGround);
				// Both summon calls run for each new terrain contact, each with its own invoke
				// kind.
				pMissileManager.SummonWaveMonster(m_pMissile, stMissileInfo.e_SpecialInvoke.summonWave_parabolicGroundAndHit);
			}
			return (false);
		}

		//미사일과 충돌
		if (pController.m_pMissile != null)
		{
			// Missile-versus-missile contacts are handled only from a missile's side. A unit part
			// touching a missile returns here.
			if (m_pMissile == null)
				return (false);
			if (m_pMissile.pUnit == null)
				return (false); // 미사일이 죽어있으면 exception
			if (pController.m_pMissile.pUnit == null)
				return (false); // 미사일이 죽어있으면 exception
			// Missiles whose owners share a unit index never interact.
			if (pController.m_pMissile.pUnit.iIndex == m_pMissile.pUnit.iIndex)
				return (false); // 아군미사일은 무시
			CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);

			// The other missile's owner is passed first and this missile's owner second.
			if (pUnitManager.AttackAble(pController.m_pMissile.pUnit, m_pMissile.pUnit, false, true, false) == false)
				return (false); // 공격가능하지 않은 대상이라면 체크 끝

			// 이미 체크가 된 놈이라면
			if (IsHit(cHitInfo.e_Type.missile, pController.m_pMissile.iIndex, pController.m_pMissile.sMissileInfo.strName) == true)
				return (false);
			// Recording the other missile means this side handles each pair once, even if the
			// trigger fires again.
			AddHit(cHitInfo.e_Type.missile, pController.m_pMissile.iIndex, pController.m_pMissile.sMissileInfo.strName);

            // A missile that touches one of these two missile indexes is destroyed,
            // whatever its eDestroy value.
            bool bForceDestroy = pController.m_pMissile.sMissileInfo.iIndex == 10088 || //화력발전소 - 로미 전용 어뢰

                                        pController.m_pMissile.sMissileInfo.iIndex == 10089;    // 어루미용 테슈

			// This missile is removed when its eDestroy is possible, or when the other missile has
			// one of the two listed table indexes. Any other destroy type survives unless forced.
			if (m_pMissile.sMissileInfo.eDestroy != stMissileInfo.e_Destroy.immuneMissile || bForceDestroy) // 미사일에게 면역인 타입의 미사일이 아니면
			{
				if (m_pMissile.sMissileInfo.eDestroy == stMissileInfo.e_Destroy.possible || bForceDestroy) // 파괴 가능하거나 화발용 어뢰
				{
					CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
					CSoundManager pSoundManager = (CSoundManager)Manager(CManager.EManagerID.MI_SOUND_MANAGER);
                    Vector3 vFXPos = m_pMissile.clsMove.position;
                    Collider collider = GetComponent<Collider>();
                    if (collider != null)
                    {
                        vFXPos = collider.ClosestPointOnBounds(collider.transform.position);
                    }
                    pUIManager.AddDamageFX(m_pMissile.sMissileInfo.strExplosionFile, vFXPos, m_pMissile.sMissileInfo.fExplosionScale, 0.0f, false, false);
					pSoundManager.AddPlay(m_pMissile.sMissileInfo.strExplosionSound);

                    CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
					pMissileManager.RemoveMissile(m_pMissile.iIndex);
				}
			}

			// Reused for the reverse direction: now this missile's table index decides whether the
			// other missile is forced out.
			bForceDestroy = m_pMissile.sMissileInfo.iIndex == 10088 || //화력발전소 - 로미 전용 어뢰
										m_pMissile.sMissileInfo.iIndex == 10089;    // 어루미용 테슈

			// One call can remove both missiles: this one above and the other one here.
			if (pController.m_pMissile.sMissileInfo.eDestroy != stMissileInfo.e_Destroy.immuneMissile || bForceDestroy) // 미사일에게 면역인 타입의 미사일이 아니면
			{
				if (pController.m_pMissile.sMissileInfo.eDestroy == stMissileInfo.e_Destroy.possible || bForceDestroy) // 파괴 가능하거나 화발용 어뢰

				{
					CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
					CSoundManager pSoundManager = (CSoundManager)Manager(CManager.EManagerID.MI_SOUND_MANAGER);
					// The effect position comes from the other collider, since that is the missile
					// being removed.
					Vector3 vFXPos = other.ClosestPointOnBounds(other.transform.position);
					pUIManager.AddDamageFX(pController.m_pMissile.sMissileInfo.strExplosionFile, vFXPos, pController.m_pMissile.sMissileInfo.fExplosionScale, 0.0f, false, false);
					pSoundManager.AddPlay(pController.m_pMissile.sMissileInfo.strExplosionSound);

					CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
					pMissileManager.RemoveMissile(pController.m_pMissile.iIndex);
				}
			}
			return (false);
		}

		// From here the other side is a unit part, and a null unit means it has no live owner.
		if (pController.m_pUnit == null)
			return (false); // 유닛이 죽어있으면 exception

		// 몸체만 대상이다.
		if (pController.COLLISION_PART != e_CollisionPart.BODY)
			return (false);
		// A non-user target with the nonetargetOn monster skill cannot be hit at all.
		if (pController.m_pUnit != null && pController.m_pUnit.eUnitType != CUnit.e_UnitType.user && pController.m_pUnit.pMonsterInfo != null && pController.m_pUnit.pMonsterInfo.GetHaveMonsterSkill(stMonsterSkill.e_Type.nonetargetOn) != null)
			return (false);

		bool bBodyContact = false;
		// A non-user target whose card has bBodyHit enables contact damage from non-missile
		// attackers but rejects every missile hit on it.
		if (pController.m_pUnit != null && pController.m_pUnit.eUnitType != CUnit.e_UnitType.user && pController.m_pUnit.sCardInfo.bBodyHit == true)
		{
			if (m_pMissile != null) // 미사일이 아닌 경우만
				return (false);
			bBodyContact = true;
		}
		// An attacking non-user unit with the bodyAttack skill also deals contact damage.
		if (m_pUnit != null && m_pUnit.eUnitType != CUnit.e_UnitType.user && m_pUnit.pMonsterInfo != null && m_pUnit.pMonsterInfo.GetHaveMonsterSkill(stMonsterSkill.e_Type.bodyAttack) != null)
			bBodyContact = true;
		// Without a missile, body contact or a WEAPON part on this side, a unit touching a unit
		// does nothing.
		if (bBodyContact == false && m_pMissile == null && COLLISION_PART != e_CollisionPart.WEAPON)
			return (false); // 최종 검사 : 미사일일경우와 helbird의 바디어텍의 경우와 보스의 무기 파츠의 경우에만 체크

		// 미사일이면인경우 죽은건지 체크한다.
		if (m_pMissile != null)
		{
			CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
			// A missile the manager no longer holds, for example one removed by an earlier
			// contact, deals no damage.
			if (pMissileManager.GetMissile(m_pMissile.iIndex) == null)
				return (false); // 이미 죽은 미사일이면 통과
		}
		// m_pUnit is the damage source below, for missiles as well as units.
		if (m_pUnit == null)
			return (false); // 이미 죽은 놈이면 충돌검사 통과

		switch (pController.m_pUnit.eUnitType)
		{
			case CUnit.e_UnitType.user:
			case CUnit.e_UnitType.monster:
			case CUnit.e_UnitType.mercenary:
			case CUnit.e_UnitType.Object:
				// Units are keyed by iIndex; the stored name is compared only for etc entries.
				if (IsHit(cHitInfo.e_Type.unit, pController.m_pUnit.iIndex, pController.m_pUnit.pVisual.pGameObject.name) == true)
					return(false); // 이미 맞춘 놈이란 말이지

                // 포탈연출 등 특수 처리를 할때 대상에 대해 충돌 체크 Hit Count를 증가 시키지 않는다.
				bool bDoHit = true;
				// A non-user target with bRushSkillPass is not recorded, and neither is a monster
				// hit by a monster, so each later enter is evaluated again. Other targets are
				// recorded before the attack check, so a target that is not attackable is not
				// retried until the list is cleared.
				if (pController.m_pUnit.eUnitType != CUnit.e_UnitType.user && pController.m_pUnit.sCardInfo.bRushSkillPass)
				{
					bDoHit = false;
				}
                // 몬스터와 몬스터가 충돌했을때 히트가 증가 되서는 안됌.
                if (pController.m_pUnit.eUnitType == CUnit.e_UnitType.monster && m_pUnit.eUnitType == CUnit.e_UnitType.monster)
                {
					bDoHit = false;
                }

                if (bDoHit == true)
					AddHit(cHitInfo.e_Type.unit, pController.m_pUnit.iIndex, pController.m_pUnit.pVisual.pGameObject.name);

                CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
				// Here the attacker comes first and the target second.
				if (pUnitManager.AttackAble(m_pUnit, pController.m_pUnit, false, true, false) == false)
					return (false); // 공격가능하지 않은 대상이라면 체크 끝

                // 다단히트 스킬이고
                if (m_pUnit.eUnitType == CUnit.e_UnitType.user)
                {
                    // Skill-specific hit limits for user attacks. A skill of any other type adds
                    // no extra limit.
                    if (m_iSkillIndex != 0)
                    {
                        CPlayerSkill pSkill = m_pUnit.pPlayerInfo.GetHavePlayerSkill(m_iSkillIndex);
                        if (pSkill != null)
                        {
                            if(pSkill.clsInfo.eType == stSkillInfo.e_Type.huma3_ElectricRun)
                            {
                                    // 인식되는 콜리젼을 바디만으로 잡는다.
                                    m_pUnit.EnableCollision(CCollisionProcess.e_CollisionPart.WEAPON, false);

                                    // 허마 전격 질주는 히트 카운트가 1을 넘으면 타격하지 않는다.
                                    int iHitCount = GetHitCount(cHitInfo.e_Type.unit, 0, string.Empty);
                                    // With index 0, GetHitCount counts every unit entry. When a
                                    // second distinct target is recorded the count becomes 2 and
                                    // that target is skipped, so only the first unit hit takes
                                    // damage.
                                    if (1 < iHitCount)
                                    {
                                        return (false);
                                    }
                            }
                            else if (pSkill.clsInfo.eType == stSkillInfo.e_Type.freyja3_JudgementOfGod)
                            {
                                // The skill object keeps its own record of monster indexes, so a
                                // monster already in it is skipped whichever collider touched it.
                                CPlayerSkill_Freyja3_JudgementOfGod pFreyja3 = (CPlayerSkill_Freyja3_JudgementOfGod)pSkill;
                                if(pFreyja3.IsHitMonster(pController.m_pUnit.iIndex))
                                {
                                    return (false);
                                }

                                pFreyja3.AddHitMonster(pController.m_pUnit.iIndex);
                            }
                            else if (pSkill.clsInfo.eType == stSkillInfo.e_Type.huma5_FireKnife)
                            {
                                CPlayerSkill_Huma5_FireKnife pHuma5 = (CPlayerSkill_Huma5_FireKnife)pSkill;
                                if (pHuma5.IsHitMonster(pController.m_pUnit.iIndex))
                                {
                                    return (false);
                                }

                                pHuma5.AddHitMonster(pController.m_pUnit.iIndex);
                            }
                            else if (pSkill.clsInfo.eType == stSkillInfo.e_Type.shura5)
                            {
                                CPlayerSkill_Shura5 pSkl = (CPlayerSkill_Shura5)pSkill;
                                // Unlike the two skills above, Shura5's check and record also
                                // receive this missile.
                                if (pSkl.IsHitMonster(m_pMissile, pController.m_pUnit.iIndex))
                                {
                                    return (false);
                                }

                                pSkl.AddHitMonster(m_pMissile, pController.m_pUnit.iIndex);
                            }
                        }
                    }
                }
                else // 웨이브 몬스터 처리
                {
                    // Reached for every non-user attacker, with or without a missile.
                    CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
                    
                    // 소환될 미사일에 대한 처리 : 웨이브 몬스터(날아가던 도중 유닛과 충돌)
                    pMissileManager.SummonWaveMonster(m_pMissile, stMissileInfo.e_SpecialInvoke.summonWave_parabolicHit);
                    // 소환될 미사일에 대한 처리 : 웨이브 몬스터(공중에 떠있다가 유닛과 충돌)
                    pMissileManager.SummonWaveMonster(m_pMissile, stMissileInfo.e_SpecialInvoke.summonWave_parabolicGroundAndHit);
                }

                CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
                CSoundManager pSoundManager = (CSoundManager)Manager(CManager.EManagerID.MI_SOUND_MANAGER);

				// 충돌 부위에 대한 판정 시작!

                // 충돌 위치에서 레이를 쏴서 교차하는 파츠에 따라 적중 부위를 정한다.
                Transform target = this.GetComponent<Collider>().transform;
                // The default ray starts at this collider and points along this object's forward
                // axis.
                Ray ray = new Ray(this.GetComponent<Collider>().transform.position, this.transform.forward);

                // 미사일일 경우 미사일 정보를 기준으로 데미지 적중 지점을 계산한다.
                if (m_pMissile != null && m_pMissile.pVisual != null && m_pMissile.pVisual.pGameObject != null && m_pMissile.pVisual.pTransform != null)
                {
                    target = m_pMissile.pVisual.pTransform;
                    // For a missile, the ray runs from its current position back toward its start
                    // position.
                    Vector3 vMissile = (m_pMissile.v3StartPos - target.transform.position).normalized;
                    ray = new Ray(target.transform.position, vMissile);
                }

                // Walks the target unit's part list in order and takes the first non-body,
                // non-weapon part whose bounds the ray crosses. If none matches, pController stays
                // the body part and the body's percentages apply.
                for (int i = 0; i < pController.GetUnit().lstCollisionProcess.Count; ++i)
                {
                    // 몸통, 무기 이외의 다른 파츠들의 콜리젼을 킨다.
                    if (pController.GetUnit().lstCollisionProcess[i].COLLISION_PART != e_CollisionPart.BODY && 
                        pController.GetUnit().lstCollisionProcess[i].COLLISION_PART != e_CollisionPart.WEAPON)
                    {
                        // Each candidate part is switched on through EnableOnOneHitCollision
                        // before its bounds are tested.
                        pController.GetUnit().EnableOnOneHitCollision(pController.GetUnit().lstCollisionProcess[i].COLLISION_PART);

                        // Bounds.IntersectRay tests axis-aligned world bounds, not the collider's
                        // exact shape.
                        if (pController.GetUnit().lstCollisionProcess[i].GetComponent<Collider>().bounds.IntersectRay(ray))
                        {
                            pController = pController.GetUnit().lstCollisionProcess[i];
                            break;
                        }
                    }
                }

                // 몸통의 충돌을 다시 켜준다.
                pController.GetUnit().EnableOnOneHitCollision(e_CollisionPart.BODY);

				int iMissileIndex = 0;
				stMissileInfo.e_damageType eDamageType = stMissileInfo.e_damageType.NONE;
				if (m_pMissile != null)
				{
					iMissileIndex = m_pMissile.sMissileInfo.iIndex;
					eDamageType = m_pMissile.sMissileInfo.eDamageType;
				}

                // The effect point starts at the target collider's bounds point nearest the
                // target's own position.
                Vector3 vFXPos = other.ClosestPointOnBounds(other.transform.position);

				if (m_v3HittedPoint != Vector3.zero)
					vFXPos = m_v3HittedPoint;

				// Raises the effect to at least half the target's height above its base. For
				// example, base y 0 and height 4 lifts a contact at y 1 to y 2.
				if (vFXPos.y < pController.m_pUnit.GetMyTransform().position.y + pController.m_pUnit.GetHeight() * 0.5f)
				{
					vFXPos.y = pController.m_pUnit.GetMyTransform().position.y + pController.m_pUnit.GetHeight() * 0.5f;
				}

                // Added for every target that passes the checks, repeats included.
                if (m_pUnit.eUnitType == CUnit.e_UnitType.user)
                    m_pUnit.pPlayerInfo.lstHitUnitIndex.Add(pController.m_pUnit.iIndex);
				// A laser touching a non-user target that has laserStopOn is only told it hit,
				// through SetHitLaser, and deals no damage here.
				if (m_pMissile != null &&
					m_pMissile.sMissileInfo.eType == stMissileInfo.e_Type.laser && 
					pController.m_pUnit.eUnitType != CUnit.e_UnitType.user &&
					pController.m_pUnit.pMonsterInfo.GetHaveMonsterSkill(stMonsterSkill.e_Type.laserStopOn) != null)
				{
					((CMissileLaser)m_pMissile).SetHitLaser(true);
				}
				else
				{
					// Damage comes from m_pUnit and uses the chosen part's percentages, the
					// missile table index (0 without a missile), the skill index and the current
					// auto-fire input.
					pUnitManager.DamageProcess(m_pUnit, pController.m_pUnit, vFXPos, 0, true, 
						pController.COLLISION_PART, pController.DAMAGE_PERCENT, pController.SLOW_PERCENT, iMissileIndex, m_iSkillIndex, 1.0f, CSingleton<CInput>.Instance.eAutoFire, eDamageType);

                    if (m_pMissile != null)
                    {
                        pUIManager.AddDamageFX(m_pMissile.sMissileInfo.strExplosionFile, vFXPos, m_pMissile.sMissileInfo.fExplosionScale, 0.0f, false, false);
                        pSoundManager.AddPlay(m_pMissile.sMissileInfo.strExplosionSound);

                        // After dealing damage, missiles of type possible or immuneMissile are
                        // removed. Other destroy types pass through and can hit more targets.
                        if (m_pMissile.sMissileInfo.eDestroy == stMissileInfo.e_Destroy.possible ||
                                m_pMissile.sMissileInfo.eDestroy == stMissileInfo.e_Destroy.immuneMissile)
                        {
                            CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
                            pMissileManager.RemoveMissile(m_pMissile.iIndex);
                        }
                    }
				}
			break;
		}
		
		// Also reached for a unit type outside the four listed cases, and after a laser stop.
		return (true);
	}

	public void	SetUnit(CUnit pUnit)
	{
		m_pUnit = pUnit;
		// Size is computed only when no missile is attached. SetMissile always recomputes it, so
		// in either call order a missile's size wins.
		if (m_pMissile == null)
		{
			// Starts from the x scale and multiplies by each collider type present. For example,
			// scale 2 with a sphere of radius 0.5 gives 1, and a box of size (1,1,1) gives 2 × √3
			// ≈ 3.46.
			float fLength = m_pUnit.pVisual.pGameObject.transform.localScale.x;
			BoxCollider pBoxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
			if (pBoxCollider != null)
				fLength *= pBoxCollider.size.magnitude;
			SphereCollider pSphereCollider = (SphereCollider)GetComponent(typeof(SphereCollider));
			if (pSphereCollider != null)
				fLength *= pSphereCollider.radius;
			CapsuleCollider pCapsuleCollider = (CapsuleCollider)GetComponent(typeof(CapsuleCollider));
			if (pCapsuleCollider != null)
				fLength *= pCapsuleCollider.radius;
			m_fSize = fLength;
		}
	}

	public void	SetMissile(CMissile pMissile)
	{
		// Clears the hit records so a reused collider starts fresh. Passing null detaches the
		// missile and keeps the previous size and skill index.
		m_lstHit.Clear();
		m_pMissile = pMissile;
		if (pMissile == null)
			return;
		// Overwrites any index set through SetSkillIndex.
		m_iSkillIndex = pMissile.iSkillIndex;

		float fLength = m_pMissile.pVisual.pGameObject.transform.localScale.x;
		BoxCollider pBoxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
		if (pBoxCollider != null)
			fLength *= pBoxCollider.size.magnitude;
		SphereCollider pSphereCollider = (SphereCollider)GetComponent(typeof(SphereCollider));
		if (pSphereCollider != null)
			fLength *= pSphereCollider.radius;
		CapsuleCollider pCapsuleCollider = (CapsuleCollider)GetComponent(typeof(CapsuleCollider));
		if (pCapsuleCollider != null)
			fLength *= pCapsuleCollider.radius;
		m_fSize = fLength;
	}

	private CManager Manager(CManager.EManagerID eManagerID)
	{
		// Returns null while no CGamePlay instance exists.
		if (CSingletonMono<CGamePlay>.Instance == null)
			return (null);
		return (CSingletonMono<CGamePlay>.Instance.Manager(eManagerID));
	}

	//=========================================================
	// 기능 : 히트 체크 정보
	//=========================================================
	public class cHitInfo
	{
		public enum e_Type
		{
			none,
			unit, missile, etc,
		};
		public e_Type eType;
		public int iIndex;
		public string strName;
		/// <summary>
		/// AddHit sets btCount to 1 and leaves fTime at 0. Lookups compare only type, index and
		/// name.
		/// </summary>
		public float fTime;
		public byte btCount;
	}

	//=========================================================
	// 기능 : 히트 체크 정보를 리톤한다.
	//=========================================================
	public int	GetHitCount(cHitInfo.e_Type eType, int iIndex, string strName)
	{
		// Uses the same matching as IsHit but counts every match instead of stopping at the first.
		// Index 0 for unit or missile, or a null or empty name for etc, matches every entry of
		// that type.
		int iCount = 0;
		cHitInfo pHit = null;
		for (int i = 0 ; i < m_lstHit.Count ; ++i)
		{
			pHit = m_lstHit[i];
			if (pHit == null)
				continue;
			if (pHit.eType != eType)
				continue;
			switch (eType)
			{
				case cHitInfo.e_Type.unit:
				case cHitInfo.e_Type.missile:
					// For example, with entries for units 7, 9 and 7, querying 7 gives 2 and
					// querying 0 gives 3.
					if (pHit.iIndex == iIndex || iIndex == 0)
						iCount++;
					break;
				case cHitInfo.e_Type.etc:
					if (pHit.strName == strName || string.IsNullOrEmpty(strName) == true)
						iCount++;
					break;
			}
		}
		return (iCount);
	}


	//=========================================================
	// 기능 : 히트 체크를 한다.
	//=========================================================
	public bool IsHit(cHitInfo.e_Type eType, int iIndex, string strName)
	{
		// Linear scan that returns at the first entry matching type and key, with the same
		// wildcards as GetHitCount.
		cHitInfo pHit = null;
		for (int i = 0 ; i < m_lstHit.Count ; ++i)
		{
			pHit = m_lstHit[i];
			if (pHit == null)
				continue;
			if (pHit.eType != eType)
				continue;
			switch (eType)
			{
				case cHitInfo.e_Type.unit:
				case cHitInfo.e_Type.missile:
					if (pHit.iIndex == iIndex || iIndex == 0)
						return (true);
					break;
				case cHitInfo.e_Type.etc:
					if (pHit.strName == strName || string.IsNullOrEmpty(strName) == true)
						return (true);
					break;
			}
		}
		return (false);
	}

	//=========================================================
	// 기능 : 히트 추가
	//=========================================================
	private void AddHit(cHitInfo.e_Type eType, int iIndex, string strName)
	{
		// Always appends a new entry without checking for duplicates, so callers run IsHit first.
		cHitInfo sHitInfo = new cHitInfo();
		sHitInfo.eType = eType;
		sHitInfo.iIndex = iIndex;
		sHitInfo.strName = strName;
		sHitInfo.btCount++;
		m_lstHit.Add(sHitInfo);
	}

	//=========================================================
	// 기능 : 스위치 조건 체크
	//=========================================================
	private bool checkSwitch(int iCondition)
	{
		// Parts without SWITCH always pass. Switched parts need an exact match in
		// SWITCH_CONDITION, so an empty list never passes and the default condition 0 passes only
		// if 0 is listed.
		if (SWITCH == false)
			return (true);
		for (int i = 0 ; i < SWITCH_CONDITION.Count ; ++i)
		{
			if (SWITCH_CONDITION[i] == iCondition)
				return (true);
		}
		return (false);
	}

}

/*
 * Keeps the match's units in a live list, plus a reserve of monsters made past the monster limit.
 * CreateUnit builds the shared model, trigger body and shadow, and CreateUser and CreateMonster
 * fill in stats from the tables. Each frame UpdatePosition runs UpdateAction for living units
 * while the match plays, moves models to their moves, advances motions and shadows, then lets
 * reserved monsters in. Hits go through DamageProcess into DieProcess, which, outside preload,
 * ends the match or hands out rewards and schedules removal by index. AttackAble is the one gate
 * used for targeting, pausing and hitting.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The units of the match: made from the character and card tables, moved toward their enemies,
/// hurt, killed and removed.
/// </summary>
public class CUnitManager : CManager
{
	/// <summary>
	/// More monsters than this wait in the reserve until others die.
	/// </summary>
	public const int iMaxMonster = 20;

	/// <summary>
	/// While the match preloads its monsters, damage and deaths change no score and end nothing.
	/// </summary>
	public bool m_bPreLoadDamageProcess = true;
	public GameObject goUnitRoot;
	public GameObject goModelPlayer;

	/// <summary>
	/// Only units in this list act, are updated and can be hit; reserved monsters stay out until
	/// lackProcess moves them in.
	/// </summary>
	List<CUnit> m_lstUnit = new List<CUnit>();
	/// <summary>
	/// Reserved monsters keep their models inactive and enter first in, first out.
	/// </summary>
	List<CUnit> m_lstReserveMonster = new List<CUnit>();
	/// <summary>
	/// Starts at 1 and grows with every unit made, reserved monsters included, so no unit gets
	/// index 0 and indexes are not reused.
	/// </summary>
	int m_iNextIndex = 1;

	public CUnitManager(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime)
	{
	}

	public override void Init()
	{
		// Every unit model and shadow is parented under this root.
		goUnitRoot = new GameObject("UnitRoot");
		goModelPlayer = new GameObject("ModelPlayer");
		goModelPlayer.transform.parent = goUnitRoot.transform;
	}

	public override void OnDestroy()
	{
		// Only the lists are emptied here; the objects under goUnitRoot are not destroyed by this
		// method.
		m_lstUnit.Clear();
		m_lstReserveMonster.Clear();
	}

	public List<CUnit> Unit
	{
		get { return m_lstUnit; }
	}

	/// <summary>
	/// A unit's model with a trigger body the collision checks see.
	/// </summary>
	CUnit CreateUnit(CUnit.e_UnitType eUnitType, string strModel, Vector3 vPosition, Vector3 vScale)
	{
		CUnit pUnit = new CUnit();
		pUnit.eUnitType = eUnitType;
		// Post-increment: the first unit gets 1, the next 2.
		pUnit.iIndex = m_iNextIndex++;

		CVisualManager pVisualManager = (CVisualManager)Manager(EManagerID.MI_VISUAL_MANAGER);
		pUnit.pVisual = pVisualManager.AddNotUseVisual(strModel, true, vPosition, Quaternion.identity, true);
		pUnit.pVisual.pTransform.parent = goUnitRoot.transform;
		pUnit.pVisual.pTransform.localScale = vScale;

		// A collider already on the prefab is reused, else one is added; the 0.5 radius scales
		// with the model, so a scale of 2 gives a world radius of 1.
		SphereCollider pBody = pUnit.pVisual.pGameObject.GetComponent<SphereCollider>();
		if (pBody == null) { pBody = pUnit.pVisual.pGameObject.AddComponent<SphereCollider>(); }
		pBody.isTrigger = true;
		pBody.radius = 0.5f;
		// The single BODY part is registered in lstCollisionProcess so EnableCollision and
		// DieProcess can switch it.
		CCollisionProcess pCollision = pUnit.pVisual.pGameObject.GetComponent<CCollisionProcess>();
		if (pCollision == null) { pCollision = pUnit.pVisual.pGameObject.AddComponent<CCollisionProcess>(); }
		pCollision.COLLISION_PART = CCollisionProcess.e_CollisionPart.BODY;
		pCollision.SetUnit(pUnit);
		pCollision.EnableCollider(true);
		pUnit.lstCollisionProcess.Add(pCollision);

		pUnit.pShadow = new GameObject("Shadow");
		pUnit.pShadow.transform.parent = goUnitRoot.transform;
		// The move holds the position; the model is moved to it in UpdatePosition.
		pUnit.GetMyTransform().position = vPosition;
		// m_eAnimState starts at None, so the first UpdateAnimation starts this idle motion.
		pUnit.SetAnimState(CAnimatorController.e_State.Idle);
		return pUnit;
	}

	/// <summary>
	/// The user's unit, from the character table at the character's level.
	/// </summary>
	public CUnit CreateUser(CCharacter pCharacter, long lUserSeq, int iCharacterIndex, int iCharacterSkin)
	{
		CCharacterControl pCharacterControl = (CCharacterControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_CHARACTER_CONTROL);
		stCharacterInfo sCharacterInfo = pCharacterControl.GetCharacterInfo(iCharacterIndex);
		stStatus sStatus = pCharacterControl.GetStatus(iCharacterIndex, pCharacter.m_byLevel);

		CMapManager pMapManager = (CMapManager)Manager(EManagerID.MI_MAP_MANAGER);
		CUnit pUnit = CreateUnit(CUnit.e_UnitType.user, "Prefabs/Character/" + sCharacterInfo.strName, pMapManager.GetUserPosition(), Vector3.one);
		pUnit.sCharacterInfo = sCharacterInfo;
		// The client's own user when the sequence matches; otherwise the dictionary indexer throws
		// KeyNotFoundException for an unknown sequence.
		pUnit.pUser = CSingleton<CClient>.Instance.pUser.lUserSeq == lUserSeq ? CSingleton<CClient>.Instance.pUser : ((CUserControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_USER_CONTROL)).dicUser[lUserSeq];
		// Users start at full HP from the status at the character's level.
		pUnit.pUnitInfo.fMaxHP = pUnit.pUnitInfo.fHP = sStatus.fBaseHP;
		pUnit.fMoveSpeed = sStatus.fMoveSpeed;
		pUnit.pPlayerInfo = new CPlayerInfo();
		pUnit.pPlayerInfo.fAttack = sStatus.fBaseAttack;

		CSkillControl pSkillControl = (CSkillControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SKILL_CONTROL);
		// The character's equipped skills, each in its slot, else the character's first ones.
		List<int> lstSlotSkill = sCharacterInfo.lstSkillActive;
		// Only activated skills whose key index fits a slot count as equipped.
		List<CCharacter.cSkillInfo> lstEquip = new List<CCharacter.cSkillInfo>(pCharacter.dicSkill.Values).FindAll(c => c.m_bActived && c.m_byKeyIndex < pUnit.pPlayerInfo.aSlotSkill.Length);
		if (lstEquip.Count > 0)
		{
			// One zero per slot, then each equipped skill at its key index; with 3 slots and skill
			// 7 at key 2 this gives [0,0,7]. Two skills on one key leave the later one in
			// dictionary order.
			lstSlotSkill = new List<int>(new int[pUnit.pPlayerInfo.aSlotSkill.Length]);
			foreach (CCharacter.cSkillInfo cSkill in lstEquip) { lstSlotSkill[cSkill.m_byKeyIndex] = cSkill.m_iSkillIndex; }
		}
		// Bounded by both lengths; a slot whose skill info comes back null stays empty.
		for (int i = 0; i < pUnit.pPlayerInfo.aSlotSkill.Length && i < lstSlotSkill.Count; i++)
		{
			stSkillInfo sSkillInfo = pSkillControl.GetSkillInfo(lstSlotSkill[i]);
			if (sSkillInfo != null) { pUnit.pPlayerInfo.aSlotSkill[i] = CPlayerSkill.Create(sSkillInfo, pUnit, i); }
		}
		m_lstUnit.Add(pUnit);
		return pUnit;
	}

	/// <summary>
	/// A monster of the card table at the named regen point, for the given wave. Past the
	/// monster limit it waits in the reserve and null is returned.
	/// </summary>
	public CUnit CreateMonster(int iWave, int iRegenOrder, int iCardIndex, string strRegen, Vector3 vScale)
	{
		CCardControl pCardControl = (CCardControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_CARD_CONTROL);
		stCardInfo sCardInfo = pCardControl.GetCardInfo(iCardIndex);
		// Index 0 means no card was found: no model is made and null is returned.
		if (sCardInfo.iIndex == 0) { return null; }

		CMapManager pMapManager = (CMapManager)Manager(EManagerID.MI_MAP_MANAGER);
		// Model scale is vScale times the card's size, e.g. (1,1,1) with fModelSize 1.5 gives 1.5
		// on each axis.
		CUnit pUnit = CreateUnit(CUnit.e_UnitType.monster, "Prefabs/Monster/" + sCardInfo.strModelFile, pMapManager.GetRegenPosition(strRegen, iRegenOrder), vScale * sCardInfo.fModelSize);
		pUnit.sCardInfo = sCardInfo;
		pUnit.pUnitInfo.fMaxHP = pUnit.pUnitInfo.fHP = sCardInfo.fHP;
		pUnit.pUnitInfo.fAttack = sCardInfo.fAttack;
		pUnit.fMoveSpeed = sCardInfo.fSpeedMS;
		pUnit.fAttackRange = sCardInfo.fAttackRange;
		pUnit.pMonsterInfo = new CMonsterInfo();
		pUnit.pMonsterInfo.iWave = iWave;
		pUnit.pMonsterInfo.End_Adding_Damage = pCardControl.GetPullable(iCardIndex);
		pUnit.pMonsterInfo.lstMonsterSkill.AddRange(pCardControl.GetMonsterSkill(iCardIndex));
		// DieProcess reads bDoDieMotion from this component to time the removal.
		if (pUnit.GetAnimatorMonster() == null) { pUnit.pVisual.pGameObject.AddComponent<CAnimatorMonster>(); }

		// Only live monsters count. A reserved monster already has its model and index, so null
		// here does not mean the card was missing.
		if (MonsterCount() >= iMaxMonster)
		{
			pUnit.pVisual.pGameObject.SetActive(false);
			m_lstReserveMonster.Add(pUnit);
			return null;
		}
		m_lstUnit.Add(pUnit);
		return pUnit;
	}

	int MonsterCount()
	{
		return m_lstUnit.FindAll(pUnit => pUnit.eUnitType == CUnit.e_UnitType.monster).Count;
	}

	/// <summary>
	/// Reserved monsters enter while there is room under the limit.
	/// </summary>
	public void lackProcess()
	{
		// Called every frame from UpdatePosition; with 18 live monsters and 5 reserved, two enter
		// and three keep waiting.
		while (m_lstReserveMonster.Count > 0 && MonsterCount() < iMaxMonster)
		{
			CUnit pUnit = m_lstReserveMonster[0];
			m_lstReserveMonster.RemoveAt(0);
			pUnit.pVisual.pGameObject.SetActive(true);
			m_lstUnit.Add(pUnit);
		}
	}

	public void ClearReserveCreateMonster()
	{
		// Reserved units never reached m_lstUnit, so only their models are destroyed before the
		// reserve is emptied.
		foreach (CUnit pUnit in m_lstReserveMonster)
		{
			Object.Destroy(pUnit.pVisual.pGameObject);
		}
		m_lstReserveMonster.Clear();
	}

	public CUnit GetUnit(int iIndex)
	{
		// Null when no live unit has that index.
		return m_lstUnit.Find(pUnit => pUnit.iIndex == iIndex);
	}

	public CUnit GetUnitAtSeq(long lUserSeq)
	{
		// Only units made by CreateUser carry a pUser.
		return m_lstUnit.Find(pUnit => pUnit.pUser != null && pUnit.pUser.lUserSeq == lUserSeq);
	}

	public CUnit GetUserUnit()
	{
		return GetUnitAtSeq(CSingleton<CClient>.Instance.pUser.lUserSeq);
	}

	public void RemoveUnit(int iIndex, bool bEffect = true)
	{
		CUnit pUnit = GetUnit(iIndex);
		// An unknown or already removed index does nothing.
		if (pUnit == null) { return; }
		m_lstUnit.Remove(pUnit);
		// The die effect plays at the move's position only when the card names one.
		if (bEffect && pUnit.sCardInfo != null && !string.IsNullOrEmpty(pUnit.sCardInfo.strDieEffect))
		{
			CUIManager pUIManager = (CUIManager)Manager(EManagerID.MI_UI_MANAGER);
			pUIManager.AddDamageFX(pUnit.sCardInfo.strDieEffect, pUnit.GetMyTransform().position, 1f, 0f, false, false);
		}
		Object.Destroy(pUnit.pVisual.pGameObject);
		Object.Destroy(pUnit.pShadow);
	}

	public void AllMonsterMotionStop()
	{
		foreach (CUnit pUnit in m_lstUnit)
		{
			// Users are skipped; Idle(false) leaves units already in the Die motion as they are.
			if (pUnit.eUnitType == CUnit.e_UnitType.user) { continue; }
			pUnit.pUnitInfo.bIsStop = true;
			pUnit.GetMyTransform().vMoveVelocity = Vector2.zero;
			pUnit.Idle(false);
		}
	}

	/// <summary>
	/// Whether pAttacker may hit pVictim: other units of the other side, alive when bCheckDie,
	/// not paused when bCheckPause; bTeamAttack allows the same side.
	/// </summary>
	public bool AttackAble(CUnit pAttacker, CUnit pVictim, bool bCheckPause, bool bCheckDie = true, bool bTeamAttack = false)
	{
		if (pAttacker == null || pVictim == null || pAttacker == pVictim) { return false; }
		// Reserved or removed units cannot be hit.
		if (!m_lstUnit.Contains(pVictim)) { return false; }
		if (bCheckDie && (pVictim.pUnitInfo.bDied || pAttacker.pUnitInfo.bDied)) { return false; }
		// A victim paused until a later time is out of reach while bCheckPause is set.
		if (bCheckPause && Time.time < pVictim.fPauseEndTime) { return false; }
		// Users and mercenaries form one side; monsters and objects the other. A monster may hit a
		// mercenary, but a monster may hit an object only with bTeamAttack.
		bool bAttackerUser = pAttacker.eUnitType == CUnit.e_UnitType.user || pAttacker.eUnitType == CUnit.e_UnitType.mercenary;
		bool bVictimUser = pVictim.eUnitType == CUnit.e_UnitType.user || pVictim.eUnitType == CUnit.e_UnitType.mercenary;
		return bTeamAttack || bAttackerUser != bVictimUser;
	}

	/// <summary>
	/// The nearest unit pUnit may attack, or null.
	/// </summary>
	public CUnit SearchToNearestEnemy(CUnit pUnit, bool bCheckPause, bool bCheckDie)
	{
		CUnit pNearest = null;
		float fNearest = float.MaxValue;
		foreach (CUnit pTarget in m_lstUnit)
		{
			if (!AttackAble(pUnit, pTarget, bCheckPause, bCheckDie)) { continue; }
			float fDistance = CDefine.GetDistance2D(pUnit.GetMyTransform().position, pTarget.GetMyTransform().position);
			// Strict comparison: on equal distances the unit earlier in the list stays chosen.
			if (fDistance < fNearest)
			{
				fNearest = fDistance;
				pNearest = pTarget;
			}
		}
		return pNearest;
	}

	/// <summary>
	/// Pauses (or, with bPause false, frees) the enemies of pUnit within fRange of vPosition for
	/// fTime seconds.
	/// </summary>
	public void ThePause(bool bPause, CUnit pUnit, Vector3 vPosition, float fRange, float fTime)
	{
		foreach (CUnit pTarget in m_lstUnit)
		{
			// Pause state is not checked, so already paused enemies are paused again or freed;
			// dead enemies are skipped by the default die check.
			if (!AttackAble(pUnit, pTarget, false)) { continue; }
			if (!bPause)
			{
				// Freeing ignores vPosition and fRange and clears the pause of every enemy of
				// pUnit.
				pTarget.fPauseEndTime = 0f;
				continue;
			}
			if (CDefine.GetDistance2D(vPosition, pTarget.GetMyTransform().position) <= fRange)
			{
				pTarget.fPauseEndTime = Time.time + fTime;
				pTarget.GetMyTransform().vMoveVelocity = Vector2.zero;
			}
		}
	}

	/// <summary>
	/// The victim loses the damage (fDamage, or the attacker's attack when 0) times fRate and the
	/// hit part's percent; a user's skill learns the unit it damaged. At no HP the victim dies.
	/// </summary>
	public void DamageProcess(CUnit pAttacker, CUnit pVictim, Vector3 vPosition, float fDamage, bool bEffect, CCollisionProcess.e_CollisionPart ePart,
		float fDamagePercent, float fSlowPercent, int iMissileIndex, int iSkillIndex = 0, float fRate = 1f,
		CInput.e_AutoFire eAutoFire = CInput.e_AutoFire.none, stMissileInfo.e_damageType eDamageType = stMissileInfo.e_damageType.NONE)
	{
		// A dead victim ignores further hits, so a unit dies only once through here.
		if (pVictim == null || pVictim.pUnitInfo.bDied) { return; }
		// Players attack with pPlayerInfo's value, others with pUnitInfo's.
		float fAttack = pAttacker.pPlayerInfo != null ? pAttacker.pPlayerInfo.fAttack : pAttacker.pUnitInfo.fAttack;
		// With fDamage 0, attack 50, fRate 1.5 and 20 percent: 50 × 1.5 × 1.2 = 90; HP then stops
		// at 0.
		float fHit = (fDamage > 0f ? fDamage : fAttack) * fRate * (1f + fDamagePercent / 100f);
		pVictim.pUnitInfo.fHP = Mathf.Max(0f, pVictim.pUnitInfo.fHP - fHit);
		pVictim.pUnitInfo.bHitted = true;
		pVictim.pUnitInfo.iAttackedUnitIndex = pAttacker.iIndex;
		pVictim.pUnitInfo.iAttackedSkillIndex = iSkillIndex;
		// Slows multiply the current speed, so two 20% slows on speed 3 leave 3 × 0.8 × 0.8 =
		// 1.92.
		if (fSlowPercent > 0f) { pVictim.fMoveSpeed *= 1f - fSlowPercent / 100f; }

		if (bEffect)
		{
			CUIManager pUIManager = (CUIManager)Manager(EManagerID.MI_UI_MANAGER);
			pUIManager.UpdateHPBarLabel(pVictim, fHit);
			CVisualManager pVisualManager = (CVisualManager)Manager(EManagerID.MI_VISUAL_MANAGER);
			// The hit shader lasts until the trigger restores it 0.1 s later.
			pVisualManager.ChangeShader(pVictim.pVisual.sVisualIndex, "Custom/Hit");
			CTriggerManager pTriggerManager = (CTriggerManager)Manager(EManagerID.MI_TRIGGER_MANAGER);
			pTriggerManager.CreateTrigger(new CTriggerRestoreShader(Time.time + 0.1f, 0f, pVictim.pVisual.sVisualIndex));
		}
		// The client's own user's hit count goes up whichever user unit was hit.
		if (!m_bPreLoadDamageProcess && pVictim.eUnitType == CUnit.e_UnitType.user)
		{
			CSingleton<CClient>.Instance.pUser.pUserInfo.iHittedCount++;
		}

		if (pAttacker.eUnitType == CUnit.e_UnitType.user && iSkillIndex != 0)
		{
			CPlayerSkill pSkill = pAttacker.pPlayerInfo.GetHavePlayerSkill(iSkillIndex);
			if (pSkill != null)
			{
				pSkill.clsDamageUnit = pVictim;
				pSkill.DamageAfterProcess();
				pSkill.HitAfterProcess(vPosition);
			}
		}

		// A surviving victim plays Hit unless it is already in Hit or attacking.
		if (pVictim.pUnitInfo.fHP <= 0f)
		{
			DieProcess(pAttacker, pVictim, true, 0f);
		}
		else if (pVictim.GetAnimState() != CAnimatorController.e_State.Hit && !pVictim.pUnitInfo.bIsAttack)
		{
			pVictim.SetAnimState(CAnimatorController.e_State.Hit);
		}
	}

	/// <summary>
	/// The victim dies: a dead user loses the match; a monster counts for the attacker and its
	/// wave, drops its item when bDrop, and is removed after its death motion.
	/// </summary>
	public void DieProcess(CUnit pAttacker, CUnit pVictim, bool bDrop, float fDelay)
	{
		if (pVictim.pUnitInfo.bDied) { return; }
		pVictim.pUnitInfo.bDied = true;
		pVictim.pUnitInfo.fHP = 0f;
		pVictim.GetMyTransform().vMoveVelocity = Vector2.zero;
		pVictim.SetAnimState(CAnimatorController.e_State.Die);
		foreach (CCollisionProcess pCollision in pVictim.lstCollisionProcess)
		{
			pCollision.EnableCollider(false);
		}

		// During preload the unit is only marked dead: it gets no result, reward, drop or removal
		// trigger and stays in the list.
		if (m_bPreLoadDamageProcess) { return; }

		if (pVictim.eUnitType == CUnit.e_UnitType.user)
		{
			// A dead user loses the match and is not scheduled for removal.
			CSingleton<CClient>.Instance.pGameMode.SetResult(false);
			return;
		}

		if (pAttacker != null && pAttacker.pPlayerInfo != null) { pAttacker.pPlayerInfo.iKillPoint++; }
		// The monster's experience, and its gold at its chance, go to the user's match.
		int iGold = Random.Range(0, 100) < pVictim.sCardInfo.btGoldPer ? Random.Range(pVictim.sCardInfo.sGoldMin, pVictim.sCardInfo.sGoldMax + 1) : 0;
		CSingleton<CClient>.Instance.pUser.pUserInfo.AddHunterReward(pVictim.sCardInfo.iExperience, iGold);
		Dictionary<int, int> dicHuntMonster = CSingleton<CGlobalUI>.Instance.dicHuntMonster;
		// Kills per card index, read by QuestProcessHuntMonster for the hunting quests.
		dicHuntMonster[pVictim.sCardInfo.iIndex] = (dicHuntMonster.ContainsKey(pVictim.sCardInfo.iIndex) ? dicHuntMonster[pVictim.sCardInfo.iIndex] : 0) + 1;

		if (bDrop)
		{
			CItemManager pItemManager = (CItemManager)Manager(EManagerID.MI_ITEM_MANAGER);
			pItemManager.DropItem(pVictim);
		}

		// With a die motion removal waits fMotionTime (1 s) more, so fDelay 0.5 gives 1.5 s.
		float fRemoveTime = pVictim.GetAnimatorMonster() != null && pVictim.GetAnimatorMonster().bDoDieMotion ? CUnit.fMotionTime : 0f;
		CTriggerManager pTriggerManager = (CTriggerManager)Manager(EManagerID.MI_TRIGGER_MANAGER);
		pTriggerManager.CreateTrigger(new CTriggerRemoveUnit(Time.time + fDelay + fRemoveTime, 0f, pVictim.iIndex));

		CMapManager pMapManager = (CMapManager)Manager(EManagerID.MI_MAP_MANAGER);
		pMapManager.KillMonster(pVictim);
	}

	/// <summary>
	/// Each frame: units act, models follow their moves, motions go on.
	/// </summary>
	public void UpdatePosition()
	{
		CSoundManager pSoundManager = (CSoundManager)Manager(EManagerID.MI_SOUND_MANAGER);
		CUIManager pUIManager = (CUIManager)Manager(EManagerID.MI_UI_MANAGER);
		// Outside the playing state units do not act, but models, motions and shadows still
		// update.
		bool bPlaying = CSingleton<CState>.Instance.EventState == CState.E_EVENT_STATES.ESTATE_PLAYING;
		// A copy is walked so units added or removed while acting do not break the loop.
		foreach (CUnit pUnit in m_lstUnit.ToArray())
		{
			// A destroyed model compares equal to null in Unity; such units are skipped.
			if (pUnit.pVisual.pGameObject == null) { continue; }
			if (bPlaying && !pUnit.pUnitInfo.bDied) { UpdateAction(pUnit, pUIManager); }
			pUnit.pVisual.pTransform.position = pUnit.GetMyTransform().position;
			pUnit.UpdateAnimation(pSoundManager);
		}
		UpdateAllShadowPosition();
		lackProcess();
	}

	/// <summary>
	/// The user uses its skills and strikes the nearest enemy in reach; a monster walks to the
	/// nearest enemy and strikes it once in reach.
	/// </summary>
	void UpdateAction(CUnit pUnit, CUIManager pUIManager)
	{
		if (pUnit.eUnitType == CUnit.e_UnitType.user)
		{
			pUnit.pPlayerInfo.Update(pUIManager.cUIBase);
			// While a skill is active the user neither seeks nor strikes this frame.
			if (pUnit.pPlayerInfo.pActiveSkill != null) { return; }
		}
		// Paused, stunned or stopped units do nothing this frame.
		if (Time.time < pUnit.fPauseEndTime || pUnit.pUnitInfo.bIsStun || pUnit.pUnitInfo.bIsStop) { return; }

		// Dead units are not targeted and pause is ignored when choosing.
		CUnit pTarget = SearchToNearestEnemy(pUnit, false, true);
		if (pTarget == null)
		{
			// With no enemy left the unit stands still.
			pUnit.GetMyTransform().vMoveVelocity = Vector2.zero;
			return;
		}

		Vector3 vPosition = pUnit.GetMyTransform().position;
		Vector3 vTarget = pTarget.GetMyTransform().position;
		if (CDefine.GetDistance2D(vPosition, vTarget) > pUnit.fAttackRange)
		{
			// Users never walk toward a target; other units not marked bIsNotMove do.
			if (pUnit.eUnitType == CUnit.e_UnitType.user || pUnit.pUnitInfo.bIsNotMove) { return; }
			Vector3 vDir = vTarget - vPosition;
			vDir.y = 0f;
			vDir.Normalize();
			// The velocity is stored and the position stepped directly, e.g. speed 3 over 0.02 s
			// moves 0.06 units.
			pUnit.GetMyTransform().vMoveVelocity = new Vector2(vDir.x, vDir.z) * pUnit.fMoveSpeed;
			pUnit.GetMyTransform().position = vPosition + vDir * pUnit.fMoveSpeed * Time.deltaTime;
			pUnit.SetTargetRotation(vPosition, vTarget);
			if (pUnit.GetAnimState() != CAnimatorController.e_State.Walk) { pUnit.SetAnimState(CAnimatorController.e_State.Walk); }
			return;
		}

		pUnit.GetMyTransform().vMoveVelocity = Vector2.zero;
		// At most one strike per fMotionTime (1 s); the damage lands at once with the unit's own
		// attack, since fDamage is 0.
		if (Time.time < pUnit.fNextAttackTime) { return; }
		pUnit.fNextAttackTime = Time.time + CUnit.fMotionTime;
		pUnit.SetTargetRotation(vPosition, vTarget);
		pUnit.SetAnimState(CAnimatorController.e_State.Attack);
		DamageProcess(pUnit, pTarget, vTarget, 0f, true, CCollisionProcess.e_CollisionPart.BODY, 0f, 0f, 0);
	}

	public void UpdateAllShadowPosition()
	{
		CUIManager pUIManager = (CUIManager)Manager(EManagerID.MI_UI_MANAGER);
		foreach (CUnit pUnit in m_lstUnit)
		{
			// Each live unit's shadow is placed from its model by the UI manager.
			pUIManager.UpdatePositionToShadow(pUnit.pShadow, pUnit.pVisual);
		}
	}
}

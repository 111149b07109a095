/*
 * Holds one unit's combat state: its ID and save flag, hit, attack, death and revival flags
 * reported by the server, local action-lock flags, and numeric stats. The numeric stats are kept
 * in private fields shifted by CDefine.ANTI_CHEAT_F. Each public property adds that offset on set
 * and removes it on get, so callers read and write plain values.
 */
using UnityEngine;

/// <summary>
/// 유닛정보
/// </summary>
public class CUnitInfo {
	public long						lGUID;							// ID
	public bool						bDBSave;						// DB 저장

	public bool						bHitted;						// [SVR->Client]공격당함
	public bool						bAttacked;						// [SVR->Client]공격
	public bool						bDied;							// [SVR->Client]사망

	public bool						bMotionStop;					// 모션 정지
	public bool						bIsStun;						// 기절: skills end, no action
	public bool						bIsAttack;						// 공격(스킬) 중
	public bool						bIsStop;						// 정지: no action
	public bool						bIsNotMove;						// 이동 불가
	public bool						bRevival;						// [SVR->Client]부활
	public bool						bRevivalIng;					// 부활 중

	/// <summary>
	/// These three fields describe the attacker, the skill it used and the stiffness time caused by
	/// the hit.
	/// </summary>
	public int						iAttackedUnitIndex;				// [SVR->Client]공격한 유닛
	public int						iAttackedSkillIndex;			// [SVR->Client]공격에 사용한 스킬ID
	public float					fAttackedUnitTime;				// [SVR->Client]공격에 의한 경직시간

	/// <summary>
	/// Paired with fAttackUnitTime below; these are kept apart from the server-filled attacker
	/// fields above.
	/// </summary>
	public int						iAttackUnitIndex;				// 공격한 유닛
	public float					fAttackUnitTime;

	// 구르기 관련정보
	public bool						bRoll;							// 구르기

	/// <summary>
	/// Each backing field starts at the offset itself, so its property reads 0 until it is first
	/// set. Reading these fields directly gives the shifted value, so other code must use the
	/// properties.
	/// </summary>
	float m_fHP = CDefine.ANTI_CHEAT_F;
	float m_fMaxHP = CDefine.ANTI_CHEAT_F;
	float m_fAttack = CDefine.ANTI_CHEAT_F;
	float m_fDeffence = CDefine.ANTI_CHEAT_F;
	float m_fRecoverHP = CDefine.ANTI_CHEAT_F;
	// 스킬무한 지속시간관련
	float m_fUnBeatableTime = CDefine.ANTI_CHEAT_F;
	float m_fUnBeatableFinalShot = CDefine.ANTI_CHEAT_F;
	float m_fUnBeatableHanjoRollInvisible = CDefine.ANTI_CHEAT_F;
	float m_fUnBeatableHanjoRoll = CDefine.ANTI_CHEAT_F;

	public CUnitInfo() {
	}
	public void OnDestroy() {
	}

	//-------------------------------------------------------------------------------------------------------
	public void Init() {
	}
	//-------------------------------------------------------------------------------------------------------
	public CUnitInfo CloneUnitInfo() {
		return null;
	}

	/// <summary>
	/// Setting fHP to 100 stores 100 + CDefine.ANTI_CHEAT_F in m_fHP, and the getter subtracts the
	/// same offset to return 100.
	/// </summary>
	public float fHP {
		set {
			m_fHP = value + CDefine.ANTI_CHEAT_F;
		}
		get {
			return m_fHP - CDefine.ANTI_CHEAT_F;
		}
	}
	public float fMaxHP {
		set {
			m_fMaxHP = value + CDefine.ANTI_CHEAT_F;
		}
		get {
			return m_fMaxHP - CDefine.ANTI_CHEAT_F;
		}
	}
	public float fAttack {
		set {
			m_fAttack = value + CDefine.ANTI_CHEAT_F;
		}
		get {
			return m_fAttack - CDefine.ANTI_CHEAT_F;
		}
	}
	public float fDeffence {
		set {
			m_fDeffence = value + CDefine.ANTI_CHEAT_F;
		}
		get {
			return m_fDeffence - CDefine.ANTI_CHEAT_F;
		}
	}
	public float fRecoverHP {
		set {
			m_fRecoverHP = value + CDefine.ANTI_CHEAT_F;
		}
		get {
			return m_fRecoverHP - CDefine.ANTI_CHEAT_F;
		}
	}

	/// <summary>
	/// Same offset scheme as the stat properties above, with the operands in the other order, which
	/// stores the same value.
	/// </summary>
	public float fUnBeatableTime {
		get { return m_fUnBeatableTime - CDefine.ANTI_CHEAT_F; }
		set { m_fUnBeatableTime = CDefine.ANTI_CHEAT_F + value; }
	}
	public float fUnBeatableFinalShot {
		get { return m_fUnBeatableFinalShot - CDefine.ANTI_CHEAT_F; }
		set { m_fUnBeatableFinalShot = CDefine.ANTI_CHEAT_F + value; }
	}
	public float fUnBeatableHanjoRollInvisible {
		get { return m_fUnBeatableHanjoRollInvisible - CDefine.ANTI_CHEAT_F; }
		set { m_fUnBeatableHanjoRollInvisible = CDefine.ANTI_CHEAT_F + value; }
	}

	public float fUnBeatableHanjoRoll {
		get { return m_fUnBeatableHanjoRoll - CDefine.ANTI_CHEAT_F; }
		set { m_fUnBeatableHanjoRoll = CDefine.ANTI_CHEAT_F + value; }
	}
}

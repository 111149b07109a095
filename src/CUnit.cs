using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A unit of the match: the user's character, a monster, a mercenary or an object. Its ground
/// position and speed are in its move (GetMyTransform); its model follows them.
/// </summary>
public class CUnit
{
	public enum e_UnitType
	{
		user,
		monster,
		mercenary,
		Object,
	}

	public e_UnitType eUnitType;
	public int iIndex;
	public CUser pUser;
	public CUnitInfo pUnitInfo = new CUnitInfo();
	public CPlayerInfo pPlayerInfo;
	public CMonsterInfo pMonsterInfo;
	public stCharacterInfo sCharacterInfo;
	public stCardInfo sCardInfo;
	public CVisual pVisual;
	public CVisual pVisualIndicator;
	public GameObject pShadow;
	public List<CCollisionProcess> lstCollisionProcess = new List<CCollisionProcess>();
	public List<CTriggerAfterEffect.cAfterEffect> lstAfterEffect = new List<CTriggerAfterEffect.cAfterEffect>();

	/// <summary>
	/// Paused units (CUnitManager.ThePause) neither move nor attack until this time.
	/// </summary>
	public float fPauseEndTime;
	public float fNextAttackTime;
	public float fMoveSpeed = 3f;
	public float fAttackRange = 2f;

	CMove m_pMove = new CMove();
	CAnimatorController.e_State m_eAnimState = CAnimatorController.e_State.None;
	CAnimatorController.e_State m_eNextAnimState = CAnimatorController.e_State.Idle;
	bool m_bAnimLoop = true;
	float m_fAnimEndTime;

	/// <summary>
	/// How long a motion that does not loop plays.
	/// </summary>
	public const float fMotionTime = 1f;

	public CMove GetMyTransform()
	{
		return m_pMove;
	}

	public Transform GetMyModel()
	{
		return pVisual.pTransform;
	}

	public Transform GetMyModelTransform()
	{
		return pVisual.pTransform;
	}

	public float GetHeight()
	{
		return 2f * pVisual.pTransform.localScale.y;
	}

	public CAnimatorController.e_State GetAnimState()
	{
		return m_eAnimState;
	}

	public CAnimatorController.e_State GetNextAnimState()
	{
		return m_eNextAnimState;
	}

	/// <summary>
	/// Idle, walk and run loop; any other motion plays once and the unit goes back to idle.
	/// </summary>
	public void SetAnimState(CAnimatorController.e_State eState)
	{
		SetAnimState((int)eState, eState == CAnimatorController.e_State.Idle || eState == CAnimatorController.e_State.Walk || eState == CAnimatorController.e_State.Run);
	}

	/// <summary>
	/// The motion starts on the unit's next update; bLoop keeps it going until another is set.
	/// </summary>
	public void SetAnimState(int iState, bool bLoop)
	{
		m_eNextAnimState = (CAnimatorController.e_State)iState;
		m_bAnimLoop = bLoop;
	}

	public void Idle(bool bForce)
	{
		if (bForce || m_eAnimState != CAnimatorController.e_State.Die)
		{
			SetAnimState(CAnimatorController.e_State.Idle);
		}
	}

	/// <summary>
	/// Moves the motion on: a requested one starts (with its motion sound), a finished one gives
	/// way to idle.
	/// </summary>
	public void UpdateAnimation(CSoundManager pSoundManager)
	{
		if (m_eNextAnimState != m_eAnimState)
		{
			m_eAnimState = m_eNextAnimState;
			m_fAnimEndTime = Time.time + fMotionTime;
			if (pVisual != null && pVisual.pAnimator != null) { pVisual.pAnimator.Play(m_eAnimState.ToString()); }
			// Players' motions are the sound table's index 1; a monster's are its card's.
			pSoundManager.PlayMotionSoundAtState(eUnitType == e_UnitType.user ? 1 : sCardInfo.iIndex, m_eAnimState);
		}
		else if (!m_bAnimLoop && m_eAnimState != CAnimatorController.e_State.Die && Time.time >= m_fAnimEndTime)
		{
			SetAnimState(CAnimatorController.e_State.Idle);
		}
	}

	/// <summary>
	/// Turns the model from vFrom toward vTo on the ground.
	/// </summary>
	public void SetTargetRotation(Vector3 vFrom, Vector3 vTo)
	{
		Vector3 vDir = vTo - vFrom;
		vDir.y = 0f;
		if (vDir.sqrMagnitude > 0f) { pVisual.pTransform.rotation = Quaternion.LookRotation(vDir); }
	}

	/// <summary>
	/// The unit stops where it is put.
	/// </summary>
	public void SetNavStopPosition(Vector3 vPosition)
	{
		m_pMove.position = vPosition;
		m_pMove.vMoveVelocity = Vector2.zero;
	}

	public void EnableCollision(CCollisionProcess.e_CollisionPart ePart, bool bEnable)
	{
		foreach (CCollisionProcess pCollision in lstCollisionProcess)
		{
			if (pCollision.COLLISION_PART == ePart) { pCollision.EnableCollider(bEnable); }
		}
	}

	/// <summary>
	/// Only that part's collider is on, for the next hit to land on it.
	/// </summary>
	public void EnableOnOneHitCollision(CCollisionProcess.e_CollisionPart ePart)
	{
		foreach (CCollisionProcess pCollision in lstCollisionProcess)
		{
			if (pCollision.COLLISION_PART != CCollisionProcess.e_CollisionPart.WEAPON)
			{
				pCollision.EnableCollider(pCollision.COLLISION_PART == ePart);
			}
		}
	}

	public CAnimatorMonster GetAnimatorMonster()
	{
		if (pVisual == null || pVisual.pGameObject == null) { return null; }
		return pVisual.pGameObject.GetComponent<CAnimatorMonster>();
	}
}

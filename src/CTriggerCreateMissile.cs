using UnityEngine;

/// <summary>
/// Fires a missile of the unit at its start time: at the target unit when one is named, else at
/// v3Target; it hits fHitDelay seconds after it leaves.
/// </summary>
public class CTriggerCreateMissile : CTrigger
{
    int m_iTargetIndex;
    Vector3 m_v3Target;
    int m_iCode;
    float m_fSpeed;
    CPlayerSkill.cAttack m_clsAttack;
    float m_fHitDelay;

    public CTriggerCreateMissile(float fStartTime, float fDurationTime, int iUnitIndex, int iTargetIndex, Vector3 v3Target, int iCode, float fSpeed, CPlayerSkill.cAttack clsAttack, float fHitDelay) : base(fStartTime, fDurationTime, iUnitIndex)
    {
        m_iTargetIndex = iTargetIndex;
        m_v3Target = v3Target;
        m_iCode = iCode;
        m_fSpeed = fSpeed;
        m_clsAttack = clsAttack;
        m_fHitDelay = fHitDelay;
    }

    public override void Start()
    {
        CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        CUnit pUnit = pUnitManager.GetUnit(iIndex);
        if (pUnit == null) { return; }
        CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
        pMissileManager.CreateMissile(pUnit, pUnitManager.GetUnit(m_iTargetIndex), m_v3Target, m_iCode, m_fSpeed, m_clsAttack, Time.time + m_fHitDelay);
    }
}

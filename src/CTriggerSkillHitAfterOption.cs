using UnityEngine;

/// <summary>
/// A skill slot's rune option after a hit: with a chance of iPercent, a further hit of iCount
/// percent of the attack when the option is set (iOption not 0).
/// </summary>
public class CTriggerSkillHitAfterOption : CTrigger
{
    int m_iAttackerIndex;
    int m_iOption;
    int m_iCount;
    Vector3 m_vPosition;
    int m_iPercent;
    CPlayerSkill.cAttack m_clsAttack;

    public CTriggerSkillHitAfterOption(float fStartTime, float fDurationTime, int iVictimIndex, int iAttackerIndex, int iOption, int iCount, Vector3 vPosition, int iPercent, CPlayerSkill.cAttack clsAttack, float fDelay) : base(fStartTime + fDelay, fDurationTime, iVictimIndex)
    {
        m_iAttackerIndex = iAttackerIndex;
        m_iOption = iOption;
        m_iCount = iCount;
        m_vPosition = vPosition;
        m_iPercent = iPercent;
        m_clsAttack = clsAttack;
    }

    public override void Start()
    {
        if (m_iOption == 0 || Random.Range(0, 100) >= m_iPercent) { return; }
        CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        CUnit pAttacker = pUnitManager.GetUnit(m_iAttackerIndex);
        CUnit pVictim = pUnitManager.GetUnit(iIndex);
        if (pAttacker == null || pVictim == null) { return; }
        pUnitManager.DamageProcess(pAttacker, pVictim, m_vPosition, m_clsAttack.fDamage * m_iCount / 100f, true, CCollisionProcess.e_CollisionPart.BODY, 0f, 0f, 0);
    }
}

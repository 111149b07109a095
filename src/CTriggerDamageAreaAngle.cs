using UnityEngine;

/// <summary>
/// A skill's strike on every enemy within fRange of a point and within fAngle degrees (the whole
/// cone) of the attacker's facing. The four options between fAngle and fRate are carried for
/// kinds of cuts no skill of this program uses.
/// </summary>
public class CTriggerDamageAreaAngle : CTrigger
{
    Vector3 m_vPosition;
    CPlayerSkill.cAttack m_clsAttack;
    float m_fRange;
    float m_fAngle;
    float m_fRate;

    public CTriggerDamageAreaAngle(float fStartTime, float fDurationTime, int iAttackerIndex, Vector3 vPosition, CPlayerSkill.cAttack clsAttack, float fRange, float fAngle,
        int iOption1, int iOption2, bool bOption, int iOption3, float fRate) : base(fStartTime, fDurationTime, iAttackerIndex)
    {
        m_vPosition = vPosition;
        m_clsAttack = clsAttack;
        m_fRange = fRange;
        m_fAngle = fAngle;
        m_fRate = fRate;
    }

    public override void Start()
    {
        CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        CUnit pAttacker = pUnitManager.GetUnit(iIndex);
        if (pAttacker == null) { return; }
        Vector3 vForward = pAttacker.GetMyModelTransform().forward;
        vForward.y = 0f;
        foreach (CUnit pVictim in pUnitManager.Unit.ToArray())
        {
            if (!pUnitManager.AttackAble(pAttacker, pVictim, false)) { continue; }
            Vector3 vTo = pVictim.GetMyTransform().position - m_vPosition;
            vTo.y = 0f;
            if (vTo.magnitude > m_fRange) { continue; }
            if (vTo.sqrMagnitude > 0f && Vector3.Angle(vForward, vTo) > m_fAngle * 0.5f) { continue; }
            pUnitManager.DamageProcess(pAttacker, pVictim, pVictim.GetMyTransform().position, m_clsAttack.fDamage, true, CCollisionProcess.e_CollisionPart.BODY, 0f, 0f, 0, CTriggerSkillDamage.SkillIndex(pAttacker), m_fRate);
        }
    }
}

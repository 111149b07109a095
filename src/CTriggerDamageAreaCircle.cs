/*
 * Applies one skill hit when the trigger starts, to every unit that passes the unit manager's
 * attack check and stands within m_fRadius of a fixed point, as measured by CDefine.GetDistance2D.
 * Every hit is credited to the attacker at iIndex.
 */
using UnityEngine;

/// <summary>
/// A skill's strike on every enemy within fRadius of a point; bTeam strikes the attacker's side
/// too.
/// </summary>
public class CTriggerDamageAreaCircle : CTrigger
{
    Vector3 m_vPosition;
    CPlayerSkill.cAttack m_clsAttack;
    float m_fRadius;
    float m_fRate;
    bool m_bTeam;

    public CTriggerDamageAreaCircle(float fStartTime, float fDurationTime, int iAttackerIndex, Vector3 vPosition, CPlayerSkill.cAttack clsAttack, float fRadius, float fRate, bool bTeam) : base(fStartTime, fDurationTime, iAttackerIndex)
    {
        m_vPosition = vPosition;
        m_clsAttack = clsAttack;
        m_fRadius = fRadius;
        m_fRate = fRate;
        m_bTeam = bTeam;
    }

    public override void Start()
    {
        CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        CUnit pAttacker = pUnitManager.GetUnit(iIndex);
        // With no attacker found, the trigger deals no damage at all, since every hit below is
        // credited to that attacker.
        if (pAttacker == null) { return; }
        // ToArray loops over a snapshot, so a DamageProcess that changes the unit list cannot
        // disturb the loop.
        foreach (CUnit pVictim in pUnitManager.Unit.ToArray())
        {
            if (!pUnitManager.AttackAble(pAttacker, pVictim, false, true, m_bTeam)) { continue; }
            // The radius test is inclusive: a victim exactly m_fRadius away is still hit.
            if (CDefine.GetDistance2D(m_vPosition, pVictim.GetMyTransform().position) > m_fRadius) { continue; }
            // The victim's own position is passed as the hit point, and m_fRate is passed through
            // as the last argument.
            pUnitManager.DamageProcess(pAttacker, pVictim, pVictim.GetMyTransform().position, m_clsAttack.fDamage, true, CCollisionProcess.e_CollisionPart.BODY, 0f, 0f, 0, CTriggerSkillDamage.SkillIndex(pAttacker), m_fRate);
        }
    }
}

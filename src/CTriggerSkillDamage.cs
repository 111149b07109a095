/// <summary>
/// A skill's strike on one unit: the attack times fRate, through the damage process.
/// </summary>
public class CTriggerSkillDamage : CTrigger
{
    int m_iVictimIndex;
    CPlayerSkill.cAttack m_clsAttack;
    float m_fRate;

    public CTriggerSkillDamage(float fStartTime, float fDurationTime, int iAttackerIndex, int iVictimIndex, CPlayerSkill.cAttack clsAttack, float fRate) : base(fStartTime, fDurationTime, iAttackerIndex)
    {
        m_iVictimIndex = iVictimIndex;
        m_clsAttack = clsAttack;
        m_fRate = fRate;
    }

    public override void Start()
    {
        CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        CUnit pAttacker = pUnitManager.GetUnit(iIndex);
        CUnit pVictim = pUnitManager.GetUnit(m_iVictimIndex);
        if (pAttacker == null || pVictim == null) { return; }
        pUnitManager.DamageProcess(pAttacker, pVictim, pVictim.GetMyTransform().position, m_clsAttack.fDamage, true, CCollisionProcess.e_CollisionPart.BODY, 0f, 0f, 0, SkillIndex(pAttacker), m_fRate);
    }

    /// <summary>
    /// The skill the attacker is using now, 0 for none.
    /// </summary>
    public static int SkillIndex(CUnit pAttacker)
    {
        if (pAttacker.pPlayerInfo == null || pAttacker.pPlayerInfo.pActiveSkill == null) { return 0; }
        return pAttacker.pPlayerInfo.pActiveSkill.clsInfo.iIndex;
    }
}

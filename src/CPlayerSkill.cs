using UnityEngine;

/// <summary>
/// Base of the player's skills. A skill runs from Start through Update each frame until it calls
/// its own OnDestroy; the hooks a skill does not override do nothing.
/// </summary>
public class CPlayerSkill
{
    /// <summary>
    /// The damage a skill deals through its triggers and missiles.
    /// </summary>
    public class cAttack
    {
        public float fDamage;
    }

    public class cFields
    {
        public cAttack clsAttack = new cAttack();
    }

    /// <summary>
    /// The slot (0 to 2) the skill was used from.
    /// </summary>
    public class cSlot
    {
        public int iSelectSlotType;
    }

    public CUnit csl;
    public stSkillInfo clsInfo;
    public cFields clsFields = new cFields();
    public cSlot clsSlot = new cSlot();
    /// <summary>
    /// The unit the skill's damage landed on last; set before DamageAfterProcess runs.
    /// </summary>
    public CUnit clsDamageUnit;
    public float fCoolEndTime;

    /// <summary>
    /// The skill class of a skill table row.
    /// </summary>
    public static CPlayerSkill Create(stSkillInfo sSkillInfo, CUnit pUnit, int iSlot)
    {
        CPlayerSkill pSkill;
        switch (sSkillInfo.eType)
        {
        case stSkillInfo.e_Type.shura1: pSkill = new CPlayerSkill_Shura1(); break;
        case stSkillInfo.e_Type.shura2: pSkill = new CPlayerSkill_Shura2(); break;
        case stSkillInfo.e_Type.shura3: pSkill = new CPlayerSkill_Shura3(); break;
        case stSkillInfo.e_Type.shura4: pSkill = new CPlayerSkill_Shura4(); break;
        case stSkillInfo.e_Type.shura5: pSkill = new CPlayerSkill_Shura5(); break;
        case stSkillInfo.e_Type.shura6: pSkill = new CPlayerSkill_Shura6(); break;
        case stSkillInfo.e_Type.freyja3_JudgementOfGod: pSkill = new CPlayerSkill_Freyja3_JudgementOfGod(); break;
        case stSkillInfo.e_Type.huma5_FireKnife: pSkill = new CPlayerSkill_Huma5_FireKnife(); break;
        default: pSkill = new CPlayerSkill(); break;
        }
        pSkill.clsInfo = sSkillInfo;
        pSkill.csl = pUnit;
        pSkill.clsSlot.iSelectSlotType = iSlot;
        pSkill.clsFields.clsAttack.fDamage = pUnit.pPlayerInfo.fAttack;
        return pSkill;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnDestroy()
    {
        CommonOnDestroy();
    }

    public virtual void DamageAfterProcess()
    {
    }

    public virtual void HitAfterProcess(Vector3 vPosition, float fValue = 0f)
    {
    }

    public virtual bool Shoot(Ray ray)
    {
        return false;
    }

    public CManager Manager(CManager.EManagerID eManagerID)
    {
        return CSingletonMono<CGamePlay>.Instance.Manager(eManagerID);
    }

    /// <summary>
    /// The end of every skill: the unit is free again and the cool time starts.
    /// </summary>
    protected void CommonOnDestroy()
    {
        if (csl.pPlayerInfo.pActiveSkill == this) { csl.pPlayerInfo.pActiveSkill = null; }
        fCoolEndTime = Time.time + clsInfo.fCoolTime;
        csl.pUnitInfo.bIsAttack = false;
        csl.Idle(false);
    }
}

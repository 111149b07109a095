using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The user unit's state: attack, the skills of its three slots and the skill running now, the
/// units it hit and its kills.
/// </summary>
public class CPlayerInfo
{
    private float m_fAttack = CDefine.ANTI_CHEAT_F;
    public float fAttack { get { return m_fAttack - CDefine.ANTI_CHEAT_F; } set { m_fAttack = CDefine.ANTI_CHEAT_F + value; } }

    public CPlayerSkill[] aSlotSkill = new CPlayerSkill[3];
    public CPlayerSkill pActiveSkill;
    public List<int> lstHitUnitIndex = new List<int>();
    public int iKillPoint;

    static readonly KeyCode[] s_aSlotKey = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3 };

    public CPlayerSkill GetHavePlayerSkill(int iSkillIndex)
    {
        foreach (CPlayerSkill pSkill in aSlotSkill)
        {
            if (pSkill != null && pSkill.clsInfo.iIndex == iSkillIndex) { return pSkill; }
        }
        return null;
    }

    public void ClearHitCount()
    {
        lstHitUnitIndex.Clear();
    }

    public void ClearKillPoint()
    {
        iKillPoint = 0;
    }

    /// <summary>
    /// Starts a new cast of the slot's skill unless one runs or it is cooling down: the skills set
    /// their per-cast state when they are made.
    /// </summary>
    public bool UseSkill(int iSlot)
    {
        CPlayerSkill pSlotSkill = aSlotSkill[iSlot];
        if (pSlotSkill == null || pActiveSkill != null || Time.time < pSlotSkill.fCoolEndTime) { return false; }
        CPlayerSkill pSkill = CPlayerSkill.Create(pSlotSkill.clsInfo, pSlotSkill.csl, iSlot);
        aSlotSkill[iSlot] = pSkill;
        pActiveSkill = pSkill;
        pSkill.csl.pUnitInfo.bIsAttack = true;
        CSingleton<CClient>.Instance.pUser.pUserInfo.iSkillUseCount++;
        pSkill.Start();
        return true;
    }

    /// <summary>
    /// A slot's key (1, 2, 3) or HUD button (btt_skill_set0..2) uses its skill; the running skill
    /// updates.
    /// </summary>
    public void Update(CUI pHUD)
    {
        for (int i = 0; i < aSlotSkill.Length; i++)
        {
            if (Input.GetKeyDown(s_aSlotKey[i]) || (pHUD != null && pHUD.GetUIButtonPressed("btt_skill_set" + i)))
            {
                UseSkill(i);
            }
        }
        if (pActiveSkill != null) { pActiveSkill.Update(); }
    }
}

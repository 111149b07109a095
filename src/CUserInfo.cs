using System;
using System.Collections.Generic;

/// <summary>
/// The user's game profile: selected character, equipment levels, events and quest progress.
/// </summary>
public class CUserInfo
{
    public int iCharacterIndex;
    public int iCharacterSkin;
    public string strName = string.Empty;
    public CCharacter pMainPlayer = new CCharacter();
    /// <summary>
    /// The skill indexes the user put in the match's three skill slots.
    /// </summary>
    public List<int> lstSlotSkill = new List<int>();
    public int iRoundNow;
    public int iEvadeCount;
    public int iSkillUseCount;
    public int iHittedCount;
    public int iGold;
    public int iCash;
    public bool bOnAlarmEvent;
    public bool bFirstLoginGoogle;
    public bool bFirstLoginFacebook;
    public Dictionary<int, byte> dicEquipLevel = new Dictionary<int, byte>();
    public List<stEventInfo> lstEventInfo = new List<stEventInfo>();
    public Dictionary<int, stQuestProcess> dicQuestProcess = new Dictionary<int, stQuestProcess>();

    /// <summary>
    /// The level of the equipment piece with that index; 0 when the user has none.
    /// </summary>
    public byte GetEquipLevel(int iEquipIndex)
    {
        byte btLevel;
        dicEquipLevel.TryGetValue(iEquipIndex, out btLevel);
        return btLevel;
    }

    /// <summary>
    /// The event running now; an empty one when none is.
    /// </summary>
    public stEventInfo GetEventInfo()
    {
        DateTime dtNow = DateTime.Now;
        foreach (stEventInfo kEventInfo in lstEventInfo)
        {
            if (kEventInfo.dtStartDate <= dtNow && dtNow <= kEventInfo.dtEndDate)
            {
                return kEventInfo;
            }
        }
        return new stEventInfo();
    }

    public CCharacter GetMainPlayer()
    {
        return pMainPlayer;
    }

    public void ResetEvadeCount()
    {
        iEvadeCount = 0;
    }

    public void ResetSkillUseCount()
    {
        iSkillUseCount = 0;
    }

    public void ResetHittedCount()
    {
        iHittedCount = 0;
    }

    public bool bCheckEvent()
    {
        return GetEventInfo().iIndex > 0;
    }

    /// <summary>
    /// Back to a new user's profile, as after a logout.
    /// </summary>
    public void AdminReset()
    {
        iCharacterIndex = 0;
        iGold = 0;
        iCash = 0;
        bOnAlarmEvent = false;
        bFirstLoginGoogle = false;
        bFirstLoginFacebook = false;
        dicEquipLevel.Clear();
        lstEventInfo.Clear();
        dicQuestProcess.Clear();
    }

    public bool QuestCheckClear(int iQuestIndex)
    {
        return dicQuestProcess.ContainsKey(iQuestIndex) && dicQuestProcess[iQuestIndex].bClear;
    }

    public bool QuestCheckReward(int iQuestIndex)
    {
        return dicQuestProcess.ContainsKey(iQuestIndex) && dicQuestProcess[iQuestIndex].bReward;
    }
}

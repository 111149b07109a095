using System;
using System.Collections.Generic;

/// <summary>
/// The user's game profile: selected character, equipment levels, events and quest progress.
/// </summary>
public class CUserInfo
{
    /// <summary>
    /// A map's clear rank, worst first.
    /// </summary>
    public enum e_MapResult
    {
        F = 0,
        D,
        C,
        B,
        A,
        S,
    }

    public int iCharacterIndex;
    public int iCharacterSkin;
    public string strName = string.Empty;
    public CCharacter pMainPlayer = new CCharacter();
    public Dictionary<int, CCharacter> dicCharacter = new Dictionary<int, CCharacter>();
    public Dictionary<int, int> dicItem = new Dictionary<int, int>();
    public List<stLiveItem> lstLiveItem = new List<stLiveItem>();
    public byte m_byHunterRank;
    /// <summary>
    /// Experience and gold the hunter won in the match, and the items it picked up.
    /// </summary>
    public int m_iHunterExp;
    public int m_iHunterGold;
    public int m_iGetDropItemCount;
    /// <summary>
    /// Whether achievements, rankings and quests report to the sign-in platform, and whether a
    /// report was sent.
    /// </summary>
    public bool m_bCompleteAchieve;
    public bool m_bCompleteRanking;
    public bool m_bCompleteQuest;
    public bool m_bProgressRanking;
    public bool m_bProgressRankingWait;
    public bool m_bProgressAchieve;
    public bool m_bCutPlay;
    public bool m_bIgnisFirstClear;
    public bool m_bHiddenCutAd;
    public bool m_bReviewCheck;
    public DateTime m_dtWatchDate;
    double m_dAdEndTime;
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

    /// <summary>
    /// The character the user plays: the selected one of its characters.
    /// </summary>
    public CCharacter GetMainPlayer()
    {
        if (!dicCharacter.ContainsKey(iCharacterIndex))
        {
            pMainPlayer.m_iCharacterIndex = iCharacterIndex;
            dicCharacter[iCharacterIndex] = pMainPlayer;
        }
        return dicCharacter[iCharacterIndex];
    }

    public int GetHunterExp()
    {
        return m_iHunterExp;
    }

    public int GetHunterGold()
    {
        return m_iHunterGold;
    }

    /// <summary>
    /// A monster's experience and gold go to the hunter's match totals and the experience to the
    /// main character.
    /// </summary>
    public void AddHunterReward(int iExp, int iGold)
    {
        m_iHunterExp += iExp;
        m_iHunterGold += iGold;
        GetMainPlayer().m_iExperience += iExp;
    }

    /// <summary>
    /// A new match: no experience, gold or items won yet.
    /// </summary>
    public void ResetExperience()
    {
        m_iHunterExp = 0;
        m_iHunterGold = 0;
        m_iGetDropItemCount = 0;
    }

    /// <summary>
    /// Whether the match's experience raised the main character's level; its level follows.
    /// </summary>
    public bool ResultLevelUp()
    {
        CUnitControl pUnitControl = (CUnitControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_UNIT_CONTROL);
        CCharacter pCharacter = GetMainPlayer();
        short sBefore = pUnitControl.ExpToLevel(pCharacter.m_iExperience - m_iHunterExp);
        short sAfter = pUnitControl.ExpToLevel(pCharacter.m_iExperience);
        pCharacter.m_byLevel = (byte)sAfter;
        return sBefore < sAfter;
    }

    public int GetTotalLevel()
    {
        int iTotal = 0;
        GetMainPlayer();
        foreach (CCharacter pCharacter in dicCharacter.Values)
        {
            iTotal += pCharacter.m_byLevel;
        }
        return iTotal;
    }

    float LiveItemValue(stLiveItem.e_LiveType eLiveType)
    {
        float fValue = 0f;
        foreach (stLiveItem sLiveItem in lstLiveItem)
        {
            if (sLiveItem.eLiveType == eLiveType && sLiveItem.LimitTime() > 0) { fValue += sLiveItem.fItemValue; }
        }
        return fValue;
    }

    /// <summary>
    /// The gold boost of the live items still running, as a share (0.5 is +50%).
    /// </summary>
    public float GoldUpItem()
    {
        return LiveItemValue(stLiveItem.e_LiveType.goldup);
    }

    public float ExpUpItem()
    {
        return LiveItemValue(stLiveItem.e_LiveType.expup);
    }

    public void AddItem(int iItemIndex, int iCount)
    {
        if (iItemIndex == 0 || iCount == 0) { return; }
        dicItem[iItemIndex] = (dicItem.ContainsKey(iItemIndex) ? dicItem[iItemIndex] : 0) + iCount;
    }

    public void SetItemCount(int iItemIndex, int iCount)
    {
        dicItem[iItemIndex] = iCount;
    }

    /// <summary>
    /// Adds the character, or replaces the one of that index; bSelect makes it the one played.
    /// </summary>
    public void AddCharacter(CCharacter pCharacter, bool bSelect)
    {
        GetMainPlayer();
        if (dicCharacter.ContainsKey(pCharacter.m_iCharacterIndex))
        {
            CCharacter pOld = dicCharacter[pCharacter.m_iCharacterIndex];
            pOld.m_iExperience = pCharacter.m_iExperience;
            pOld.m_bSelected = pCharacter.m_bSelected;
            pOld.m_iSkin = pCharacter.m_iSkin;
        }
        else
        {
            dicCharacter.Add(pCharacter.m_iCharacterIndex, pCharacter);
        }
        if (bSelect) { iCharacterIndex = pCharacter.m_iCharacterIndex; }
    }

    public bool CheckCharacter(int iIndex)
    {
        GetMainPlayer();
        return dicCharacter.ContainsKey(iIndex);
    }

    public void SetSkillActive(int iIndex, CCharacter.cSkillInfo cSkillInfo)
    {
        dicCharacter[iIndex].dicSkill[cSkillInfo.m_iSkillIndex] = cSkillInfo;
    }

    public void SetItemUpgrade(int iIndex, int iItemIndex, byte byLevel, int iExp)
    {
        if (!CheckCharacter(iIndex)) { return; }
        if (!dicCharacter[iIndex].dicItemUpgrade.ContainsKey(iItemIndex)) { dicCharacter[iIndex].dicItemUpgrade.Add(iItemIndex, new CCharacter.cItemUpgrade()); }
        dicCharacter[iIndex].dicItemUpgrade[iItemIndex].m_byLevel = byLevel;
        dicEquipLevel[iItemIndex] = byLevel;
    }

    public CCharacter.cItemUpgrade GetItemUpgrade(int iIndex, int iItemIndex)
    {
        if (!CheckCharacter(iIndex) || !dicCharacter[iIndex].dicItemUpgrade.ContainsKey(iItemIndex)) { return null; }
        return dicCharacter[iIndex].dicItemUpgrade[iItemIndex];
    }

    public void AddSkin(int iIndex, int iSkinIndex)
    {
        if (!dicCharacter[iIndex].lstSkin.Contains(iSkinIndex)) { dicCharacter[iIndex].lstSkin.Add(iSkinIndex); }
    }

    public void AddSkillPassive(int iIndex, int iSkillIndex)
    {
        if (!dicCharacter[iIndex].lstSkillPassive.Contains(iSkillIndex)) { dicCharacter[iIndex].lstSkillPassive.Add(iSkillIndex); }
    }

    /// <summary>
    /// A hidden map is open once a map that opens it has been cleared.
    /// </summary>
    public bool CheckHiddenMapOpen(int iMapIndex)
    {
        CMapControl pMapControl = (CMapControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_MAP_CONTROL);
        return pMapControl.IsOpenedBy(iMapIndex);
    }

    /// <summary>
    /// The next ad may be watched at dtNextWatch of the server's clock.
    /// </summary>
    public void InitAdTime(DateTime dtNextWatch, DateTime dtServer)
    {
        m_dAdEndTime = UnityEngine.Time.time + (dtNextWatch - dtServer).TotalSeconds;
    }

    /// <summary>
    /// Seconds until the next ad may be watched; 0 or less when it may.
    /// </summary>
    public int LimitAdTime()
    {
        return (int)(m_dAdEndTime - UnityEngine.Time.time);
    }

    /// <summary>
    /// Progress of the quests of that action: in the area (0 any) on the target (the quest's
    /// first clear condition, 0 any); a quest whose count is reached is cleared.
    /// </summary>
    public void QuestProcess(CQuestControl.e_Action eAction, int iCount, int iArea, int iIndex, int iType, int iValue)
    {
        CQuestControl pQuestControl = (CQuestControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_QUEST_CONTROL);
        foreach (stQuest sQuest in pQuestControl.GetListQuest((byte)CQuestControl.e_QuestType.all))
        {
            if (sQuest.eAction != eAction) { continue; }
            if (sQuest.iConditionArea != 0 && sQuest.iConditionArea != iArea) { continue; }
            if (sQuest.iConditionClear1 != 0 && sQuest.iConditionClear1 != iIndex) { continue; }
            if (!dicQuestProcess.ContainsKey(sQuest.iIndex))
            {
                stQuestProcess sProcess = new stQuestProcess();
                sProcess.iIndex = sQuest.iIndex;
                sProcess.sQuestInfo = sQuest;
                dicQuestProcess.Add(sQuest.iIndex, sProcess);
            }
            stQuestProcess sQuestProcess = dicQuestProcess[sQuest.iIndex];
            sQuestProcess.iProcess += iCount;
            if (sQuestProcess.iProcess >= sQuest.iConditionCount) { sQuestProcess.bClear = true; }
        }
    }

    /// <summary>
    /// The match's kills count for the hunting quests.
    /// </summary>
    public void QuestProcessHuntMonster()
    {
        foreach (KeyValuePair<int, int> kvp in CSingleton<CGlobalUI>.Instance.dicHuntMonster)
        {
            QuestProcess(CQuestControl.e_Action.huntMonster, kvp.Value, 0, kvp.Key, 0, 0);
        }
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
        dicCharacter.Clear();
        pMainPlayer = new CCharacter();
        dicItem.Clear();
        m_byHunterRank = 0;
        ResetExperience();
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

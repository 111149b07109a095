/*
 * Reads character_table.lkt once into one dictionary of character records keyed by index, each
 * holding its hidden and active skill numbers and a status for each level. GetCharacterInfo
 * returns a record or an empty one. GetStatus picks, from a record's level dictionary, the status
 * that applies at a given level.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The character table: each playable character with its skills and its status by level.
/// </summary>
public class CCharacterControl : CControl
{
    Dictionary<int, stCharacterInfo> m_dicCharacterInfo = new Dictionary<int, stCharacterInfo>();

    public CCharacterControl(EControlID eControlID, float fUpdateTime) : base(eControlID, fUpdateTime)
    {
    }

    public override IEnumerator LoadFromFile()
    {
        if (GetLoadFromFileComplete()) { yield break; }
        TryLoadFromFile();

        foreach (XElement e in LoadTable("character_table.lkt").Elements("character"))
        {
            stCharacterInfo sInfo = new stCharacterInfo();
            sInfo.iIndex = (int)e.Attribute("index");
            sInfo.strName = (string)e.Attribute("name");
            sInfo.eCharacter = (stCharacterInfo.e_Character)(int)e.Attribute("character");
            sInfo.iCodeName = (int)e.Attribute("codename");
            sInfo.strBGSprite = (string)e.Attribute("bg_sprite");
            sInfo.sSpriteEffectBG = (string)e.Attribute("effect_bg");
            sInfo.m_byHiddenSkill = new List<int>();
            // Empty items are dropped here, so an empty hidden value gives an empty list.
            foreach (string strSkill in ((string)e.Attribute("hidden")).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                sInfo.m_byHiddenSkill.Add(int.Parse(strSkill));
            }
            sInfo.lstSkillActive = new List<int>();
            // This split keeps empty items, so skills must be a comma list of numbers with no
            // empty item; int.Parse throws on an empty one.
            foreach (string strSkill in ((string)e.Attribute("skills")).Split(','))
            {
                sInfo.lstSkillActive.Add(int.Parse(strSkill));
            }
            sInfo.dicStatus = new Dictionary<byte, stStatus>();
            foreach (XElement s in e.Elements("status"))
            {
                stStatus sStatus = new stStatus();
                sStatus.btLevel = (byte)(int)s.Attribute("level");
                sStatus.fBaseHP = (float)s.Attribute("hp");
                sStatus.fBaseAttack = (float)s.Attribute("attack");
                sStatus.fMoveSpeed = (float)s.Attribute("speed");
                // Keyed by level, so a later status element with the same level replaces the
                // earlier one.
                sInfo.dicStatus[sStatus.btLevel] = sStatus;
            }
            // The first row with an index is kept; later duplicates are fully parsed and then
            // dropped.
            if (!m_dicCharacterInfo.ContainsKey(sInfo.iIndex)) { m_dicCharacterInfo.Add(sInfo.iIndex, sInfo); }
        }
        LoadFromFileComplete();
    }

    public stCharacterInfo GetCharacterInfo(int iIndex)
    {
        if (m_dicCharacterInfo.ContainsKey(iIndex)) { return m_dicCharacterInfo[iIndex]; }
        return new stCharacterInfo();
    }

    /// <summary>
    /// The status at that level, else at the highest level below it.
    /// </summary>
    public stStatus GetStatus(int iIndex, byte btLevel)
    {
        stStatus sFound = new stStatus();
        stCharacterInfo sInfo = GetCharacterInfo(iIndex);
        // With no status dictionary the empty status is returned.
        if (sInfo.dicStatus == null) { return sFound; }
        foreach (stStatus sStatus in sInfo.dicStatus.Values)
        {
            // Keeps the highest level not above btLevel, whatever the order of the values. With
            // levels 1, 5 and 10 and btLevel 7 it ends on 5. With btLevel 0 and no level-0 row it
            // stays empty.
            if (sStatus.btLevel <= btLevel && sStatus.btLevel >= sFound.btLevel) { sFound = sStatus; }
        }
        return sFound;
    }
}

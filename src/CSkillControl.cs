/*
 * Reads skill_table.lkt once, loading its passive elements and then its skill elements into two
 * dictionaries keyed by index; in each, the first row for an index wins. ParseList turns the
 * comma-separated slot attributes into integer lists. Unknown indexes give a new empty passive
 * row, while for skills the miss is handed back to the caller.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The skill table: one row per active skill.
/// </summary>
public class CSkillControl : CControl
{
    Dictionary<int, stSkillInfo> m_dicSkillInfo = new Dictionary<int, stSkillInfo>();
    Dictionary<int, stSkillPassive> m_dicSkillPassive = new Dictionary<int, stSkillPassive>();

    public CSkillControl(EControlID eControlID, float fUpdateTime) : base(eControlID, fUpdateTime)
    {
    }

    /// <summary>
    /// A null or missing value gives an empty list and empty items are skipped, so "4,,9" gives 4
    /// and 9; any other non-numeric item makes int.Parse throw.
    /// </summary>
    static List<int> ParseList(string strValue)
    {
        List<int> lstValue = new List<int>();
        foreach (string strItem in (strValue ?? string.Empty).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            lstValue.Add(int.Parse(strItem));
        }
        return lstValue;
    }

    public override IEnumerator LoadFromFile()
    {
        if (GetLoadFromFileComplete()) { yield break; }
        TryLoadFromFile();

        // The table is loaded once, and both element kinds are read from it.
        XElement xTable = LoadTable("skill_table.lkt");
        foreach (XElement e in xTable.Elements("passive"))
        {
            stSkillPassive sPassive = new stSkillPassive();
            // The index is required; icon and name are read as strings and are null when absent.
            sPassive.iIndex = (int)e.Attribute("index");
            sPassive.strIcon = (string)e.Attribute("icon");
            sPassive.m_sNameText = (string)e.Attribute("name");
            if (!m_dicSkillPassive.ContainsKey(sPassive.iIndex)) { m_dicSkillPassive.Add(sPassive.iIndex, sPassive); }
        }
        foreach (XElement e in xTable.Elements("skill"))
        {
            stSkillInfo sInfo = new stSkillInfo();
            sInfo.iIndex = (int)e.Attribute("index");
            sInfo.m_sNameText = (string)e.Attribute("name");
            sInfo.sFullSpriteIcon = (string)e.Attribute("icon");
            sInfo.eType = (stSkillInfo.e_Type)(int)e.Attribute("type");
            // Every numeric attribute of a skill row must be present, because the value-type casts
            // throw on a missing one.
            sInfo.fCoolTime = (float)e.Attribute("cool");
            sInfo.fAnimationSpeed = (float)e.Attribute("anim_speed");
            sInfo.fDistance = (float)e.Attribute("distance");
            sInfo.fRange = (float)e.Attribute("range");
            sInfo.fSwitchTime = (float)e.Attribute("switch_time");
            sInfo.fToHitTime = (float)e.Attribute("hit_time");
            sInfo.fTotalSkillTime = (float)e.Attribute("total_time");
            sInfo.fAngleTargetting = (float)e.Attribute("angle");
            sInfo.iTargetCount = (int)e.Attribute("target_count");
            sInfo.iReference = (int)e.Attribute("reference");
            sInfo.iReference2 = (int)e.Attribute("reference2");
            sInfo.iRefinery = (int)e.Attribute("refinery");
            sInfo.iDamageFx = (int)e.Attribute("damage_fx");
            sInfo.iAreaFx = (int)e.Attribute("area_fx");
            sInfo.iMagnetVfx = (int)e.Attribute("magnet_vfx");
            // Unlike the numeric attributes, these three may be absent, and then become empty
            // lists.
            sInfo.iSlotSkillOption = ParseList((string)e.Attribute("slot_option"));
            sInfo.iSlotCountOption = ParseList((string)e.Attribute("slot_count"));
            sInfo.iSlotSkiiOptSper = ParseList((string)e.Attribute("slot_percent"));
            // volley and bounce are read as int and narrowed to byte.
            sInfo.btVolleyCount = (byte)(int)e.Attribute("volley");
            sInfo.fVolleyTime = (float)e.Attribute("volley_time");
            sInfo.btBounceCount = (byte)(int)e.Attribute("bounce");
            sInfo.fBounceRange = (float)e.Attribute("bounce_range");
            // A repeated index is skipped, so the first skill row wins.
            if (!m_dicSkillInfo.ContainsKey(sInfo.iIndex)) { m_dicSkillInfo.Add(sInfo.iIndex, sInfo); }
        }
        LoadFromFileComplete();
    }

    /// <summary>
    /// The passive skill's row, or an empty one.
    /// </summary>
    public stSkillPassive GetSkillPassive(int iIndex)
    {
        return m_dicSkillPassive.ContainsKey(iIndex) ? m_dicSkillPassive[iIndex] : new stSkillPassive();
    }

    /// <summary>
    /// The skill's row, or null when the table has none.
    /// </summary>
    public stSkillInfo GetSkillInfo(int iIndex)
    {
        stSkillInfo sInfo;
        // On a miss, TryGetValue leaves sInfo at its default, so callers must check the result
        // before reading its fields.
        m_dicSkillInfo.TryGetValue(iIndex, out sInfo);
        return sInfo;
    }
}

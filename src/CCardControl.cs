/*
 * Reads card_table.lkt once into three dictionaries keyed by card index: the card's stats, its
 * pull value and its monster skill list. LoadFromFile fills all three together, so an index is in
 * all of them or in none. The getters answer lookups and return an empty value for an unknown
 * index.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The card table: the monsters, with their abilities and whether skills may pull them.
/// </summary>
public class CCardControl : CControl
{
    /// <summary>
    /// Card stats by index; the first row with an index is kept.
    /// </summary>
    Dictionary<int, stCardInfo> m_dicCardInfo = new Dictionary<int, stCardInfo>();
    Dictionary<int, int> m_dicPullable = new Dictionary<int, int>();
    Dictionary<int, List<stMonsterSkill>> m_dicMonsterSkill = new Dictionary<int, List<stMonsterSkill>>();

    public CCardControl(EControlID eControlID, float fUpdateTime) : base(eControlID, fUpdateTime)
    {
    }

    public override IEnumerator LoadFromFile()
    {
        // A call after a completed load returns without reading the table again.
        if (GetLoadFromFileComplete()) { yield break; }
        TryLoadFromFile();

        foreach (XElement e in LoadTable("card_table.lkt").Elements("card"))
        {
            stCardInfo sCardInfo = new stCardInfo();
            // The value-type casts of XAttribute throw when the attribute is missing, so every
            // numeric and bool attribute must be present; the string casts give null instead.
            sCardInfo.iIndex = (int)e.Attribute("index");
            sCardInfo.strName = (string)e.Attribute("name");
            sCardInfo.strModelFile = (string)e.Attribute("model");
            sCardInfo.fHP = (float)e.Attribute("hp");
            sCardInfo.fAttack = (float)e.Attribute("attack");
            sCardInfo.fSpeedMS = (float)e.Attribute("speed");
            sCardInfo.fAttackRange = (float)e.Attribute("range");
            sCardInfo.fModelSize = (float)e.Attribute("size");
            sCardInfo.iExperience = (int)e.Attribute("exp");
            sCardInfo.btGoldPer = (byte)(int)e.Attribute("gold_per");
            sCardInfo.sGoldMin = (short)(int)e.Attribute("gold_min");
            sCardInfo.sGoldMax = (short)(int)e.Attribute("gold_max");
            sCardInfo.bBodyHit = (bool)e.Attribute("bodyhit");
            sCardInfo.bRushSkillPass = (bool)e.Attribute("rushpass");
            sCardInfo.strDieEffect = (string)e.Attribute("die_effect");
            sCardInfo.iMissileIndex = (int)e.Attribute("missile");
            // The duplicate check comes after the parsing, so a repeated row must still parse
            // cleanly; it is then dropped, along with its pull and skills.
            if (m_dicCardInfo.ContainsKey(sCardInfo.iIndex)) { continue; }

            m_dicCardInfo.Add(sCardInfo.iIndex, sCardInfo);
            m_dicPullable.Add(sCardInfo.iIndex, (int)e.Attribute("pull"));
            List<stMonsterSkill> lstSkill = new List<stMonsterSkill>();
            // The skills attribute must exist; empty items are skipped, so "3,,7" gives two skills
            // and an empty value gives an empty list.
            foreach (string strSkill in ((string)e.Attribute("skills")).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                stMonsterSkill sSkill = new stMonsterSkill();
                // Any integer is cast to e_Type, even one with no named member.
                sSkill.eType = (stMonsterSkill.e_Type)int.Parse(strSkill);
                lstSkill.Add(sSkill);
            }
            m_dicMonsterSkill.Add(sCardInfo.iIndex, lstSkill);
        }
        LoadFromFileComplete();
    }

    /// <summary>
    /// The card, or an empty one (iIndex 0) when there is none.
    /// </summary>
    public stCardInfo GetCardInfo(int iIndex)
    {
        if (m_dicCardInfo.ContainsKey(iIndex)) { return m_dicCardInfo[iIndex]; }
        return new stCardInfo();
    }

    public int GetPullable(int iIndex)
    {
        return m_dicPullable.ContainsKey(iIndex) ? m_dicPullable[iIndex] : 0;
    }

    /// <summary>
    /// A known card returns its stored list, so changes to it change the table; an unknown one gets
    /// a new empty list on each call.
    /// </summary>
    public List<stMonsterSkill> GetMonsterSkill(int iIndex)
    {
        return m_dicMonsterSkill.ContainsKey(iIndex) ? m_dicMonsterSkill[iIndex] : new List<stMonsterSkill>();
    }
}

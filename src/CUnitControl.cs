using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The experience table: what each level needs to reach the next one.
/// </summary>
public class CUnitControl : CControl
{
    List<int> m_lstNeedExp = new List<int>();

    public CUnitControl(EControlID eControlID, float fUpdateTime) : base(eControlID, fUpdateTime)
    {
    }

    public override IEnumerator LoadFromFile()
    {
        if (GetLoadFromFileComplete()) { yield break; }
        TryLoadFromFile();
        foreach (XElement e in LoadTable("unit_exp_table.lkt").Elements("level"))
        {
            m_lstNeedExp.Add((int)e.Attribute("exp"));
        }
        LoadFromFileComplete();
    }

    /// <summary>
    /// Experience level iLevel needs to reach the next level; 0 past the table.
    /// </summary>
    public int LevelNeedExp(short sLevel)
    {
        if (sLevel < 1 || sLevel > m_lstNeedExp.Count) { return 0; }
        return m_lstNeedExp[sLevel - 1];
    }

    /// <summary>
    /// The level a total experience makes (from 1, at most the table's last level).
    /// </summary>
    public short ExpToLevel(int iExp)
    {
        short sLevel = 1;
        while (sLevel <= m_lstNeedExp.Count && iExp >= m_lstNeedExp[sLevel - 1])
        {
            iExp -= m_lstNeedExp[sLevel - 1];
            sLevel++;
        }
        return sLevel > m_lstNeedExp.Count ? (short)m_lstNeedExp.Count : sLevel;
    }

    /// <summary>
    /// The experience gained within the level a total experience makes.
    /// </summary>
    public int LevelToGainExp(int iExp)
    {
        short sLevel = ExpToLevel(iExp);
        for (int i = 0; i < sLevel - 1; i++)
        {
            iExp -= m_lstNeedExp[i];
        }
        return iExp;
    }
}

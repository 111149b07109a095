using System.Collections.Generic;

/// <summary>
/// A monster unit's state: its abilities and whether it may be pulled and its wave.
/// </summary>
public class CMonsterInfo
{
    public List<stMonsterSkill> lstMonsterSkill = new List<stMonsterSkill>();
    /// <summary>
    /// Nonzero when skills may pull the monster (the card table's pull column).
    /// </summary>
    public int End_Adding_Damage;
    /// <summary>
    /// The map wave the monster belongs to.
    /// </summary>
    public int iWave;

    public stMonsterSkill GetHaveMonsterSkill(stMonsterSkill.e_Type eType)
    {
        return lstMonsterSkill.Find(sSkill => sSkill.eType == eType);
    }
}

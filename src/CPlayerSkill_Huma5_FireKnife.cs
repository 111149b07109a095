using System.Collections.Generic;

/// <summary>
/// Huma's fifth skill: of it this program holds only the units it hit, which the collision checks so each unit
/// is struck once a cast.
/// </summary>
public class CPlayerSkill_Huma5_FireKnife : CPlayerSkill
{
    List<int> m_lstHitMonster = new List<int>();

    public bool IsHitMonster(int iUnitIndex)
    {
        return m_lstHitMonster.Contains(iUnitIndex);
    }

    public void AddHitMonster(int iUnitIndex)
    {
        m_lstHitMonster.Add(iUnitIndex);
    }
}

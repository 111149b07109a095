using System.Collections.Generic;

/// <summary>
/// One of the user's characters: level and experience, skin, skills, equipment upgrades, and the
/// items it picked up in the match.
/// </summary>
public class CCharacter
{
    public class cSkillInfo
    {
        public int m_iSkillIndex;
        public byte m_byLevel;
        public byte m_byKeyIndex;
        public bool m_bActived;
    }

    /// <summary>
    /// An equipment piece's level and the runes in its five slots.
    /// </summary>
    public class cItemUpgrade
    {
        public byte m_byLevel;
        public int[] m_aRune = new int[5];

        public void SetRuneInfo(int iSlot, int iRuneIndex)
        {
            m_aRune[iSlot - 1] = iRuneIndex;
        }
    }

    public int m_iCharacterIndex;
    public byte m_byLevel = 1;
    public int m_iExperience;
    public bool m_bSelected;
    public int m_iSkin;
    public List<int> lstSkin = new List<int>();
    public List<int> lstSkillPassive = new List<int>();
    public Dictionary<int, cSkillInfo> dicSkill = new Dictionary<int, cSkillInfo>();
    public Dictionary<int, cItemUpgrade> dicItemUpgrade = new Dictionary<int, cItemUpgrade>();
    Dictionary<int, int> m_dicDropItem = new Dictionary<int, int>();

    public void AddDropItem(int iItemIndex)
    {
        m_dicDropItem[iItemIndex] = (m_dicDropItem.ContainsKey(iItemIndex) ? m_dicDropItem[iItemIndex] : 0) + 1;
    }

    /// <summary>
    /// Item index to count.
    /// </summary>
    public Dictionary<int, int> GetDropItem()
    {
        return m_dicDropItem;
    }
}

using System.Collections.Generic;

/// <summary>
/// One of the user's characters: its level and the items it picked up in the match.
/// </summary>
public class CCharacter
{
    public byte m_byLevel = 1;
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

/// <summary>
/// Holds one boss drop entry, an index and three item/percent pairs, each kept in a private field
/// as the value plus CDefine.ANTI_CHEAT_I. The property setters add that constant and the getters
/// subtract it.
/// </summary>
public class stDropBoss
{
    /// <summary>
    /// Each field starts at the constant itself, so each property reads 0 until it is set.
    /// </summary>
    private int m_iIndex = CDefine.ANTI_CHEAT_I;
    private int m_iDropItem1 = CDefine.ANTI_CHEAT_I;
    private int m_iDropItem2 = CDefine.ANTI_CHEAT_I;
    private int m_iDropItem3 = CDefine.ANTI_CHEAT_I;
    private int m_iDropPercent1 = CDefine.ANTI_CHEAT_I;
    private int m_iDropPercent2 = CDefine.ANTI_CHEAT_I;
    private int m_iDropPercent3 = CDefine.ANTI_CHEAT_I;

    /// <summary>
    /// Integer arithmetic is unchecked by default, so a value near int.MaxValue wraps on write and
    /// the subtraction on read restores it exactly.
    /// </summary>
    public int iIndex { get { return m_iIndex - CDefine.ANTI_CHEAT_I; } set { m_iIndex = CDefine.ANTI_CHEAT_I + value; } }
    public int iDropItem1 { get { return m_iDropItem1 - CDefine.ANTI_CHEAT_I; } set { m_iDropItem1 = CDefine.ANTI_CHEAT_I + value; } }
    public int iDropItem2 { get { return m_iDropItem2 - CDefine.ANTI_CHEAT_I; } set { m_iDropItem2 = CDefine.ANTI_CHEAT_I + value; } }
    public int iDropItem3 { get { return m_iDropItem3 - CDefine.ANTI_CHEAT_I; } set { m_iDropItem3 = CDefine.ANTI_CHEAT_I + value; } }

    public int iDropPercent1 { get { return m_iDropPercent1 - CDefine.ANTI_CHEAT_I; } set { m_iDropPercent1 = CDefine.ANTI_CHEAT_I + value; } }
    public int iDropPercent2 { get { return m_iDropPercent2 - CDefine.ANTI_CHEAT_I; } set { m_iDropPercent2 = CDefine.ANTI_CHEAT_I + value; } }
    public int iDropPercent3 { get { return m_iDropPercent3 - CDefine.ANTI_CHEAT_I; } set { m_iDropPercent3 = CDefine.ANTI_CHEAT_I + value; } }
}

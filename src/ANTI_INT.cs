/// <summary>
/// An int kept in memory with the anti-cheat offset added; value reads and writes the plain number.
/// </summary>
public class ANTI_INT
{
    private int m_iValue = CDefine.ANTI_CHEAT_I;

    public ANTI_INT(int iValue)
    {
        value = iValue;
    }

    public int value { get { return m_iValue - CDefine.ANTI_CHEAT_I; } set { m_iValue = CDefine.ANTI_CHEAT_I + value; } }
}

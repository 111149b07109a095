/// <summary>
/// A short kept in memory with the anti-cheat offset added; value reads and writes the plain number.
/// </summary>
public class ANTI_SHORT
{
    private short m_sValue = CDefine.ANTI_CHEAT_S;

    public ANTI_SHORT(short sValue)
    {
        value = sValue;
    }

    public short value { get { return (short)(m_sValue - CDefine.ANTI_CHEAT_S); } set { m_sValue = (short)(CDefine.ANTI_CHEAT_S + value); } }
}

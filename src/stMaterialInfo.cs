/// <summary>
/// Holds one material item entry: index, name, sell price, icon, option and explanation texts, and
/// their codes. Numeric fields store the value plus CDefine.ANTI_CHEAT_I, and properties add it on
/// write and subtract it on read.
/// </summary>
public class stMaterialInfo
{
    private int m_iIndex = CDefine.ANTI_CHEAT_I;
    public string strName;
    private int m_iCodeName = CDefine.ANTI_CHEAT_I;
    private int m_iSellPrice = CDefine.ANTI_CHEAT_I;
    public string strIcon;
    public string strOption;
    public string strExplain;
    private int m_iCodeOption = CDefine.ANTI_CHEAT_I;
    private int m_iCodeExplain = CDefine.ANTI_CHEAT_I;

    /// <summary>
    /// Each property reads 0 until set, because every field starts at the constant itself.
    /// </summary>
    public int iIndex { get { return m_iIndex - CDefine.ANTI_CHEAT_I; } set { m_iIndex = CDefine.ANTI_CHEAT_I + value; } }
    public int iCodeName { get { return m_iCodeName - CDefine.ANTI_CHEAT_I; } set { m_iCodeName = CDefine.ANTI_CHEAT_I + value; } }
    public int iSellPrice { get { return m_iSellPrice - CDefine.ANTI_CHEAT_I; } set { m_iSellPrice = CDefine.ANTI_CHEAT_I + value; } }
    public int iCodeOption { get { return m_iCodeOption - CDefine.ANTI_CHEAT_I; } set { m_iCodeOption = CDefine.ANTI_CHEAT_I + value; } }
    public int iCodeExplain { get { return m_iCodeExplain - CDefine.ANTI_CHEAT_I; } set { m_iCodeExplain = CDefine.ANTI_CHEAT_I + value; } }
}

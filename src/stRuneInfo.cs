/// <summary>
/// Holds one rune entry: name, item part, grade, option type, value, sell price, icon, and option
/// and explanation texts with their codes. Numeric fields store the value plus a
/// CDefine.ANTI_CHEAT_* constant, and properties add it on write and subtract it on read. The three
/// CItem enums and the strings are plain public fields.
/// </summary>
public class stRuneInfo
{
    private int m_iIndex = CDefine.ANTI_CHEAT_I;
    public string strName;
    private int m_iCodeName = CDefine.ANTI_CHEAT_I;
    /// <summary>
    /// These three are stored directly, with no offset.
    /// </summary>
    public CItem.e_ItemPart ePart;
    public CItem.e_Grade eGrade;
    public CItem.e_OptionType eType;
    private float m_fValue = CDefine.ANTI_CHEAT_F;
    private int m_iSellPrice = CDefine.ANTI_CHEAT_I;
    public string strIcon;
    public string strOption;
    public string strExplain;
    private int m_iCodeOption = CDefine.ANTI_CHEAT_I;
    private int m_iCodeExplain = CDefine.ANTI_CHEAT_I;

    public int iIndex { get { return m_iIndex - CDefine.ANTI_CHEAT_I; } set { m_iIndex = CDefine.ANTI_CHEAT_I + value; } }
    public int iCodeName { get { return m_iCodeName - CDefine.ANTI_CHEAT_I; } set { m_iCodeName = CDefine.ANTI_CHEAT_I + value; } }
    /// <summary>
    /// Reads 0 until set, since the field starts at the float constant.
    /// </summary>
    public float fValue { get { return m_fValue - CDefine.ANTI_CHEAT_F; } set { m_fValue = CDefine.ANTI_CHEAT_F + value; } }
    public int iSellPrice { get { return m_iSellPrice - CDefine.ANTI_CHEAT_I; } set { m_iSellPrice = CDefine.ANTI_CHEAT_I + value; } }
    public int iCodeOption { get { return m_iCodeOption - CDefine.ANTI_CHEAT_I; } set { m_iCodeOption = CDefine.ANTI_CHEAT_I + value; } }
    public int iCodeExplain { get { return m_iCodeExplain - CDefine.ANTI_CHEAT_I; } set { m_iCodeExplain = CDefine.ANTI_CHEAT_I + value; } }
}

/// <summary>
/// Holds one miscellaneous item entry: name, sell price, icon, option and explanation texts with
/// their codes, a sub type, and a type byte, value and time. Numeric fields store the value plus a
/// CDefine.ANTI_CHEAT_* constant, and properties add it on write and subtract it on read. Strings
/// and the sub type are plain public fields.
/// </summary>
public class stEtcInfo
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

    public enum e_SubType
    {
        /// <summary>
        /// Members take 0 to 9 in declaration order, so inserting one shifts every later value.
        /// </summary>
        letter,
        gacha_gold,
        gacha_cash,
        potion,
        map,
        gold,
        cash,
        present,
        coupon,
        package
    }

    /// <summary>
    /// Stored directly, unlike btEtcType, which holds an offset byte.
    /// </summary>
    public e_SubType eSubType;
    private byte m_btEtcType = CDefine.ANTI_CHEAT_BT;
    private float m_fEtcValue = CDefine.ANTI_CHEAT_F;
    private int m_iEtcTime = CDefine.ANTI_CHEAT_I;

    public int iIndex { get { return m_iIndex - CDefine.ANTI_CHEAT_I; } set { m_iIndex = CDefine.ANTI_CHEAT_I + value; } }
    public int iCodeName { get { return m_iCodeName - CDefine.ANTI_CHEAT_I; } set { m_iCodeName = CDefine.ANTI_CHEAT_I + value; } }
    
    public int iSellPrice { get { return m_iSellPrice - CDefine.ANTI_CHEAT_I; } set { m_iSellPrice = CDefine.ANTI_CHEAT_I + value; } }
    public int iCodeOption { get { return m_iCodeOption - CDefine.ANTI_CHEAT_I; } set { m_iCodeOption = CDefine.ANTI_CHEAT_I + value; } }
    public int iCodeExplain { get { return m_iCodeExplain - CDefine.ANTI_CHEAT_I; } set { m_iCodeExplain = CDefine.ANTI_CHEAT_I + value; } }
    /// <summary>
    /// The byte casts wrap modulo 256 both ways, so any byte round-trips; an unset field reads 0.
    /// </summary>
    public byte btEtcType { get { return (byte)(m_btEtcType - CDefine.ANTI_CHEAT_BT); } set { m_btEtcType = (byte)(CDefine.ANTI_CHEAT_BT + value); } }
    public float fEtcValue { get { return m_fEtcValue - CDefine.ANTI_CHEAT_F; } set { m_fEtcValue = CDefine.ANTI_CHEAT_F + value; } }
    public int iEtcTime { get { return m_iEtcTime - CDefine.ANTI_CHEAT_I; } set { m_iEtcTime = CDefine.ANTI_CHEAT_I + value; } }
}

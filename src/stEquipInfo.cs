/// <summary>
/// Holds one equipment entry: owner character, item part, maximum level, name, caption and option
/// texts, numeric codes, two values, and an icon. Numeric fields store the value plus the
/// CDefine.ANTI_CHEAT_* constant for their type, and properties strip it on read. Strings and the
/// item part are plain public fields.
/// </summary>
public class stEquipInfo
{
    public enum e_EtcType
    {
        system,
        character,
        skin
    }

    private int m_iIndex = CDefine.ANTI_CHEAT_I;
    private int m_iCharacter = CDefine.ANTI_CHEAT_I;
    /// <summary>
    /// Stored directly, with no offset.
    /// </summary>
    public CItem.e_ItemPart eItemPart;
    private short m_sMaxLevel = CDefine.ANTI_CHEAT_S;
    public string strName;
    private int m_iCodeName = CDefine.ANTI_CHEAT_I;
    public string strCaption;
    private int m_iCodeCaption = CDefine.ANTI_CHEAT_I;
    public string strOption;
    private int m_iCodeOption = CDefine.ANTI_CHEAT_I;
    private int m_iCodeEquipName = CDefine.ANTI_CHEAT_I;
    private float m_fValue1 = CDefine.ANTI_CHEAT_F;
    private float m_fValue2 = CDefine.ANTI_CHEAT_F;
    public string strIcon;

    public int iIndex { get { return m_iIndex - CDefine.ANTI_CHEAT_I; } set { m_iIndex = CDefine.ANTI_CHEAT_I + value; } }
    public int iCharacter { get { return m_iCharacter - CDefine.ANTI_CHEAT_I; } set { m_iCharacter = CDefine.ANTI_CHEAT_I + value; } }
    /// <summary>
    /// The short casts wrap modulo 65536, so every short value round-trips exactly.
    /// </summary>
    public short sMaxLevel { get { return (short)(m_sMaxLevel - CDefine.ANTI_CHEAT_S); } set { m_sMaxLevel = (short)(CDefine.ANTI_CHEAT_S + value); } }
    public int iCodeName { get { return m_iCodeName - CDefine.ANTI_CHEAT_I; } set { m_iCodeName = CDefine.ANTI_CHEAT_I + value; } }
    public int iCodeCaption { get { return m_iCodeCaption - CDefine.ANTI_CHEAT_I; } set { m_iCodeCaption = CDefine.ANTI_CHEAT_I + value; } }
    public int iCodeOption { get { return m_iCodeOption - CDefine.ANTI_CHEAT_I; } set { m_iCodeOption = CDefine.ANTI_CHEAT_I + value; } }
    /// <summary>
    /// Like the other offset fields, this reads 0 until it is set.
    /// </summary>
    public int iCodeEquipName { get { return m_iCodeEquipName - CDefine.ANTI_CHEAT_I; } set { m_iCodeEquipName = CDefine.ANTI_CHEAT_I + value; } }
    public float fValue1 { get { return m_fValue1 - CDefine.ANTI_CHEAT_F; } set { m_fValue1 = CDefine.ANTI_CHEAT_F + value; } }
    public float fValue2 { get { return m_fValue2 - CDefine.ANTI_CHEAT_F; } set { m_fValue2 = CDefine.ANTI_CHEAT_F + value; } }
}

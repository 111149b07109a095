/// <summary>
/// Holds one drop item entry: which monster drops it, under what condition and at what percent,
/// what kind of item it is, its model and shadow sizes, and its effect values. Numeric fields store
/// the value plus a CDefine.ANTI_CHEAT_* constant matching their type, and the properties add it on
/// write and subtract it on read. Enums and strings are plain public fields with no offset.
/// </summary>
public class stDropItem
{
    private int m_iIndex = CDefine.ANTI_CHEAT_I;
    private int m_iMonsterIndex = CDefine.ANTI_CHEAT_I;
    private byte m_btGrade = CDefine.ANTI_CHEAT_BT;
    /// <summary>
    /// Stored directly, unlike the numeric fields.
    /// </summary>
    public e_DropCondition eCondition;
    private int m_iPercent = CDefine.ANTI_CHEAT_I;
    public e_ItemType eType;
    public string strModel;
    private float m_fModelSize = CDefine.ANTI_CHEAT_F;
    private float m_fShadowSize = CDefine.ANTI_CHEAT_F;
    private int m_iItemIndex = CDefine.ANTI_CHEAT_I;
    private float m_fFeverTime = CDefine.ANTI_CHEAT_F;
    private float m_fRecoverHp = CDefine.ANTI_CHEAT_F;
    private float m_fRecoverTime = CDefine.ANTI_CHEAT_F;
    private int m_iEventIndex = CDefine.ANTI_CHEAT_I;

    public enum e_ItemSection
    {
        /// <summary>
        /// The only member, so this enum has the value 0 alone.
        /// </summary>
        dropitem
    }

    public enum e_DropCondition
    {
        none,
        die,
        damage
    }

    public enum e_ItemType
    {
        none,
        upgrade,
        gold,
        fever,
        recoverHp,
        ruby,
        etc,
        /// <summary>
        /// Members before this take 0 to 6 in order; pit jumps to 99, so values 7 to 98 name no
        /// member.
        /// </summary>
        pit = 99
    }

    public int iIndex { get { return m_iIndex - CDefine.ANTI_CHEAT_I; } set { m_iIndex = CDefine.ANTI_CHEAT_I + value; } }
    public int iMonsterIndex { get { return m_iMonsterIndex - CDefine.ANTI_CHEAT_I; } set { m_iMonsterIndex = CDefine.ANTI_CHEAT_I + value; } }
    /// <summary>
    /// Both casts wrap modulo 256, so any byte written reads back unchanged; an unset field reads
    /// 0.
    /// </summary>
    public byte btGrade { get { return (byte)(m_btGrade - CDefine.ANTI_CHEAT_BT); } set { m_btGrade = (byte)(CDefine.ANTI_CHEAT_BT + value); } }
    public int iPercent { get { return m_iPercent - CDefine.ANTI_CHEAT_I; } set { m_iPercent = CDefine.ANTI_CHEAT_I + value; } }
    /// <summary>
    /// Float fields use the float constant in the same way; an unset one reads 0.
    /// </summary>
    public float fModelSize { get { return m_fModelSize - CDefine.ANTI_CHEAT_F; } set { m_fModelSize = CDefine.ANTI_CHEAT_F + value; } }
    public float fShadowSize { get { return m_fShadowSize - CDefine.ANTI_CHEAT_F; } set { m_fShadowSize = CDefine.ANTI_CHEAT_F + value; } }
    public int iItemIndex { get { return m_iItemIndex - CDefine.ANTI_CHEAT_I; } set { m_iItemIndex = CDefine.ANTI_CHEAT_I + value; } }
    public float fFeverTime { get { return m_fFeverTime - CDefine.ANTI_CHEAT_F; } set { m_fFeverTime = CDefine.ANTI_CHEAT_F + value; } }
    public float fRecoverHp { get { return m_fRecoverHp - CDefine.ANTI_CHEAT_F; } set { m_fRecoverHp = CDefine.ANTI_CHEAT_F + value; } }
    public float fRecoverTime { get { return m_fRecoverTime - CDefine.ANTI_CHEAT_F; } set { m_fRecoverTime = CDefine.ANTI_CHEAT_F + value; } }
    public int iEventIndex { get { return m_iEventIndex - CDefine.ANTI_CHEAT_I; } set { m_iEventIndex = CDefine.ANTI_CHEAT_I + value; } }
}

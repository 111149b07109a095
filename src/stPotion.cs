/// <summary>
/// Holds one potion entry: its effect type, strength, duration, and linked item code. Numeric
/// fields store the value plus a CDefine.ANTI_CHEAT_* constant, and the properties remove it on
/// read.
/// </summary>
public class stPotion
{
    private int m_iIndex = CDefine.ANTI_CHEAT_I;
    public e_PotionType eType;
    private float m_fValue = CDefine.ANTI_CHEAT_F;
    private float m_fTime = CDefine.ANTI_CHEAT_F;
    private int m_iItemCode = CDefine.ANTI_CHEAT_I;

    /// <summary>
    /// Members take 0 to 7 in declaration order.
    /// </summary>
    public enum e_PotionType
    {
        recovery,
        speed,
        fever,
        coolreset,
        cooldown,
        critical,
        defenceup,
        attackup
    }

    public int iIndex { get { return m_iIndex - CDefine.ANTI_CHEAT_I; } set { m_iIndex = CDefine.ANTI_CHEAT_I + value; } }
    /// <summary>
    /// Unset float properties read 0, since the field starts at the float constant.
    /// </summary>
    public float fValue { get { return m_fValue - CDefine.ANTI_CHEAT_F; } set { m_fValue = CDefine.ANTI_CHEAT_F + value; } }
    public float fTime { get { return m_fTime - CDefine.ANTI_CHEAT_F; } set { m_fTime = CDefine.ANTI_CHEAT_F + value; } }
    public int iItemCode { get { return m_iItemCode - CDefine.ANTI_CHEAT_I; } set { m_iItemCode = CDefine.ANTI_CHEAT_I + value; } }
}

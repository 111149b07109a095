/// <summary>
/// Counts the managers that finished loading.
/// </summary>
public class CGameMain : CManager
{
    /// <summary>
    /// The number of managers reported done; each AddManagerLoadComplete call adds one, and nothing
    /// resets it.
    /// </summary>
    int m_iLoadCompleteCount = 0;

    public CGameMain(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime)
    {
    }

    public void AddManagerLoadComplete()
    {
        m_iLoadCompleteCount++;
    }

    public bool IsManagerLoadComplete()
    {
        // The total includes this manager itself, so with the eleven managers CGamePlay creates,
        // it takes eleven calls.
        return m_iLoadCompleteCount >= CSingletonMono<CGamePlay>.Instance.iManagerCount;
    }
}

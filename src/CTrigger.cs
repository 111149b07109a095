/// <summary>
/// A timed action of the match: CTriggerManager calls Start at fStartTime, Update each frame
/// until fDurationTime has passed, then OnDestroy. iIndex names the unit or visual it acts on.
/// </summary>
public class CTrigger
{
    public float fStartTime;
    public float fDurationTime;
    public int iIndex;
    public bool bStart = false;

    public CTrigger(float fStartTime, float fDurationTime)
    {
        this.fStartTime = fStartTime;
        this.fDurationTime = fDurationTime;
    }

    public CTrigger(float fStartTime, float fDurationTime, int iIndex) : this(fStartTime, fDurationTime)
    {
        this.iIndex = iIndex;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnDestroy()
    {
    }

    public CManager Manager(CManager.EManagerID eManagerID)
    {
        return CSingletonMono<CGamePlay>.Instance.Manager(eManagerID);
    }
}

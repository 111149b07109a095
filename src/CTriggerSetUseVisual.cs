/// <summary>
/// Takes a model into use, or hands it back to the pool, at the start time.
/// </summary>
public class CTriggerSetUseVisual : CTrigger
{
    bool m_bUse;

    public CTriggerSetUseVisual(float fStartTime, float fDurationTime, short sVisualIndex, bool bUse) : base(fStartTime, fDurationTime, sVisualIndex)
    {
        m_bUse = bUse;
    }

    public override void Start()
    {
        CVisualManager pVisualManager = (CVisualManager)Manager(CManager.EManagerID.MI_VISUAL_MANAGER);
        pVisualManager.SetUseVisual((short)iIndex, m_bUse);
    }
}

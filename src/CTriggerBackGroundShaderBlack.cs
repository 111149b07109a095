/// <summary>
/// Darkens the background with the named shader; CTriggerBackGroundShaderRevert brings it back.
/// </summary>
public class CTriggerBackGroundShaderBlack : CTrigger
{
    string m_strShader;

    public CTriggerBackGroundShaderBlack(float fStartTime, float fDurationTime, string strShader) : base(fStartTime, fDurationTime)
    {
        m_strShader = strShader;
    }

    public override void Start()
    {
        CMapManager pMapManager = (CMapManager)Manager(CManager.EManagerID.MI_MAP_MANAGER);
        pMapManager.BackGroundShaderBlack(m_strShader);
    }
}

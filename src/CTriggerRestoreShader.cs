/*
 * Trigger that asks the visual manager to restore the shader of one visual, named by its index.
 */
using UnityEngine;

public class CTriggerRestoreShader : CTrigger
{

    /// <summary>
    /// The short visual index is widened into the base class's int index.
    /// </summary>
    public CTriggerRestoreShader(float fStartTime, float fDurationTime, short sVisualIndex) : base(fStartTime, fDurationTime, sVisualIndex)
    {
    }

    public override void Start()
    {

    }

    public override void OnDestroy()
    {
       
    }

    public override void Update()
    {
        CVisualManager visualMgr = (CVisualManager)Manager(CManager.EManagerID.MI_VISUAL_MANAGER);
        // Casting back to short is lossless, since the index came in as a short.
        visualMgr.RestoreShader((short)iIndex);
    }
}

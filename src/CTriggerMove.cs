/*
 * Moves a unit (with bUnit) or a visual in a straight line, from wherever it stands when the
 * trigger starts, to a fixed target. Start records the start point, Update interpolates by elapsed
 * time each frame, and OnDestroy snaps to the target, so a move cut short still ends there.
 */
using UnityEngine;

/// <summary>
/// Moves a model (or, with bUnit, a unit) in a straight line to v3Target over the trigger's
/// duration. iPath names other paths no skill of this program uses.
/// </summary>
public class CTriggerMove : CTrigger
{
    public Vector3 v3Target;
    bool m_bUnit;
    Vector3 m_v3Start;

    public CTriggerMove(float fStartTime, float fDurationTime, int iIndex, Vector3 v3Target, bool bUnit, int iPath) : base(fStartTime, fDurationTime, iIndex)
    {
        this.v3Target = v3Target;
        m_bUnit = bUnit;
    }

    public override void Start()
    {
        // The start is read here, not in the constructor, so the move begins from where the object
        // stands when the trigger fires.
        m_v3Start = GetPosition();
    }

    public override void Update()
    {
        // This is the elapsed fraction of the duration, clamped to 0..1. A zero or negative
        // duration jumps straight to the target. For example, 0.5 s into a 2 s move gives 0.25.
        float fRate = fDurationTime <= 0f ? 1f : Mathf.Clamp01((Time.time - fStartTime) / fDurationTime);
        SetPosition(Vector3.Lerp(m_v3Start, v3Target, fRate));
    }

    public override void OnDestroy()
    {
        SetPosition(v3Target);
    }

    Vector3 GetPosition()
    {
        if (m_bUnit)
        {
            CUnit pUnit = ((CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER)).GetUnit(iIndex);
            // A missing unit or visual reports the target as its position, so the lerp stays at
            // the target instead of starting from the origin.
            return pUnit == null ? v3Target : pUnit.GetMyTransform().position;
        }
        CVisual pVisual = ((CVisualManager)Manager(CManager.EManagerID.MI_VISUAL_MANAGER)).GetVisual((short)iIndex);
        return pVisual == null ? v3Target : pVisual.pTransform.position;
    }

    void SetPosition(Vector3 vPosition)
    {
        if (m_bUnit)
        {
            CUnit pUnit = ((CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER)).GetUnit(iIndex);
            if (pUnit != null) { pUnit.GetMyTransform().position = vPosition; }
            return;
        }
        ((CVisualManager)Manager(CManager.EManagerID.MI_VISUAL_MANAGER)).SetPosition(((CVisualManager)Manager(CManager.EManagerID.MI_VISUAL_MANAGER)).GetVisual((short)iIndex), vPosition);
    }
}

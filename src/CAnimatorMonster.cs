using UnityEngine;

/// <summary>
/// A monster model's motions: whether it plays its death motion before it is removed.
/// </summary>
public class CAnimatorMonster : MonoBehaviour
{
    bool m_bDoDieMotion = true;

    public void SetDoDieMotion(bool bDoDieMotion)
    {
        m_bDoDieMotion = bDoDieMotion;
    }

    public bool bDoDieMotion
    {
        get { return m_bDoDieMotion; }
    }
}

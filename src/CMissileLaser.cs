/// <summary>
/// A laser: it stops growing once something stops it.
/// </summary>
public class CMissileLaser : CMissile
{
    bool m_bHitLaser = false;

    public void SetHitLaser(bool bHitLaser)
    {
        m_bHitLaser = bHitLaser;
    }

    public bool bHitLaser
    {
        get { return m_bHitLaser; }
    }
}

using UnityEngine;

/// <summary>
/// A missile in flight: its row, its owner, where it flies and its times.
/// </summary>
public class CMissile
{
    public int iIndex;
    public stMissileInfo sMissileInfo;
    public CUnit pUnit;
    public CVisual pVisual;
    public CMove clsMove = new CMove();
    public CPlayerSkill.cAttack clsAttack;
    public int iSkillIndex;
    public Vector3 v3StartPos;
    public Vector3 v3TargetPos;
    /// <summary>
    /// The unit the missile follows, 0 for none.
    /// </summary>
    public int iTargetIndex;
    public float fStartTime;
    public float fToHitTime;
    public float fDestroyTime;
    public float fPauseEndTime;
}

using UnityEngine;

/// <summary>
/// Which way an impact moves a UI object.
/// </summary>
public enum ImpactTime
{
    Once = 0,
    UpDown,
}

/// <summary>
/// A UI object's impact: it swells (or, UpDown, rises) by fPower and back over fTime, from its
/// start time; bLoop repeats it, bHide hides the object at the end.
/// </summary>
public class CImpactUI
{
    public float fStartTime;
    public float fTime;
    public float fPower;
    public ImpactTime eImpactTime;
    public bool bLoop;
    public bool bHide;
    public Vector3 v3Scale;
    public Vector3 v3Position;
}

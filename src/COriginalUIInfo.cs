using UnityEngine;

/// <summary>
/// Where and how large a registered UI object was when the screen registered it.
/// </summary>
public class COriginalUIInfo
{
    public Vector3 v3Position;
    public Vector3 v3Scale;
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One model in the match: its object, the prefab path it came from and its named bones.
/// </summary>
public class CVisual
{
    public short sVisualIndex;
    public string strPath;
    public GameObject pGameObject;
    public Transform pTransform;
    public Animator pAnimator;
    public Dictionary<string, Transform> dicBip = new Dictionary<string, Transform>();
    /// <summary>
    /// Taken from the pool and in use, as against parked for reuse.
    /// </summary>
    public bool bUse;
    public bool bLoop;
    public Dictionary<Material, Shader> dicOriginalShader = new Dictionary<Material, Shader>();
}

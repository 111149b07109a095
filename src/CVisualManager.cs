using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool of the match's models: made from their prefabs, reused by path once free.
/// </summary>
public class CVisualManager : CManager
{
    Dictionary<short, CVisual> m_dicVisual = new Dictionary<short, CVisual>();
    short m_sNextIndex = 1;

    public CVisualManager(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime)
    {
    }

    public override void OnDestroy()
    {
        m_dicVisual.Clear();
    }

    public CVisual GetVisual(short sVisualIndex)
    {
        CVisual pVisual;
        m_dicVisual.TryGetValue(sVisualIndex, out pVisual);
        return pVisual;
    }

    /// <summary>
    /// A model of that prefab: a free one of the pool, else a new one. bUse marks it in use.
    /// </summary>
    public CVisual AddNotUseVisual(string strPath, bool bUse, Vector3 vPosition, Quaternion qRotation, bool bActive = true)
    {
        CVisual pVisual = null;
        foreach (CVisual pPooled in m_dicVisual.Values)
        {
            if (!pPooled.bUse && pPooled.strPath == strPath && pPooled.pGameObject != null) { pVisual = pPooled; break; }
        }
        if (pVisual == null)
        {
            pVisual = new CVisual();
            pVisual.sVisualIndex = m_sNextIndex++;
            pVisual.strPath = strPath;
            pVisual.pGameObject = (GameObject)Object.Instantiate(ResourceSwitcher.Load(strPath, typeof(GameObject)));
            pVisual.pTransform = pVisual.pGameObject.transform;
            pVisual.pAnimator = pVisual.pGameObject.GetComponent<Animator>();
            foreach (Transform tfBip in pVisual.pGameObject.GetComponentsInChildren<Transform>(true))
            {
                if (!pVisual.dicBip.ContainsKey(tfBip.name)) { pVisual.dicBip.Add(tfBip.name, tfBip); }
            }
            m_dicVisual.Add(pVisual.sVisualIndex, pVisual);
        }
        pVisual.bUse = bUse;
        pVisual.pTransform.position = vPosition;
        pVisual.pTransform.rotation = qRotation;
        pVisual.pGameObject.SetActive(bActive);
        return pVisual;
    }

    /// <summary>
    /// A model of an effect by its number (the prefab Prefabs/FX/number), taken into use until the
    /// caller hands it back; bLoop marks an effect that repeats until then.
    /// </summary>
    public CVisual AddNotUseVisual(int iVfx, bool bLoop, Vector3 vPosition, Quaternion qRotation)
    {
        CVisual pVisual = AddNotUseVisual("Prefabs/FX/" + iVfx, true, vPosition, qRotation, true);
        pVisual.bLoop = bLoop;
        return pVisual;
    }

    /// <summary>
    /// Parks the model for reuse.
    /// </summary>
    public void SetUseVisual(short sVisualIndex, bool bUse)
    {
        CVisual pVisual = GetVisual(sVisualIndex);
        if (pVisual == null) { return; }
        pVisual.bUse = bUse;
        pVisual.pGameObject.SetActive(bUse);
    }

    public void SetLocalPosition(short sVisualIndex, Vector3 vPosition)
    {
        CVisual pVisual = GetVisual(sVisualIndex);
        if (pVisual != null) { pVisual.pTransform.localPosition = vPosition; }
    }

    public void SetPosition(CVisual pVisual, Vector3 vPosition)
    {
        if (pVisual != null) { pVisual.pTransform.position = vPosition; }
    }

    /// <summary>
    /// Where the named bone is, or the model itself when it has no such bone.
    /// </summary>
    public Vector3 GetPositionBip(CVisual pVisual, string strBip)
    {
        if (pVisual.dicBip.ContainsKey(strBip)) { return pVisual.dicBip[strBip].position; }
        return pVisual.pTransform.position;
    }

    public void SetSkinnedMeshTextureAlpha(short sVisualIndex, string strProperty, float fAlpha)
    {
        CVisual pVisual = GetVisual(sVisualIndex);
        if (pVisual == null) { return; }
        foreach (Renderer pRenderer in pVisual.pGameObject.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material pMaterial in pRenderer.materials)
            {
                Color color = pMaterial.GetColor(strProperty);
                color.a = fAlpha;
                pMaterial.SetColor(strProperty, color);
            }
        }
    }

    public void TrailRendererEnable(short sVisualIndex, bool bEnable)
    {
        CVisual pVisual = GetVisual(sVisualIndex);
        if (pVisual == null) { return; }
        foreach (TrailRenderer pTrail in pVisual.pGameObject.GetComponentsInChildren<TrailRenderer>(true))
        {
            pTrail.enabled = bEnable;
        }
    }

    /// <summary>
    /// Gives the model's materials another shader, keeping the first ones for RestoreShader.
    /// </summary>
    public void ChangeShader(short sVisualIndex, string strShader)
    {
        CVisual pVisual = GetVisual(sVisualIndex);
        if (pVisual == null) { return; }
        Shader pShader = Shader.Find(strShader);
        foreach (Renderer pRenderer in pVisual.pGameObject.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material pMaterial in pRenderer.materials)
            {
                if (!pVisual.dicOriginalShader.ContainsKey(pMaterial)) { pVisual.dicOriginalShader.Add(pMaterial, pMaterial.shader); }
                pMaterial.shader = pShader;
            }
        }
    }

    public void RestoreShader(short sVisualIndex)
    {
        CVisual pVisual = GetVisual(sVisualIndex);
        if (pVisual == null) { return; }
        foreach (KeyValuePair<Material, Shader> kvp in pVisual.dicOriginalShader)
        {
            kvp.Key.shader = kvp.Value;
        }
        pVisual.dicOriginalShader.Clear();
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match's map: its background renderers.
/// </summary>
public class CMapManager : CManager
{
    List<Renderer> m_lstBackGround = new List<Renderer>();

    public CMapManager(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime)
    {
    }

    /// <summary>
    /// Keeps the renderers of the scene's background.
    /// </summary>
    public void FindBackGround(Renderer[] aRenderer)
    {
        m_lstBackGround.Clear();
        m_lstBackGround.AddRange(aRenderer);
    }

    public List<Renderer> lstBackGround
    {
        get { return m_lstBackGround; }
    }
}

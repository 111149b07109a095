using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game scene's root behaviour: creates the match's managers, loads and updates them.
/// </summary>
public class CGamePlay : CSingletonMono<CGamePlay>
{
    Dictionary<CManager.EManagerID, CManager> m_dicManager = new Dictionary<CManager.EManagerID, CManager>();

    void Awake()
    {
        AddManager(new CMapManager(CManager.EManagerID.MI_MAP_MANAGER, 0f));
    }

    void AddManager(CManager pManager)
    {
        m_dicManager[pManager.eManagerID] = pManager;
    }

    public CManager Manager(CManager.EManagerID eManagerID)
    {
        if (m_dicManager.ContainsKey(eManagerID))
        {
            return m_dicManager[eManagerID];
        }
        return null;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match's map: its regen points, its monster waves sent one after another while the match
/// plays, and its background renderers.
/// </summary>
public class CMapManager : CManager
{
    List<Renderer> m_lstBackGround = new List<Renderer>();
    Dictionary<Material, Shader> m_dicBackGroundShader = new Dictionary<Material, Shader>();
    Dictionary<string, Vector3> m_dicRegen = new Dictionary<string, Vector3>();
    List<List<CMapControl.cWaveMonster>> m_lstWave = new List<List<CMapControl.cWaveMonster>>();
    Dictionary<int, int> m_dicKillCount = new Dictionary<int, int>();
    /// <summary>
    /// The wave sent last; -1 before the first.
    /// </summary>
    int m_iWave = -1;

    public CMapManager(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime)
    {
    }

    public override void Init()
    {
        CMapControl pMapControl = (CMapControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_MAP_CONTROL);
        int iMapIndex = CSingleton<CClient>.Instance.pGameMode.iMapIndex;
        m_dicRegen = pMapControl.GetRegen(iMapIndex);
        m_lstWave = pMapControl.GetWave(iMapIndex);
    }

    /// <summary>
    /// Counts the models the waves will need, the cards to preload once and the waves.
    /// </summary>
    public void CalcCountPreMonster(ref Dictionary<string, int> dicTotalAfterEffectModelCount, ref Dictionary<string, int> dicTotalModelCount, ref List<int> lstPreLoadMonster, ref List<int> lstWaveIndex)
    {
        CCardControl pCardControl = (CCardControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_CARD_CONTROL);
        for (int iWave = 0; iWave < m_lstWave.Count; iWave++)
        {
            lstWaveIndex.Add(iWave);
            foreach (CMapControl.cWaveMonster pMonster in m_lstWave[iWave])
            {
                stCardInfo sCardInfo = pCardControl.GetCardInfo(pMonster.iCardIndex);
                AddCount(dicTotalModelCount, "Prefabs/Monster/" + sCardInfo.strModelFile, pMonster.iCount);
                if (!string.IsNullOrEmpty(sCardInfo.strDieEffect)) { AddCount(dicTotalAfterEffectModelCount, sCardInfo.strDieEffect, pMonster.iCount); }
                if (!lstPreLoadMonster.Contains(pMonster.iCardIndex)) { lstPreLoadMonster.Add(pMonster.iCardIndex); }
            }
        }
    }

    static void AddCount(Dictionary<string, int> dicCount, string strKey, int iCount)
    {
        dicCount[strKey] = (dicCount.ContainsKey(strKey) ? dicCount[strKey] : 0) + iCount;
    }

    /// <summary>
    /// Puts that many models of each kind into the visual pool, free for the waves to take.
    /// </summary>
    public void LoadPreMonster(Dictionary<string, int> dicTotalAfterEffectModelCount, Dictionary<string, int> dicTotalModelCount)
    {
        CVisualManager pVisualManager = (CVisualManager)Manager(EManagerID.MI_VISUAL_MANAGER);
        foreach (Dictionary<string, int> dicCount in new Dictionary<string, int>[] { dicTotalAfterEffectModelCount, dicTotalModelCount })
        {
            foreach (KeyValuePair<string, int> kvp in dicCount)
            {
                List<CVisual> lstVisual = new List<CVisual>();
                for (int i = 0; i < kvp.Value; i++)
                {
                    lstVisual.Add(pVisualManager.AddNotUseVisual(kvp.Key, true, new Vector3(0f, -100f, 0f), Quaternion.identity, false));
                }
                foreach (CVisual pVisual in lstVisual)
                {
                    pVisualManager.SetUseVisual(pVisual.sVisualIndex, false);
                }
            }
        }
    }

    public string GetFirstRegen()
    {
        foreach (string strRegen in m_dicRegen.Keys)
        {
            if (strRegen != "user") { return strRegen; }
        }
        return string.Empty;
    }

    public Vector3 GetUserPosition()
    {
        return m_dicRegen.ContainsKey("user") ? m_dicRegen["user"] : Vector3.zero;
    }

    /// <summary>
    /// The regen point, the monsters sent from it one unit apart.
    /// </summary>
    public Vector3 GetRegenPosition(string strRegen, int iOrder)
    {
        Vector3 vPosition = m_dicRegen.ContainsKey(strRegen) ? m_dicRegen[strRegen] : Vector3.zero;
        vPosition.z += iOrder;
        return vPosition;
    }

    /// <summary>
    /// No wave sent yet: the first goes when the match plays.
    /// </summary>
    public void ClearAction()
    {
        m_iWave = -1;
    }

    public void ClearAllCount()
    {
        m_dicKillCount.Clear();
    }

    public int iWave
    {
        get { return m_iWave; }
    }

    public int iWaveCount
    {
        get { return m_lstWave.Count; }
    }

    /// <summary>
    /// A monster of the current wave died: once the whole wave is down the next one comes, and
    /// after the last one the match is won.
    /// </summary>
    public void KillMonster(CUnit pUnit)
    {
        int iWave = pUnit.pMonsterInfo.iWave;
        m_dicKillCount[iWave] = (m_dicKillCount.ContainsKey(iWave) ? m_dicKillCount[iWave] : 0) + 1;
        if (iWave != m_iWave || m_dicKillCount[iWave] < GetWaveMonsterCount(iWave)) { return; }
        if (m_iWave + 1 >= m_lstWave.Count)
        {
            CSingleton<CClient>.Instance.pGameMode.SetResult(true);
        }
    }

    int GetWaveMonsterCount(int iWave)
    {
        int iCount = 0;
        foreach (CMapControl.cWaveMonster pMonster in m_lstWave[iWave])
        {
            iCount += pMonster.iCount;
        }
        return iCount;
    }

    /// <summary>
    /// While the match plays, the next wave comes once the current one is down.
    /// </summary>
    public override void Update()
    {
        if (CSingleton<CState>.Instance.EventState != CState.E_EVENT_STATES.ESTATE_PLAYING) { return; }
        if (m_iWave + 1 >= m_lstWave.Count) { return; }
        if (m_iWave >= 0 && (!m_dicKillCount.ContainsKey(m_iWave) || m_dicKillCount[m_iWave] < GetWaveMonsterCount(m_iWave))) { return; }

        m_iWave++;
        CSingleton<CClient>.Instance.pUser.pUserInfo.iRoundNow = m_iWave + 1;
        CUnitManager pUnitManager = (CUnitManager)Manager(EManagerID.MI_UNIT_MANAGER);
        foreach (CMapControl.cWaveMonster pMonster in m_lstWave[m_iWave])
        {
            for (int i = 0; i < pMonster.iCount; i++)
            {
                pUnitManager.CreateMonster(m_iWave, i, pMonster.iCardIndex, pMonster.strRegen, Vector3.one);
            }
        }
    }

    /// <summary>
    /// Keeps the renderers of the scene's background.
    /// </summary>
    public void FindBackGround(Renderer[] aRenderer)
    {
        m_lstBackGround.Clear();
        m_lstBackGround.AddRange(aRenderer);
    }

    /// <summary>
    /// Darkens the background, keeping its shaders for BackGroundShaderRevert.
    /// </summary>
    public void BackGroundShaderBlack(string strShader)
    {
        Shader pBlack = Shader.Find(strShader);
        foreach (Renderer pRenderer in m_lstBackGround)
        {
            foreach (Material pMaterial in pRenderer.materials)
            {
                if (!m_dicBackGroundShader.ContainsKey(pMaterial)) { m_dicBackGroundShader.Add(pMaterial, pMaterial.shader); }
                pMaterial.shader = pBlack;
            }
        }
    }

    public void BackGroundShaderRevert()
    {
        foreach (KeyValuePair<Material, Shader> kvp in m_dicBackGroundShader)
        {
            kvp.Key.shader = kvp.Value;
        }
        m_dicBackGroundShader.Clear();
    }

    public List<Renderer> lstBackGround
    {
        get { return m_lstBackGround; }
    }
}

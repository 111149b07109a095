/*
 * Reads map_table.lkt once into dictionaries keyed by map index: the map record, its regen points
 * by name, and its waves, each wave being a list of monster groups. A separate store keeps the
 * server's clear record for each map, plus the last record set. The query methods combine those
 * records with the map table's open links and map types to tell which maps are cleared, opened,
 * played last or reached furthest.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// The map table: each map's information, its regen points and its monster waves.
/// </summary>
public class CMapControl : CControl
{
    /// <summary>
    /// Monsters of one kind a wave sends from one regen point.
    /// </summary>
    public class cWaveMonster
    {
        /// <summary>
        /// Card index, count and regen point name, as read from one monster element.
        /// </summary>
        public int iCardIndex;
        public int iCount;
        public string strRegen;
    }

    Dictionary<int, stMapInfo> m_dicMapInfo = new Dictionary<int, stMapInfo>();
    Dictionary<int, Dictionary<string, Vector3>> m_dicRegen = new Dictionary<int, Dictionary<string, Vector3>>();
    /// <summary>
    /// For each map, its waves in file order; each inner list holds the monster elements of one
    /// wave.
    /// </summary>
    Dictionary<int, List<List<cWaveMonster>>> m_dicWave = new Dictionary<int, List<List<cWaveMonster>>>();
    /// <summary>
    /// Clear record per map index; a new record for a map replaces the old one.
    /// </summary>
    Dictionary<int, stClearMapInfo> m_dicClearMap = new Dictionary<int, stClearMapInfo>();
    /// <summary>
    /// Null until SetClearMap first runs.
    /// </summary>
    stClearMapInfo m_sLastClearMap;

    public CMapControl(EControlID eControlID, float fUpdateTime) : base(eControlID, fUpdateTime)
    {
    }

    public override IEnumerator LoadFromFile()
    {
        if (GetLoadFromFileComplete()) { yield break; }
        TryLoadFromFile();

        foreach (XElement e in LoadTable("map_table.lkt").Elements("map"))
        {
            stMapInfo sMapInfo = new stMapInfo();
            sMapInfo.iIndex = (int)e.Attribute("index");
            sMapInfo.strName = (string)e.Attribute("name");
            sMapInfo.eType = (stMapInfo.e_Type)(int)e.Attribute("type");
            sMapInfo.usZoneNo = (ushort)(int)e.Attribute("zone");
            sMapInfo.usMapNo = (ushort)(int)e.Attribute("mapno");
            sMapInfo.usSubNo = (ushort)(int)e.Attribute("sub");
            sMapInfo.strMapFile = (string)e.Attribute("file");
            sMapInfo.iOpenMap = (int)e.Attribute("open");
            sMapInfo.bIsLast = (bool)e.Attribute("last");
            // This split keeps empty items, so an empty bgm value gives a list holding one empty
            // string.
            sMapInfo.lstBGM = new List<string>(((string)e.Attribute("bgm")).Split(','));
            // The first row with an index is kept; a later duplicate is parsed up to here and
            // dropped before its regen points and waves are read.
            if (m_dicMapInfo.ContainsKey(sMapInfo.iIndex)) { continue; }

            Dictionary<string, Vector3> dicRegen = new Dictionary<string, Vector3>();
            foreach (XElement r in e.Elements("regen"))
            {
                // Positions lie on the ground plane with y at 0; a repeated regen name keeps the
                // last position.
                dicRegen[(string)r.Attribute("name")] = new Vector3((float)r.Attribute("x"), 0f, (float)r.Attribute("z"));
            }
            List<List<cWaveMonster>> lstWave = new List<List<cWaveMonster>>();
            foreach (XElement w in e.Elements("wave"))
            {
                List<cWaveMonster> lstMonster = new List<cWaveMonster>();
                foreach (XElement m in w.Elements("monster"))
                {
                    cWaveMonster pMonster = new cWaveMonster();
                    pMonster.iCardIndex = (int)m.Attribute("card");
                    pMonster.iCount = (int)m.Attribute("count");
                    pMonster.strRegen = (string)m.Attribute("regen");
                    lstMonster.Add(pMonster);
                }
                lstWave.Add(lstMonster);
            }
            m_dicMapInfo.Add(sMapInfo.iIndex, sMapInfo);
            m_dicRegen.Add(sMapInfo.iIndex, dicRegen);
            m_dicWave.Add(sMapInfo.iIndex, lstWave);
        }
        LoadFromFileComplete();
    }

    public stMapInfo GetMapInfo(int iMapIndex)
    {
        if (m_dicMapInfo.ContainsKey(iMapIndex)) { return m_dicMapInfo[iMapIndex]; }
        return new stMapInfo();
    }

    public Dictionary<string, Vector3> GetRegen(int iMapIndex)
    {
        // A known map returns its stored dictionary, so changes to it change the table; an unknown
        // one gets a new empty dictionary.
        return m_dicRegen.ContainsKey(iMapIndex) ? m_dicRegen[iMapIndex] : new Dictionary<string, Vector3>();
    }

    public List<List<cWaveMonster>> GetWave(int iMapIndex)
    {
        // Likewise the stored wave list for a known map, or a new empty list.
        return m_dicWave.ContainsKey(iMapIndex) ? m_dicWave[iMapIndex] : new List<List<cWaveMonster>>();
    }

    /// <summary>
    /// The in-game scene's root object.
    /// </summary>
    public GameObject GetGamePlayScene()
    {
        return CSingletonMono<CGamePlay>.Instance.gameObject;
    }

    /// <summary>
    /// The server's clear record of a map becomes the map's record and the last one played.
    /// </summary>
    public void SetClearMap(stClearMapInfo sClearMapInfo)
    {
        m_dicClearMap[sClearMapInfo.m_iMapIndex] = sClearMapInfo;
        m_sLastClearMap = sClearMapInfo;
    }

    /// <summary>
    /// Zone, stage and round of the map played last, and its best score.
    /// </summary>
    public void GetLastZoneRound(ref ushort usZone, ref ushort usStage, ref ushort usRound, ref int iHighScore)
    {
        // With no record yet, the ref arguments keep whatever values the caller passed in.
        if (m_sLastClearMap == null) { return; }
        stMapInfo sMapInfo = GetMapInfo(m_sLastClearMap.m_iMapIndex);
        usZone = sMapInfo.usZoneNo;
        usStage = sMapInfo.usMapNo;
        // The clear round is narrowed to ushort.
        usRound = (ushort)m_sLastClearMap.m_iClearRound;
        iHighScore = m_sLastClearMap.m_iRankingHighScore;
    }

    /// <summary>
    /// The best round reached on an infinite-mode map.
    /// </summary>
    public int GetInfinityRound()
    {
        int iRound = 0;
        foreach (stClearMapInfo sClear in m_dicClearMap.Values)
        {
            // Only infinity-type maps count. Records with rounds 12 and 30 on infinity maps and 50
            // on another type give 30; with no such record the result is 0.
            if (GetMapInfo(sClear.m_iMapIndex).eType == stMapInfo.e_Type.infinity && sClear.m_iClearRound > iRound) { iRound = sClear.m_iClearRound; }
        }
        return iRound;
    }

    /// <summary>
    /// Whether the map has been cleared.
    /// </summary>
    public bool CheckStageClearCharacter(int iMapIndex)
    {
        // False both when the map has no record and when its record is not marked as cleared.
        return m_dicClearMap.ContainsKey(iMapIndex) && m_dicClearMap[iMapIndex].m_bMapClear;
    }

    /// <summary>
    /// The map a clear of this one opens.
    /// </summary>
    public int GetNextStageIndex(int iMapIndex)
    {
        return GetMapInfo(iMapIndex).iOpenMap;
    }

    /// <summary>
    /// Whether a cleared map opens this one.
    /// </summary>
    public bool IsOpenedBy(int iMapIndex)
    {
        // Scans every map, so any cleared map whose iOpenMap equals the index counts. If map 3
        // opens map 4 and map 3 is cleared, IsOpenedBy(4) is true.
        foreach (stMapInfo sMapInfo in m_dicMapInfo.Values)
        {
            if (sMapInfo.iOpenMap == iMapIndex && CheckStageClearCharacter(sMapInfo.iIndex)) { return true; }
        }
        return false;
    }
}

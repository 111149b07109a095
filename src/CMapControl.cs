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
        public int iCardIndex;
        public int iCount;
        public string strRegen;
    }

    Dictionary<int, stMapInfo> m_dicMapInfo = new Dictionary<int, stMapInfo>();
    Dictionary<int, Dictionary<string, Vector3>> m_dicRegen = new Dictionary<int, Dictionary<string, Vector3>>();
    Dictionary<int, List<List<cWaveMonster>>> m_dicWave = new Dictionary<int, List<List<cWaveMonster>>>();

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
            sMapInfo.lstBGM = new List<string>(((string)e.Attribute("bgm")).Split(','));
            if (m_dicMapInfo.ContainsKey(sMapInfo.iIndex)) { continue; }

            Dictionary<string, Vector3> dicRegen = new Dictionary<string, Vector3>();
            foreach (XElement r in e.Elements("regen"))
            {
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
        return m_dicRegen.ContainsKey(iMapIndex) ? m_dicRegen[iMapIndex] : new Dictionary<string, Vector3>();
    }

    public List<List<cWaveMonster>> GetWave(int iMapIndex)
    {
        return m_dicWave.ContainsKey(iMapIndex) ? m_dicWave[iMapIndex] : new List<List<cWaveMonster>>();
    }

    /// <summary>
    /// The in-game scene's root object.
    /// </summary>
    public GameObject GetGamePlayScene()
    {
        return CSingletonMono<CGamePlay>.Instance.gameObject;
    }
}

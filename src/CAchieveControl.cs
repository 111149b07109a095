using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The achievement table: the sign-in platform's leaderboard and achievement ids by kind,
/// character and value.
/// </summary>
public class CAchieveControl : CControl
{
    Dictionary<string, string> m_dicRankingID = new Dictionary<string, string>();
    Dictionary<string, string> m_dicAchieveID = new Dictionary<string, string>();

    public CAchieveControl(EControlID eControlID, float fUpdateTime) : base(eControlID, fUpdateTime)
    {
    }

    static string Key(int iType, int iCharacter, int iValue)
    {
        return iType + "/" + iCharacter + "/" + iValue;
    }

    public override IEnumerator LoadFromFile()
    {
        if (GetLoadFromFileComplete()) { yield break; }
        TryLoadFromFile();
        XElement xTable = LoadTable("achieve_table.lkt");
        foreach (XElement e in xTable.Elements("ranking"))
        {
            m_dicRankingID[Key((int)e.Attribute("type"), (int)e.Attribute("character"), 0)] = (string)e.Attribute("id");
        }
        foreach (XElement e in xTable.Elements("achieve"))
        {
            m_dicAchieveID[Key((int)e.Attribute("type"), (int)e.Attribute("character"), (int)e.Attribute("value"))] = (string)e.Attribute("id");
        }
        LoadFromFileComplete();
    }

    /// <summary>
    /// The leaderboard id of that kind for the character, or an empty string.
    /// </summary>
    public string GetRankingID(stRanking.e_Type eType, byte btCharacter, int iValue)
    {
        string strID;
        return m_dicRankingID.TryGetValue(Key((int)eType, btCharacter, iValue), out strID) ? strID : string.Empty;
    }

    /// <summary>
    /// The achievement id of that kind for the character at that value, or an empty string.
    /// </summary>
    public string GetAchieveID(stAchieve.e_Type eType, byte btCharacter, int iValue)
    {
        string strID;
        return m_dicAchieveID.TryGetValue(Key((int)eType, btCharacter, iValue), out strID) ? strID : string.Empty;
    }
}

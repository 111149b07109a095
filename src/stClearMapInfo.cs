using System;

/// <summary>
/// A map's clear record: who cleared it, how often, the best score, rank, round and time.
/// </summary>
public class stClearMapInfo
{
    public int m_iMapIndex;
    public int m_iCharacterIndex;
    public int m_iClearCount;
    public int m_iRankingHighScore;
    public CUserInfo.e_MapResult m_byClearResult;
    public int m_iClearRound;
    public long m_llClearTime;
    public bool m_bMapClear;
    public DateTime m_dtClearTime;
}

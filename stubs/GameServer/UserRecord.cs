// Stand-in for the game's HTTP server: the per-user record it keeps (in memory only).
using System;
using System.Collections.Generic;

public class ClearRecord
{
    public int iClearCount, iHighestScore, iHighestRank, iMaxRound, iInfinityRound;
    public long lClearTime = long.MaxValue; // best (shortest) clear time in ms; MaxValue = never cleared
    public bool bCleared;
}

public class SkillRecord
{
    public int iLevel, iSlot;
    public bool bEquipped;
}

public class UserRecord
{
    public long lUserSeq;
    public int iGold, iCash, iHunterRank, iAdWatchCount;
    public string strJoinId;            // member id linked by joinzpt
    public bool bLinkRewarded;          // gamezpt reward already given
    public int iRefuseCode;             // non-zero: joinzpt, tapjoy and clearmap are refused with this iResultCode (e.g. a blocked account)
    public DateTime dtNextAdWatch = DateTime.MinValue;
    public Dictionary<int, int> dicItem = new Dictionary<int, int>();                 // item index -> count
    public Dictionary<int, int> dicCharacterExp = new Dictionary<int, int>();         // character index -> experience
    public Dictionary<(int iCharacter, int iSkill), SkillRecord> dicSkill = new Dictionary<(int, int), SkillRecord>();
    public Dictionary<(int iCharacter, int iMap), ClearRecord> dicClear = new Dictionary<(int, int), ClearRecord>();
}

// Stand-in for the game's HTTP server: the per-user record it keeps (in memory only).
using System;
using System.Collections.Generic;

public class ClearRecord
{
    public int ClearCount, HighestScore, HighestRank, MaxRound, InfinityRound;
    public long ClearTime = long.MaxValue; // best (shortest) clear time in ms; MaxValue = never cleared
    public bool Cleared;
}

public class SkillRecord
{
    public int Level, Slot;
    public bool Equipped;
}

public class UserRecord
{
    public long UserSeq;
    public int Gold, Cash, HunterRank, AdWatchCount;
    public string JoinId;            // member id linked by joinzpt
    public bool LinkRewarded;        // gamezpt reward already given
    public int RefuseCode;           // non-zero: joinzpt, tapjoy and clearmap are refused with this iResultCode (e.g. a blocked account)
    public DateTime NextAdWatch = DateTime.MinValue;
    public Dictionary<int, int> Items = new Dictionary<int, int>();              // item index -> count
    public Dictionary<int, int> CharacterExp = new Dictionary<int, int>();       // character index -> experience
    public Dictionary<(int Character, int Skill), SkillRecord> Skills = new Dictionary<(int, int), SkillRecord>();
    public Dictionary<(int Character, int Map), ClearRecord> Clears = new Dictionary<(int, int), ClearRecord>();
}

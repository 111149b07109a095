/// <summary>
/// A leaderboard of the sign-in platform.
/// </summary>
public class stRanking
{
    public enum e_Type
    {
        level = 0,
        totalLevel,
        hunterRank,
        infinity,
    }
}

/// <summary>
/// A line a unit says in the match, chosen by its type.
/// </summary>
public class stCommentInfo
{
    public enum e_Type
    {
        skill = 0,
    }

    public e_Type eType;
    public int iIndex;
    public int iUnitIndex;
}

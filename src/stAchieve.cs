/// <summary>
/// An achievement of the sign-in platform.
/// </summary>
public class stAchieve
{
    public enum e_Type
    {
        level = 0,
    }
}

/// <summary>
/// The kinds of system messages a screen shows.
/// </summary>
public enum E_SYS_MESSAGE
{
    dropitem = 0,
    getItem,
}

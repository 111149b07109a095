/// <summary>
/// A character skin the user owns, kept in stCharacterInfo.dicSkin by index.
/// </summary>
public class stSkin
{
}

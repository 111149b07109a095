/// <summary>
/// A child panel of the screen (CChildUI.EChildID); its content is not part of this program.
/// </summary>
public class CChildMailUI : CChildUI
{
}

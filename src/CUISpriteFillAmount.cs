/// <summary>
/// A UI effect of the screen base, kept by name while it runs.
/// </summary>
public class CUISpriteFillAmount
{
}

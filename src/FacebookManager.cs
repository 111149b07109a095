/// <summary>
/// The Facebook link of the screens: keeps the screen it is given.
/// </summary>
public class FacebookManager : CSingletonMono<FacebookManager>
{
    CUI m_CUI;

    public void SetUI(CUI pUI)
    {
        m_CUI = pUI;
    }
}

/// <summary>
/// The gameplay video recorder of the screens: keeps the screen it is given.
/// </summary>
public class KamcordManager : CSingletonMono<KamcordManager>
{
    CUI m_CUI;

    public void SetUI(CUI pUI)
    {
        m_CUI = pUI;
    }
}

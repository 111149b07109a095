/// <summary>
/// The main (lobby) screen. This fragment holds only what other parts call on it.
/// </summary>
public class CMainUI : CUI
{
    bool m_bTapjoyTutorialEnd = false;

    /// <summary>
    /// Tapjoy content shown during the tutorial was dismissed.
    /// </summary>
    public void TapjoyEndProcessTutorial()
    {
        m_bTapjoyTutorialEnd = true;
    }
}

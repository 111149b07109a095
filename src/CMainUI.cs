using UnityEngine;

/// <summary>
/// The main (lobby) screen, the Main scene's screen: it sets itself going as the in-game screen
/// does. This fragment holds only what other parts call on it.
/// </summary>
public class CMainUI : CUI
{
    bool m_bTapjoyTutorialEnd = false;

    void Awake()
    {
        m_strThisScene = CDefine.strSceneMain;
        m_goUIRoot = GameObject.Find("UI Root");
        CSingleton<CClient>.Instance.Init();
        InitUI();
        Init3DUI();
        CSingleton<CGlobalUI>.Instance.SetMainUI(this);
    }

    void OnDestroy()
    {
        baseOnDestroy();
    }

    /// <summary>
    /// Tapjoy content shown during the tutorial was dismissed.
    /// </summary>
    public void TapjoyEndProcessTutorial()
    {
        m_bTapjoyTutorialEnd = true;
    }
}

/*
 * Owns the client-side controls in a dictionary keyed by EControlID, with a next-update time for
 * each. Init builds them once, runs each control's Init and drives its table loader to the end on
 * the calling thread, then reads the account file and applies its options. Update ticks each
 * control on its own interval. OnDestroy tears everything down so that Init can build it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game client: the user and every control, created under its EControlID.
/// </summary>
public class CClient
{
    /// <summary>
    /// One control per EControlID; adding a second one with the same id replaces the first.
    /// </summary>
    Dictionary<CControl.EControlID, CControl> m_dicControl = new Dictionary<CControl.EControlID, CControl>();
    /// <summary>
    /// The Time.time at or after which each control next updates; 0 makes the first Update run it.
    /// </summary>
    Dictionary<CControl.EControlID, float> m_dicUpdateTime = new Dictionary<CControl.EControlID, float>();
    CUser m_pUser = new CUser();
    CGameMode m_pGameMode = new CGameMode();
    bool m_bLoadDefaultSetting = false;
    bool m_bFileLoad = false;

    /// <summary>
    /// Creates the controls once, then runs Init and the table loading of each.
    /// </summary>
    public void Init()
    {
        // Any existing control means Init already ran; OnDestroy empties the dictionary, which
        // lets it run again.
        if (m_dicControl.Count > 0) { return; }

        AddControl(new CLanguageControl(CControl.EControlID.CI_LANG_CONTROL, 0f));
        AddControl(new COptionControl(CControl.EControlID.CI_OPTION_CONTROL, 0f));
        AddControl(new CItemControl(CControl.EControlID.CI_ITEM_CONTROL, 0f));
        AddControl(new CQuestControl(CControl.EControlID.CI_QUEST_CONTROL, 0f));
        AddControl(new CSoundControl(CControl.EControlID.CI_SOUND_CONTROL, 0f));
        AddControl(new CShopControl(CControl.EControlID.CI_SHOP_CONTROL, 0f));
        AddControl(new CTutorialControl(CControl.EControlID.CI_TUTORIAL_CONTROL, 0f));
        AddControl(new CMapControl(CControl.EControlID.CI_MAP_CONTROL, 0f));
        AddControl(new CUserControl(CControl.EControlID.CI_USER_CONTROL, 0f));
        AddControl(new CCardControl(CControl.EControlID.CI_CARD_CONTROL, 0f));
        AddControl(new CCharacterControl(CControl.EControlID.CI_CHARACTER_CONTROL, 0f));
        AddControl(new CEventControl(CControl.EControlID.CI_EVENT_CONTROL, 0f));
        AddControl(new CSkillControl(CControl.EControlID.CI_SKILL_CONTROL, 0f));
        AddControl(new CUnitControl(CControl.EControlID.CI_UNIT_CONTROL, 0f));
        AddControl(new CAchieveControl(CControl.EControlID.CI_ACHIEVE_CONTROL, 0f));
        AddControl(new CSystemMessageControl(CControl.EControlID.CI_SYSTEM_MESSAGE_CONTROL, 0f));

        foreach (CControl pControl in m_dicControl.Values)
        {
            pControl.Init();
            RunLoad(pControl.LoadFromFile());
        }
        // This runs after every table loader so that the option control exists to receive the
        // stored options. A false return for a missing account file is not checked, and the
        // options then keep their current values.
        CSingleton<CFileControl>.Instance.LoadAccount();
        m_bFileLoad = true;

        // The options read from the account file take effect.
        COptionControl pOption = (COptionControl)Control(CControl.EControlID.CI_OPTION_CONTROL);
        pOption.SetGraphic();
        pOption.SetSound();
        pOption.SetFX();
        pOption.SetLang();
        // Set only after the options are applied, so IsLoadDefaultSettingComplete waits for them.
        m_bLoadDefaultSetting = true;
    }

    public bool IsLoadDefaultSettingComplete()
    {
        return m_bLoadDefaultSetting;
    }

    public bool IsFileLoadComplete()
    {
        return m_bFileLoad;
    }

    void AddControl(CControl pControl)
    {
        m_dicControl[pControl.eControlID] = pControl;
        m_dicUpdateTime[pControl.eControlID] = 0f;
    }

    /// <summary>
    /// Runs a loader to its end; a WWW it yields is waited for.
    /// </summary>
    void RunLoad(IEnumerator pLoad)
    {
        // Steps the loader synchronously. Only a yielded WWW is waited on; any other yielded value
        // moves straight on to the next step. The wait sleeps the calling thread 1 ms at a time.
        while (pLoad.MoveNext())
        {
            WWW pWWW = pLoad.Current as WWW;
            while (pWWW != null && !pWWW.isDone)
            {
                System.Threading.Thread.Sleep(1);
            }
        }
    }

    public CControl Control(CControl.EControlID eControlID)
    {
        if (m_dicControl.ContainsKey(eControlID))
        {
            return m_dicControl[eControlID];
        }
        return null;
    }

    /// <summary>
    /// Each control updates once its own update time has passed since its last update.
    /// </summary>
    public void Update()
    {
        foreach (CControl pControl in m_dicControl.Values)
        {
            if (Time.time >= m_dicUpdateTime[pControl.eControlID])
            {
                // The next time is set before Update runs. With fUpdateTime 0.5 at Time.time 10,
                // the control next runs at or after 10.5; an fUpdateTime of 0 means every frame.
                m_dicUpdateTime[pControl.eControlID] = Time.time + pControl.fUpdateTime;
                pControl.Update();
            }
        }
    }

    public bool IsControlLoadComplete()
    {
        foreach (CControl pControl in m_dicControl.Values)
        {
            if (!pControl.GetLoadFromFileComplete()) { return false; }
        }
        // False before Init, when there are no controls.
        return m_dicControl.Count > 0;
    }

    public void OnDestroy()
    {
        foreach (CControl pControl in m_dicControl.Values)
        {
            pControl.OnDestroy();
        }
        m_dicControl.Clear();
        m_dicUpdateTime.Clear();
        // The game mode is replaced with a fresh one while the user is kept.
        m_pGameMode = new CGameMode();
        m_bLoadDefaultSetting = false;
        m_bFileLoad = false;
    }

    public CGameMode pGameMode
    {
        get { return m_pGameMode; }
    }

    public CUser pUser
    {
        get { return m_pUser; }
        set { m_pUser = value; }
    }
}

/*
 * Runs the match scene. Awake fills the manager list; Start initialises the client and then every
 * manager, before starting each manager's loader as a coroutine. Update ticks the client, the
 * state and then, in list order, each manager whose interval has passed. Each frame the cover
 * alpha is also stepped in the direction set by BackTextureColor, and the cover's color is exposed
 * for drawing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game scene's root behaviour: creates the match's managers, starts their loading, and
/// updates the client, the state and every manager each frame. It also fades the screen.
/// </summary>
public class CGamePlay : CSingletonMono<CGamePlay>
{
    public enum e_BackColorMode
    {
        fadeIn,
        fadeOut,
    }

    public Texture2D textureBlack;
    /// <summary>
    /// The cover over the screen: 1 at the start, fading in below 0 once the match shows.
    /// </summary>
    public float fAlpha = 1f;
    Color m_colBack = Color.black;
    e_BackColorMode m_eBackColorMode = e_BackColorMode.fadeIn;
    float m_fFadeTime = 1f;

    List<CManager> m_lstManager = new List<CManager>();
    /// <summary>
    /// The Time.time at or after which each manager next updates; 0 runs it on the first frame.
    /// </summary>
    Dictionary<CManager.EManagerID, float> m_dicUpdateTime = new Dictionary<CManager.EManagerID, float>();

    void Awake()
    {
        // This order is the order of Init, of loading and of updates, and Manager returns the
        // first match in it.
        AddManager(new CVisualManager(CManager.EManagerID.MI_VISUAL_MANAGER, 0f));
        AddManager(new CGameMain(CManager.EManagerID.MI_GAME_MAIN, 0f));
        AddManager(new CMapManager(CManager.EManagerID.MI_MAP_MANAGER, 0f));
        AddManager(new CUnitManager(CManager.EManagerID.MI_UNIT_MANAGER, 0f));
        AddManager(new CMissileManager(CManager.EManagerID.MI_MISSILE_MANAGER, 0f));
        AddManager(new CItemManager(CManager.EManagerID.MI_ITEM_MANAGER, 0f));
        AddManager(new CTriggerManager(CManager.EManagerID.MI_TRIGGER_MANAGER, 0f));
        AddManager(new CCameraManager(CManager.EManagerID.MI_CAMERA_MANAGER, 0f));
        AddManager(new CUIManager(CManager.EManagerID.MI_UI_MANAGER, 0f));
        AddManager(new CSoundManager(CManager.EManagerID.MI_SOUND_MANAGER, 0f));
        AddManager(new CSimulationManager(CManager.EManagerID.MI_SIMULATION_MANAGER, 0f));
    }

    void AddManager(CManager pManager)
    {
        m_lstManager.Add(pManager);
        m_dicUpdateTime[pManager.eManagerID] = 0f;
    }

    void Start()
    {
        // Init builds the client's controls and loads their tables synchronously before any
        // manager starts.
        CSingleton<CClient>.Instance.Init();
        for (int i = 0; i < m_lstManager.Count; i++)
        {
            m_lstManager[i].Init();
        }
        // This is a separate pass, so every manager has run Init before any loader begins.
        for (int i = 0; i < m_lstManager.Count; i++)
        {
            StartCoroutine(m_lstManager[i].LoadFromFile());
        }
    }

    void Update()
    {
        CSingleton<CClient>.Instance.Update();
        CSingleton<CState>.Instance.Update();
        for (int i = 0; i < m_lstManager.Count; i++)
        {
            if (Time.time >= m_dicUpdateTime[m_lstManager[i].eManagerID])
            {
                m_dicUpdateTime[m_lstManager[i].eManagerID] = Time.time + m_lstManager[i].fUpdateTime;
                m_lstManager[i].Update();
            }
        }
        UpdateFade();
    }

    void UpdateFade()
    {
        // The step spans the whole 0-to-1 range over m_fFadeTime. With fTime 2 and a 0.02 s frame
        // the step is 0.01, so a full fade takes 100 frames.
        float fStep = Time.deltaTime / m_fFadeTime;
        if (m_eBackColorMode == e_BackColorMode.fadeIn)
        {
            // There is no lower bound here, so fAlpha keeps falling below 0 for as long as fadeIn
            // lasts.
            fAlpha -= fStep;
        }
        else if (fAlpha < 1f)
        {
            // Capped at 1, and left alone once it reaches 1.
            fAlpha = Mathf.Min(1f, fAlpha + fStep);
        }
    }

    /// <summary>
    /// Covers the screen with the color (fadeOut) or uncovers it (fadeIn) over fTime seconds.
    /// </summary>
    public void BackTextureColor(Color colBack, e_BackColorMode eMode, float fTime)
    {
        m_colBack = colBack;
        m_eBackColorMode = eMode;
        m_fFadeTime = fTime;
        // A fade-out that starts from an alpha driven below 0 restarts at 0, so the cover begins
        // rising at once instead of climbing back from a large negative value first.
        if (eMode == e_BackColorMode.fadeOut && fAlpha < 0f) { fAlpha = 0f; }
    }

    void OnDestroy()
    {
        for (int i = 0; i < m_lstManager.Count; i++)
        {
            m_lstManager[i].OnDestroy();
        }
    }

    public CManager Manager(CManager.EManagerID eManagerID)
    {
        for (int i = 0; i < m_lstManager.Count; i++)
        {
            if (m_lstManager[i].eManagerID == eManagerID) { return m_lstManager[i]; }
        }
        return null;
    }

    public int iManagerCount
    {
        get { return m_lstManager.Count; }
    }

    public Color colBack
    {
        get { return m_colBack; }
    }
}

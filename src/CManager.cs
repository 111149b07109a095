using System.Collections;

/// <summary>
/// Base of the in-game managers. CGamePlay creates each under its EManagerID, runs Init and the
/// LoadFromFile coroutine, and calls Update every fUpdateTime seconds.
/// </summary>
public class CManager
{
    public enum EManagerID
    {
        MI_VISUAL_MANAGER = 0,
        MI_GAME_MAIN,
        MI_MAP_MANAGER,
        MI_UNIT_MANAGER,
        MI_MISSILE_MANAGER,
        MI_ITEM_MANAGER,
        MI_TRIGGER_MANAGER,
        MI_CAMERA_MANAGER,
        MI_UI_MANAGER,
        MI_SOUND_MANAGER,
        MI_SIMULATION_MANAGER,
    }

    EManagerID m_eManagerID;
    float m_fUpdateTime;

    public CManager(EManagerID eManagerID, float fUpdateTime)
    {
        m_eManagerID = eManagerID;
        m_fUpdateTime = fUpdateTime;
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void Init()
    {
    }

    /// <summary>
    /// A manager that loads nothing reports itself loaded.
    /// </summary>
    public virtual IEnumerator LoadFromFile()
    {
        ((CGameMain)Manager(EManagerID.MI_GAME_MAIN)).AddManagerLoadComplete();
        yield break;
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Another manager of the running match.
    /// </summary>
    public CManager Manager(EManagerID eManagerID)
    {
        return CSingletonMono<CGamePlay>.Instance.Manager(eManagerID);
    }

    public EManagerID eManagerID
    {
        get { return m_eManagerID; }
    }

    public float fUpdateTime
    {
        get { return m_fUpdateTime; }
    }
}

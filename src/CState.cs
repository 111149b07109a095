using UnityEngine;

/// <summary>
/// The match's event state: a change is asked for with ChangeEventState and lands when the time
/// set by AddEventStateChangeTime has passed.
/// </summary>
public class CState
{
    public enum E_EVENT_STATES
    {
        ESTATE_NONE = 0,
        ESTATE_INIT,
        ESTATE_INTRO,
        ESTATE_BOSS_APPEAR,
        ESTATE_PLAYING,
        ESTATE_RESULT,
        ESTATE_CONTINUE,
        ESTATE_END_GAME,
    }

    /// <summary>
    /// Which part of the game runs: the result screen sets GAME_STATE_RESULT.
    /// </summary>
    public enum E_GAME_STATES
    {
        GAME_STATE_NONE = 0,
        GAME_STATE_RESULT,
    }

    public E_GAME_STATES GameState { get; set; }

    E_EVENT_STATES m_eEventState = E_EVENT_STATES.ESTATE_NONE;
    E_EVENT_STATES m_eNextEventState = E_EVENT_STATES.ESTATE_NONE;
    float m_fChangeTime = 0f;
    bool m_bChangeTime = false;

    public void ChangeEventState(E_EVENT_STATES eNextEventState)
    {
        m_eNextEventState = eNextEventState;
    }

    /// <summary>
    /// The pending change lands fDelay seconds from now; bReset replaces a time already set.
    /// </summary>
    public void AddEventStateChangeTime(float fDelay, bool bReset)
    {
        if (m_bChangeTime && !bReset) { return; }
        m_fChangeTime = Time.time + fDelay;
        m_bChangeTime = true;
    }

    public void Update()
    {
        if (m_bChangeTime && Time.time >= m_fChangeTime)
        {
            m_bChangeTime = false;
            m_eEventState = m_eNextEventState;
            CDefine.DebugLog("event state : " + m_eEventState);
        }
    }

    public E_EVENT_STATES EventState
    {
        get { return m_eEventState; }
    }

    public E_EVENT_STATES NextEventState
    {
        get { return m_eNextEventState; }
    }
}

/// <summary>
/// The match being played: its map, how it ended and the continues left.
/// </summary>
public class CGameMode
{
    /// <summary>
    /// The map played; the first stage unless the game chose another.
    /// </summary>
    public int iMapIndex = 1;
    public bool bWin;
    public bool bLose;
    public bool bEnd;
    public byte btContinue = btStartContinue;
    /// <summary>
    /// Continues a match starts with.
    /// </summary>
    public const byte btStartContinue = 1;
    public stMapInfo.e_Type eMapType;
    /// <summary>
    /// When the match started.
    /// </summary>
    public float m_fTimeStart;

    public stMapInfo GetMapInfo()
    {
        CMapControl pMapControl = (CMapControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_MAP_CONTROL);
        return pMapControl.GetMapInfo(iMapIndex);
    }

    public stMapInfo.e_Type GetMapType()
    {
        return GetMapInfo().eType;
    }

    /// <summary>
    /// A new match: no result yet.
    /// </summary>
    public void ClearMode()
    {
        m_fTimeStart = UnityEngine.Time.time;
        bWin = false;
        bLose = false;
        bEnd = false;
    }

    /// <summary>
    /// The kind of map the next match is on; a new match (not a continued one) gets its continues
    /// back.
    /// </summary>
    public void SetMapType(stMapInfo.e_Type eType, bool bContinue)
    {
        eMapType = eType;
        if (!bContinue) { btContinue = btStartContinue; }
    }

    /// <summary>
    /// The match is decided: the state goes to its result.
    /// </summary>
    public void SetResult(bool bWinResult)
    {
        if (bWin || bLose) { return; }
        bWin = bWinResult;
        bLose = !bWinResult;
        CSingleton<CState>.Instance.ChangeEventState(CState.E_EVENT_STATES.ESTATE_RESULT);
        CSingleton<CState>.Instance.AddEventStateChangeTime(0f, true);
    }
}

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
    public byte btContinue = 1;

    public stMapInfo GetMapInfo()
    {
        CMapControl pMapControl = (CMapControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_START_INIT);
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
        bWin = false;
        bLose = false;
        bEnd = false;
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

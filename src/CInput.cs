/// <summary>
/// The player's input modes.
/// </summary>
public class CInput
{
    public enum e_AutoFire
    {
        none,
        auto,
    }

    /// <summary>
    /// Whether the basic attack fires by itself; hits carry it to the damage process.
    /// </summary>
    public e_AutoFire eAutoFire = e_AutoFire.auto;

    /// <summary>
    /// The screen is touched (the primary button is down).
    /// </summary>
    public bool m_bScreenTouch
    {
        get { return UnityEngine.Input.GetMouseButton(0); }
    }
}

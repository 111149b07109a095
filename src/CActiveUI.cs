/// <summary>
/// A show or hide of a UI object waiting for its time.
/// </summary>
public class CActiveUI
{
    public bool bActive;
    public float fActiveTime;
}

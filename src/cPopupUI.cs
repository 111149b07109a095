/// <summary>
/// An open popup of a screen: its object name, the object, and the child panel that opened it.
/// </summary>
public class cPopupUI
{
    public string strName;
    public CChildUI.EChildID eChildID;
    public UnityEngine.GameObject goPopup;
}

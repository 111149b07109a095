using UnityEngine;

/// <summary>
/// A panel a screen opens on itself with CUI.AddChildUI; it works through the screen it is given.
/// </summary>
public class CChildUI : MonoBehaviour
{
    public enum EChildID
    {
        none = 0,
        selectMission,
        option,
        shopGacha,
        shopGold,
        shopRing,
        shopCash,
        shopPotion,
        friendHunter,
        friendUser,
        friendRequest,
        missionMark,
        eventSpecial,
        mail,
    }

    protected CUI m_CUI;

    public void SetUI(CUI pUI)
    {
        m_CUI = pUI;
    }

    public virtual bool Escape()
    {
        return false;
    }
}

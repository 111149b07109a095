using UnityEngine;

/// <summary>
/// What the screens share: the main screen, the scene names last shown, and the common popups.
/// </summary>
public class CGlobalUI
{
    /// <summary>
    /// A map's difficulty, 0 for development maps and 1 to 10 for the others.
    /// </summary>
    public enum E_DIFFICULT
    {
    }

    public string m_strThisScene = string.Empty;
    public string strPrevScene = string.Empty;
    /// <summary>
    /// The map the main screen selects when it opens (after "next"), and the map played last.
    /// </summary>
    public bool m_bInfiSelect;
    public int m_iInfiSelectMapIndex;
    public int m_iPrevMapOrder;
    /// <summary>
    /// The mini-map parts shown in the match.
    /// </summary>
    public System.Collections.Generic.List<int> m_listActiveMiniMap = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Monsters killed in the match: card index to count.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, int> dicHuntMonster = new System.Collections.Generic.Dictionary<int, int>();

    CUI m_pMainUI;

    public CUI pMainUI
    {
        get { return m_pMainUI; }
    }

    public void SetMainUI(CUI pUI)
    {
        m_pMainUI = pUI;
    }

    /// <summary>
    /// A message with an OK button that sends strOkFunction to the screen, with pOkData as the
    /// button's data.
    /// </summary>
    public void NGUIPopupSetOk(string strText, object pOkData, string strOkFunction, CUI pUI)
    {
        OpenPopup("Prefabs/UI/popup_set_ok", strText, pUI);
        LinkButton(pUI, "Btt_ok", pUI, strOkFunction, pOkData);
    }

    /// <summary>
    /// A question with OK and No buttons, each sending its function to its own target.
    /// </summary>
    public void NGUIPopupSetOkNo(string strText, object pOkData, string strOkFunction, string strNoFunction, MonoBehaviour pOkTarget, MonoBehaviour pNoTarget, CUI pUI, object pNoData)
    {
        OpenPopup("Prefabs/UI/popup_set_ok_no", strText, pUI);
        LinkButton(pUI, "Btt_ok", pOkTarget, strOkFunction, pOkData);
        LinkButton(pUI, "Btt_no", pNoTarget, strNoFunction, pNoData);
    }

    /// <summary>
    /// An empty popup that blocks the screen while a request runs; CUI.EH_btn_popup_empty closes it.
    /// </summary>
    public void NGUIPopupSetEmpty(string strText, CUI pUI)
    {
        OpenPopup("Prefabs/UI/popup_empty", strText, pUI);
    }

    GameObject OpenPopup(string strPrefab, string strText, CUI pUI)
    {
        GameObject goPopup = (GameObject)Object.Instantiate(ResourceSwitcher.Load(strPrefab));
        pUI.AddDynamicUI(goPopup.transform, "Anchor", string.Empty);
        pUI.AddPopupUI(goPopup.name, CChildUI.EChildID.none);
        pUI.EditUILabelText("txt_popup", strText);
        return goPopup;
    }

    void LinkButton(CUI pUI, string strButton, MonoBehaviour pTarget, string strFunction, object pData)
    {
        pUI.EditButtonLinkScript(strButton, pTarget, UIButtonMessage.Trigger.OnClick);
        pUI.EditButtonLinkFunction(strButton, strFunction, UIButtonMessage.Trigger.OnClick);
        pUI.SetUIData(strButton, pData, UIButtonMessage.Trigger.OnClick);
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the buttons of the screen it is given, for a joypad to move between.
/// </summary>
public class JoypadManager : CSingletonMono<JoypadManager>
{
    public enum e_TryType
    {
        init,
        add,
    }

    CUI m_CUI;
    List<string> m_lstButton = new List<string>();

    public void SetUI(CUI pUI)
    {
        m_CUI = pUI;
    }

    /// <summary>
    /// After fDelay, init takes every button under the UI root named strName; add adds that button.
    /// </summary>
    public IEnumerator InputJoyPadUpdateTry(float fDelay, e_TryType eTryType, string strName)
    {
        yield return new WaitForSeconds(fDelay);
        InputJoyPadOne(eTryType, strName);
    }

    public void InputJoyPadOne(e_TryType eTryType, string strName)
    {
        if (eTryType == e_TryType.add)
        {
            if (!m_lstButton.Contains(strName)) { m_lstButton.Add(strName); }
            return;
        }
        m_lstButton.Clear();
        GameObject goRoot = GameObject.Find(strName);
        if (goRoot == null) { return; }
        foreach (UIButton pButton in goRoot.GetComponentsInChildren<UIButton>(true))
        {
            m_lstButton.Add(pButton.name);
        }
    }
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The tutorial: which screen it checks its events on.
/// </summary>
public class CTutorialControl : CControl
{
    string m_strUIRoot = string.Empty;

    public CTutorialControl(EControlID eControlID, float fUpdateTime)
        : base(eControlID, fUpdateTime)
    {
    }

    /// <summary>
    /// After fDelay (or at once, Direct), the screen whose UI root is named strUIRoot becomes the tutorial's screen.
    /// </summary>
    public IEnumerator CheckTutorialEvent(float fDelay, string strUIRoot)
    {
        yield return new WaitForSeconds(fDelay);
        DirectCheckTutorialEvent(strUIRoot);
    }

    public void DirectCheckTutorialEvent(string strUIRoot)
    {
        m_strUIRoot = strUIRoot;
    }
}

using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Sends the game's requests to its servers and hands the answer to the caller.
/// </summary>
public class CWebManager : MonoBehaviour
{
    /// <summary>
    /// One web manager serves every scene, so a request outlives the scene that sent it.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Posts the form (a GET without one) and calls back with the answer. A failed request gets
    /// one more try when bRetry is set; then the error popup shows the request's error code on
    /// the main screen.
    /// </summary>
    public IEnumerator Send(string strUrl, byte[] btData, Action<string> callback, bool bRetry, int iErrorCode)
    {
        WWW www = btData == null ? new WWW(strUrl) : new WWW(strUrl, btData);
        yield return www;

        if (www.error == null)
        {
            callback(www.text);
            yield break;
        }

        CDefine.DebugLog("web error " + iErrorCode + " : " + www.error);
        if (bRetry)
        {
            yield return StartCoroutine(Send(strUrl, btData, callback, false, iErrorCode));
            yield break;
        }

        CUI pUI = CSingleton<CGlobalUI>.Instance.pMainUI;
        if (pUI != null)
        {
            pUI.EH_btn_popup_empty();
            CLanguageControl pLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
            CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk(pLangControl.GetText(10006028) + " (" + iErrorCode + ")", null, "RemovePopupUI", pUI);
        }
    }
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The in-game HUD screen on the scene's "UI Root": HP bars, skill buttons, the continue popup,
/// and the way to the result scene.
/// </summary>
public class CGamePlayUI : CUI
{
    /// <summary>
    /// Cash a continue costs.
    /// </summary>
    public const int iContinueCash = 1;

    void Awake()
    {
        m_strThisScene = CDefine.GAMEINGAME;
        m_goUIRoot = GameObject.Find("UI Root");
        CSingleton<CClient>.Instance.Init();
        InitUI();
        Init3DUI();
        CSingleton<CGlobalUI>.Instance.SetMainUI(this);
    }

    void OnDestroy()
    {
        baseOnDestroy();
    }

    /// <summary>
    /// A lost match with a continue left: continue, or give up.
    /// </summary>
    public void PopupContinue()
    {
        CLanguageControl pLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
        CSingleton<CGlobalUI>.Instance.NGUIPopupSetOkNo(pLangControl.GetText(10006045), null, "EH_btn_Continue", "EH_btn_GiveUp", this, this, this, null);
    }

    /// <summary>
    /// The user pays, comes back to life and the match plays on.
    /// </summary>
    void EH_btn_Continue()
    {
        RemovePopupUI("popup_set_ok_no(Clone)");
        CGameMode pGameMode = CSingleton<CClient>.Instance.pGameMode;
        CSingleton<CClient>.Instance.pUser.pUserInfo.iCash -= iContinueCash;
        pGameMode.btContinue--;
        pGameMode.bLose = false;

        CUnitManager pUnitManager = (CUnitManager)CSingletonMono<CGamePlay>.Instance.Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        CUnit pUser = pUnitManager.GetUserUnit();
        pUser.pUnitInfo.bDied = false;
        pUser.pUnitInfo.fHP = pUser.pUnitInfo.fMaxHP;
        pUser.EnableCollision(CCollisionProcess.e_CollisionPart.BODY, true);
        pUser.Idle(true);
        foreach (CUnit pUnit in pUnitManager.Unit)
        {
            if (pUnit != pUser) { pUnit.pUnitInfo.bIsStop = false; }
        }

        CSingleton<CState>.Instance.ChangeEventState(CState.E_EVENT_STATES.ESTATE_PLAYING);
        CSingleton<CState>.Instance.AddEventStateChangeTime(0f, true);
    }

    /// <summary>
    /// The loss stands: the result runs again, this time to the end.
    /// </summary>
    void EH_btn_GiveUp()
    {
        RemovePopupUI("popup_set_ok_no(Clone)");
        CSingleton<CClient>.Instance.pGameMode.bEnd = true;
        CSingleton<CState>.Instance.ChangeEventState(CState.E_EVENT_STATES.ESTATE_RESULT);
        CSingleton<CState>.Instance.AddEventStateChangeTime(0f, true);
    }

    public IEnumerator GoResult(float fDelay)
    {
        yield return StartCoroutine(LoadScene(CDefine.strSceneResult, fDelay, null));
    }
}

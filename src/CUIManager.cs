using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match's 2D and 3D interface: the HUD screen, HP bars, effects in the world and the 2D
/// effects over the HUD.
/// </summary>
public class CUIManager : CManager
{
    public CGamePlayUI pGamePlayUI;
    List<CUnit> m_lstBossHP = new List<CUnit>();
    Dictionary<CVisual, float> m_dicFXEndTime = new Dictionary<CVisual, float>();
    List<GameObject> m_lst2DInGameUI = new List<GameObject>();

    public CUIManager(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime)
    {
    }

    public override void Init()
    {
        pGamePlayUI = (CGamePlayUI)Object.FindObjectOfType(typeof(CGamePlayUI));
        if (pGamePlayUI == null) { pGamePlayUI = new GameObject("GamePlayUI").AddComponent<CGamePlayUI>(); }
    }

    public CUI cUIBase
    {
        get { return pGamePlayUI; }
    }

    /// <summary>
    /// The user's HP bar, or a boss's, shows the unit's HP now.
    /// </summary>
    public void UpdateHPBarLabel(CUnit pUnit, float fChange)
    {
        float fRate = pUnit.pUnitInfo.fMaxHP > 0f ? pUnit.pUnitInfo.fHP / pUnit.pUnitInfo.fMaxHP : 0f;
        string strBar = null;
        if (pUnit.eUnitType == CUnit.e_UnitType.user) { strBar = "hp_bar"; }
        else if (m_lstBossHP.Contains(pUnit)) { strBar = "play_bossHP(Clone)boss"; }
        if (strBar == null) { return; }

        pGamePlayUI.EditUILabelText(strBar + "_txt", Mathf.CeilToInt(pUnit.pUnitInfo.fHP) + "/" + Mathf.CeilToInt(pUnit.pUnitInfo.fMaxHP));
        Component pComponent = pGamePlayUI.GetUI(strBar);
        UISprite pSprite = pComponent == null ? null : pComponent.GetComponent<UISprite>();
        if (pSprite != null) { pSprite.fillAmount = fRate; }
    }

    /// <summary>
    /// The unit's HP shows on the boss HP bar.
    /// </summary>
    public void AddBossHP(CUnit pUnit)
    {
        if (!m_lstBossHP.Contains(pUnit)) { m_lstBossHP.Add(pUnit); }
        pGamePlayUI.ActiveUI("play_bossHP(Clone)boss", true, true);
        UpdateHPBarLabel(pUnit, 0f);
    }

    /// <summary>
    /// An effect in the world for fTime seconds (at least one); a ground effect lies at height 0.
    /// bLoop keeps it until its time is over, else it goes after one second.
    /// </summary>
    public CVisual AddDamageFX(string strFile, Vector3 vPosition, float fScale, float fTime, bool bLoop = false, bool bGround = false)
    {
        if (string.IsNullOrEmpty(strFile)) { return null; }
        if (bGround) { vPosition.y = 0f; }
        CVisualManager pVisualManager = (CVisualManager)Manager(EManagerID.MI_VISUAL_MANAGER);
        CVisual pVisual = pVisualManager.AddNotUseVisual(strFile, true, vPosition, Quaternion.identity, true);
        pVisual.pTransform.localScale = Vector3.one * fScale;
        m_dicFXEndTime[pVisual] = Time.time + (bLoop ? Mathf.Max(fTime, 1f) : 1f);
        return pVisual;
    }

    public CVisual AddDamageFX(int iFx, Vector3 vPosition, float fScale, float fTime, bool bLoop = false, bool bGround = false)
    {
        if (iFx == 0) { return null; }
        return AddDamageFX("Prefabs/FX/" + iFx, vPosition, fScale, fTime, bLoop, bGround);
    }

    /// <summary>
    /// The flash where a shot leaves.
    /// </summary>
    public void ShootEffect(Vector3 vPosition)
    {
        AddDamageFX("Prefabs/FX/shoot", vPosition, 1f, 0f);
    }

    public void UpdatePositionToShadow(GameObject goShadow, CVisual pVisual)
    {
        if (goShadow == null || pVisual == null || pVisual.pGameObject == null) { return; }
        Vector3 vPosition = pVisual.pTransform.position;
        vPosition.y = 0f;
        goShadow.transform.position = vPosition;
    }

    /// <summary>
    /// A 2D effect over the HUD after fDelay, its tweens played in the given style.
    /// </summary>
    public void Add2DInGameUI(string strPrefab, UITweener.Style eStyle, float fDelay)
    {
        pGamePlayUI.StartCoroutine(Add2DInGameUIDelay(strPrefab, eStyle, fDelay));
    }

    IEnumerator Add2DInGameUIDelay(string strPrefab, UITweener.Style eStyle, float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        GameObject goUI = (GameObject)Object.Instantiate(ResourceSwitcher.Load(strPrefab, typeof(GameObject)));
        pGamePlayUI.AddDynamicUI(goUI.transform, "Anchor", string.Empty);
        foreach (UITweener pTweener in goUI.GetComponentsInChildren<UITweener>(true))
        {
            pTweener.style = eStyle;
        }
        m_lst2DInGameUI.Add(goUI);
    }

    public List<GameObject> lst2DInGameUI
    {
        get { return m_lst2DInGameUI; }
    }

    /// <summary>
    /// Effects whose time is over go back to the pool.
    /// </summary>
    public override void Update()
    {
        CVisualManager pVisualManager = (CVisualManager)Manager(EManagerID.MI_VISUAL_MANAGER);
        foreach (CVisual pVisual in new List<CVisual>(m_dicFXEndTime.Keys))
        {
            if (Time.time < m_dicFXEndTime[pVisual]) { continue; }
            m_dicFXEndTime.Remove(pVisual);
            pVisualManager.SetUseVisual(pVisual.sVisualIndex, false);
        }
    }
}

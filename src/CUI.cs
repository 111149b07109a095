/*
 * Builds and tears down the per-scene UI registry that the rest of the partial CUI class works
 * from. InitUI walks every component under m_goUIRoot once, including inactive ones, and sorts
 * them by GameObject name into per-type dictionaries that later calls look up by name; Init3DUI
 * does the general and animation part of this for m_go3DUIRoot. Child UIs are created on demand by
 * AddChildUI, at most one per CChildUI.EChildID, and each gets a reference back to this CUI.
 * baseOnDestroy clears and then nulls every registry before unloading assets, so no lookup or Add
 * call may run after it.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Text;
using System;

public partial class CUI : MonoBehaviour
{
    protected AsyncOperation async;
    /// <summary>
    /// Set by InitUI to ten seconds after initialisation (Time.time + 10f).
    /// </summary>
    float m_fOnCheckTimeStartTime;
    int m_iOnCheckTimeProcessTime;
    int m_iOnCheckTimeSystemTime;
    long m_lOnCheckTimeStartProcessTick;
    long m_lOnCheckTimeStartSystemTick;
	/// <summary>
	/// Root scanned by InitUI; when it is null InitUI still resets Time.timeScale and publishes the
	/// scene name, but registers nothing.
	/// </summary>
	public GameObject m_goUIRoot;
	public GameObject m_go3DUIRoot;
	protected Component m_pComponent;
	protected AudioSource m_pAudioSource;
	protected UIButton m_pUIButton;
	protected UIJoystick m_pUIJoystick;
	protected UIScrollView m_pUIScrollView;
	protected UIReuseScrollView m_pUIReuseScrollView;
	protected UIButtonMessage m_pUIButtonMessage;
	protected Animation m_pAnimation;
	int m_iFadeCount;
	int m_iImpactCount;
	int m_iMovingCount;
	int m_iRotatingCount;
	int m_iMapItemIndex;
	int m_iMapMapIndex;
	long m_lMapUserSeq;
	MonoBehaviour m_pMapMonoBehaviour;

	/// <summary>
	/// Holds at most one child per id, because AddChildUI returns early for an id already present.
	/// </summary>
	protected Dictionary<CChildUI.EChildID, CChildUI> m_dicChildUI = new Dictionary<CChildUI.EChildID, CChildUI>();
	Dictionary<string, float> m_dicAllActiveUI = new Dictionary<string, float>();
    string m_strInputScene = string.Empty;
	/// <summary>
	/// Keyed by GameObject name, so one component per name. The first UI-type component seen for a
	/// name wins, unless the stored one is a plain Transform; then a later component with that name
	/// replaces it.
	/// </summary>
	protected Dictionary<string, Component> m_dicUI = new Dictionary<string, Component>();
	Dictionary<string, AudioSource> m_dicAudioSource = new Dictionary<string, AudioSource>();
	Dictionary<string, UIButton> m_dicUIButton = new Dictionary<string, UIButton>();
	Dictionary<string, UIJoystick> m_dicUIJoystick = new Dictionary<string, UIJoystick>();
	Dictionary<string, UIScrollView> m_dicUIScrollView = new Dictionary<string, UIScrollView>();
	Dictionary<string, UIReuseScrollView> m_dicUIReuseScrollView = new Dictionary<string, UIReuseScrollView>();
	/// <summary>
	/// Two levels: object name, then trigger. Each name keeps one UIButtonMessage per trigger, and
	/// the first one found wins.
	/// </summary>
	Dictionary<string, Dictionary<UIButtonMessage.Trigger, UIButtonMessage>> m_dicUIButtonMessage = new Dictionary<string, Dictionary<UIButtonMessage.Trigger, UIButtonMessage>>();
	Dictionary<string, Animation> m_dicAnimation = new Dictionary<string, Animation>();
	List<CAnimationUI> m_lstPlayingAnimation = new List<CAnimationUI>();
	/// <summary>
	/// Each effect dictionary here is paired with a string list. baseOnDestroy nulls both members
	/// of every pair, and ClearActiveUI empties the active-UI pair together.
	/// </summary>
	Dictionary<string, CFadeUI> m_dicFadeUI = new Dictionary<string, CFadeUI>();
	List<string> m_lstDeleteFadeUI = new List<string>();
	Dictionary<string, CImpactUI> m_dicImpactUI = new Dictionary<string, CImpactUI>();
	List<string> m_lstDeleteImpactUI = new List<string>();
	Dictionary<string, CMovingUI> m_dicMovingUI = new Dictionary<string, CMovingUI>();
	List<string> m_lstDeleteMovingUI = new List<string>();
	Dictionary<string, CRotatingUI> m_dicRotatingUI = new Dictionary<string, CRotatingUI>();
	List<string> m_lstDeleteRotatingUI = new List<string>();
	Dictionary<string, CUISpriteFillAmount> m_dicUISpriteFillAmount = new Dictionary<string, CUISpriteFillAmount>();
	List<string> m_lstDeleteUISpriteFillAmount = new List<string>();
	Dictionary<string, CEditUILabelTextNumber> m_dicEditUILabelTextNumber = new Dictionary<string, CEditUILabelTextNumber>();
	List<string> m_lstDeleteEditUILabelTextNumber = new List<string>();
	Dictionary<string, CActiveUI> m_dicActiveUI = new Dictionary<string, CActiveUI>();
	List<string> m_lstDeleteActiveUI = new List<string>();
	Dictionary<string, Texture2D> m_dicTexture2D = new Dictionary<string, Texture2D>();
	/// <summary>
	/// Kept in step with m_dicUI: a new name gets an entry through AddOriginalUIInfo, and replacing
	/// a Transform entry removes the old info and records it again.
	/// </summary>
	Dictionary<string, COriginalUIInfo> m_dicOriginalUIInfo = new Dictionary<string, COriginalUIInfo>();
	List<cPopupUI> m_lstPopupUI = new List<cPopupUI>();
	/// <summary>
	/// Copied into CGlobalUI by InitUI and compared with CGlobalUI.strPrevScene in baseOnDestroy.
	/// </summary>
	protected string m_strThisScene = string.Empty;
#region VERSION_5_4
	stShopPrice m_sBuySuccessShopPrice;
	public byte m_btGachaType;
	public List<int> m_lstGachaIndex = new List<int>();
	public List<int> m_lstGachaCount = new List<int>();

	bool m_bStartMovieAd;
	StringBuilder sb = new StringBuilder();
	/// <summary>
	/// Captured once with the local clock when the component is constructed; it is not refreshed
	/// here.
	/// </summary>
	protected DateTime m_DNowTime = System.DateTime.Now;

	public enum e_Review
	{
		none = 0,
		store,
		email,
		ad,
	}
	protected e_Review m_eReview;

	private enum e_FriendSelectTab
	{
		cha				= 0,
		towerAttack		,
		userSearch		,
	}
	private e_FriendSelectTab m_eFriendSelectTab = e_FriendSelectTab.cha;

	public CUI()
	{
	}

	/// <summary>
	/// Returns null when the registry has already been nulled by baseOnDestroy, or when the id was
	/// never added.
	/// </summary>
	public CChildUI GetChildUI(CChildUI.EChildID eChildID)
	{
		if (m_dicChildUI == null) { return null; }

		if (m_dicChildUI.ContainsKey(eChildID))
		{
			return m_dicChildUI[eChildID];
		}
		else
		{
			return null;
		}
	}
#endregion

	/// <summary>
	/// Creates a fresh GameObject named after the child class, adds that class as a component,
	/// stores it under the id and then gives it this CUI through SetUI.
	/// </summary>
	public void AddChildUI(CChildUI.EChildID eChildID)
	{
		if (m_dicChildUI.ContainsKey(eChildID)) { return; }

		switch (eChildID)
		{
		case CChildUI.EChildID.selectMission:
			m_dicChildUI[eChildID] = (CChildSelectMissionUI)new GameObject(typeof(CChildSelectMissionUI).Name).AddComponent(typeof(CChildSelectMissionUI));
			break;

		case CChildUI.EChildID.option:
			m_dicChildUI[eChildID] = (CChildOptionUI)new GameObject(typeof(CChildOptionUI).Name).AddComponent(typeof(CChildOptionUI));
			break;

		case CChildUI.EChildID.shopGacha:
			m_dicChildUI[eChildID] = (CChildShopGachaUI)new GameObject(typeof(CChildShopGachaUI).Name).AddComponent(typeof(CChildShopGachaUI));
			break;

		case CChildUI.EChildID.shopGold:
			m_dicChildUI[eChildID] = (CChildShopGoldUI)new GameObject(typeof(CChildShopGoldUI).Name).AddComponent(typeof(CChildShopGoldUI));
			break;

		case CChildUI.EChildID.shopRing:
			m_dicChildUI[eChildID] = (CChildShopRingUI)new GameObject(typeof(CChildShopRingUI).Name).AddComponent(typeof(CChildShopRingUI));
			break;

		case CChildUI.EChildID.shopCash:
			m_dicChildUI[eChildID] = (CChildShopCashUI)new GameObject(typeof(CChildShopCashUI).Name).AddComponent(typeof(CChildShopCashUI));
			break;

		case CChildUI.EChildID.shopPotion:
			m_dicChildUI[eChildID] = (CChildShopPotionUI)new GameObject(typeof(CChildShopPotionUI).Name).AddComponent(typeof(CChildShopPotionUI));
			break;

		case CChildUI.EChildID.friendHunter:
			m_dicChildUI[eChildID] = (CChildFriendHunterUI)new GameObject(typeof(CChildFriendHunterUI).Name).AddComponent(typeof(CChildFriendHunterUI));
			break;

		case CChildUI.EChildID.friendUser:
			m_dicChildUI[eChildID] = (CChildFriendUserUI)new GameObject(typeof(CChildFriendUserUI).Name).AddComponent(typeof(CChildFriendUserUI));
			break;

		case CChildUI.EChildID.friendRequest:
			m_dicChildUI[eChildID] = (CChildFriendRequestUI)new GameObject(typeof(CChildFriendRequestUI).Name).AddComponent(typeof(CChildFriendRequestUI));
			break;

		case CChildUI.EChildID.missionMark:
			m_dicChildUI[eChildID] = (CChildMissionMarkUI)new GameObject(typeof(CChildMissionMarkUI).Name).AddComponent(typeof(CChildMissionMarkUI));
			break;

		case CChildUI.EChildID.eventSpecial:
			m_dicChildUI[eChildID] = (CChildSpecialEventUI)new GameObject(typeof(CChildSpecialEventUI).Name).AddComponent(typeof(CChildSpecialEventUI));
			break;

		case CChildUI.EChildID.mail:
			m_dicChildUI[eChildID] = (CChildMailUI)new GameObject(typeof(CChildMailUI).Name).AddComponent(typeof(CChildMailUI));
			break;
		}

        // Only ids with a case above have an entry at this point. The caller must pass one of
        // those ids, because the indexer throws KeyNotFoundException for any other id, such as
        // none.
        m_dicChildUI[eChildID].SetUI(this);
	}

	/// <summary>
	/// Destroys the child's GameObject and forgets the id. Calling it for an id that was never
	/// added does nothing, because Dictionary.Remove just returns false.
	/// </summary>
	public void DestroyChildUI(CChildUI.EChildID eChildID)
	{
		if (eChildID == CChildUI.EChildID.none) { return; }

		if (m_dicChildUI.ContainsKey(eChildID))
		{
			Destroy(m_dicChildUI[eChildID].gameObject);
		}
		m_dicChildUI.Remove(eChildID);
	}

	/// <summary>
	/// Registries are cleared and nulled in turn. Resources are unloaded only after that, so the
	/// dropped references no longer keep the assets alive when UnloadUnusedAssets and the forced GC
	/// run.
	/// </summary>
	protected void baseOnDestroy()
	{
		ClearUI();
		m_dicUI = null;
		m_pComponent = null;

		ClearAudioSource();
		m_dicAudioSource = null;
		m_pAudioSource = null;

		ClearUIButton();
		m_dicUIButton = null;
		m_pUIButton = null;

		ClearUIJoystick();
		m_dicUIJoystick = null;
		m_pUIJoystick = null;

		ClearUIScrollView();
		m_dicUIScrollView = null;
		m_pUIScrollView = null;

		ClearUIReuseScrollView();
		m_dicUIReuseScrollView = null;
		m_pUIReuseScrollView = null;

		ClearUIButtonMessage();
		m_dicUIButtonMessage = null;
		m_pUIButtonMessage = null;

		ClearAnimation();
		m_dicAnimation = null;
		m_pAnimation = null;

		ClearUISpriteFillAmount();
		m_dicUISpriteFillAmount = null;
		m_lstDeleteUISpriteFillAmount = null;

		ClearEditUILabelTextNumber();
		m_dicEditUILabelTextNumber = null;
		m_lstDeleteEditUILabelTextNumber = null;

		ClearActiveUI();
		m_dicActiveUI = null;
		m_lstDeleteActiveUI = null;

		ClearUIEffect();
		m_dicRotatingUI = null;
		m_lstDeleteRotatingUI = null;
		m_dicMovingUI = null;
		m_lstDeleteMovingUI = null;
		m_dicImpactUI = null;
		m_lstDeleteImpactUI = null;
		m_dicFadeUI = null;
		m_lstDeleteFadeUI = null;

		ClearTexture2D();
		m_dicTexture2D = null;

		ClearOriginalUIInfo();
		m_dicOriginalUIInfo = null;

		ResourceSwitcher.ClearResourceFactory();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		// CClient is shut down only when this scene differs from the one CGlobalUI recorded as
		// previous. Returning to the same scene keeps the client alive.
		if (m_strThisScene != CSingleton<CGlobalUI>.Instance.strPrevScene)
		{
			CSingleton<CClient>.Instance.OnDestroy();
		}
	}

	// 최초 UI 초기화
	protected void InitUI()
	{
		// Both the "UI Camera" and "Camera" objects get a near clip plane of -10 when they are
		// found. A missing object is skipped.
		GameObject goUICamera = GameObject.Find("UI Camera");
		if (goUICamera != null)
		{
			Camera pCam = (Camera)goUICamera.GetComponent(typeof(Camera));
			pCam.nearClipPlane = -10f;
		}

		goUICamera = GameObject.Find("Camera");
		if (goUICamera != null)
		{
			Camera pCam = (Camera)goUICamera.GetComponent(typeof(Camera));
			pCam.nearClipPlane = -10f;
		}

		// ---------------------------------------
		// 현재 UI 기억
		CSingleton<CGlobalUI>.Instance.m_strThisScene = m_strThisScene;

		// ---------------------------------------
		// 모든 UI 오브젝트 리스트화
		Dictionary<string, float> dicPosZ = new Dictionary<string, float>();

		// Runs before the null-root check, so a paused time scale is restored even when there is
		// no UI to register.
		Time.timeScale = 1f;

        if (m_goUIRoot == null) { return; }

        // Destroy is deferred to the end of the frame, so the panel is still attached during the
        // scan below.
        UIPanel pUIPanel = (UIPanel)m_goUIRoot.GetComponent(typeof(UIPanel));
        if (pUIPanel != null)
        {
            Destroy(pUIPanel);
        }

        // Passing true includes inactive children. Each Add* helper compares the exact runtime
        // type with GetType(), so subclasses of UIButton and similar types are not registered by
        // them.
        Component[] aComponent = m_goUIRoot.GetComponentsInChildren<Component>(true);
        for (int i = 0; i < aComponent.Length; i++)
        {
            // 언어별 텍스트 수정
            EditLanguageText(aComponent[i]);

            // 오디오 소스
            AddAudioSource(aComponent[i]);

            // 버튼
            AddUIButton(aComponent[i]);

            // 조이스틱
            AddUIJoystick(aComponent[i]);

            // 스크롤 뷰
            AddUIScrollView(aComponent[i]);

            // 버튼 메시지
            AddUIButtonMessage(aComponent[i]);

            // UI 클래스 리스트에 닫기
            if (IsUIType(aComponent[i]))
            {
                if (!m_dicUI.ContainsKey(aComponent[i].name))
                {
                    m_dicUI.Add(aComponent[i].name, aComponent[i]);
                    AddOriginalUIInfo(aComponent[i]);
                    // dicPosZ is local to this call; it is shared only across the InitUIPosZ calls
                    // of this loop and is discarded when InitUI returns.
                    InitUIPosZ(ref dicPosZ, aComponent[i]);
                }
                else
                {
                    // Replacement happens only over a Transform. For example, if "Btn_ok" was
                    // stored as its Transform and a UI-type component named "Btn_ok" comes next,
                    // the component takes its place; any further component named "Btn_ok" is
                    // ignored.
                    if (m_dicUI[aComponent[i].name].GetType() == typeof(Transform))
                    {
                        m_dicUI.Remove(aComponent[i].name);
                        m_dicUI.Add(aComponent[i].name, aComponent[i]);
                        m_dicOriginalUIInfo.Remove(aComponent[i].name);
                        AddOriginalUIInfo(aComponent[i]);
                        InitUIPosZ(ref dicPosZ, aComponent[i]);
                    }
                }
            }

            // 애니메이션 리스트에 닫기
            if (IsAnimation(aComponent[i])) { if (!m_dicAnimation.ContainsKey(aComponent[i].name)) { m_dicAnimation.Add(aComponent[i].name, (Animation)aComponent[i]); } }
        }

        // 조이패드 업데이트 시작
        StartCoroutine(CSingletonMono<JoypadManager>.newInstance.InputJoyPadUpdateTry(0.1f, JoypadManager.e_TryType.init, m_goUIRoot.name));

        // 튜토리얼 발동여부 체크
        CTutorialControl pCtrl = (CTutorialControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_TUTORIAL_CONTROL);
        // Both coroutines start with a 0.1 second delay and identify this UI by its root object's
        // name.
        StartCoroutine(pCtrl.CheckTutorialEvent(0.1f, m_goUIRoot.name));

		// 채팅 UI
		LoadChatWindow();

		// Plain assignment replaces any handler set by an earlier CUI, so only the most recently
		// initialised UI receives these Android callbacks.
		AndroidManager.Instance.onCheckAppEvent				= onCheckApp;
		AndroidManager.Instance.onCheckTimeEvent			= onCheckTime;
		AndroidManager.Instance.onCheckNetworkStateFileEvent = onCheckNetworkStateFile;

		// 마켓 앱 있는지 체크
		requestCheckApp();


		m_fOnCheckTimeStartTime = Time.time + 10f;

		// Each manager singleton is handed this instance, so the UI that initialised last is the
		// one they refer to.
		CSingletonMono<TapjoyManager>.newInstance.SetUI(this);
		CSingletonMono<JoypadManager>.newInstance.SetUI(this);
		CSingletonMono<FacebookManager>.newInstance.SetUI(this);
		CSingletonMono<WebTextureManager>.newInstance.SetUI(this);
        CSingletonMono<KamcordManager>.newInstance.SetUI(this);

        // The background shader component is added only for the main and statue scenes.
        if (m_strThisScene == CDefine.strSceneMain || m_strThisScene == CDefine.strSceneStatue)
        {
            gameObject.AddComponent(typeof(CSetBackGroundShader));
        }
	}

	/// <summary>
	/// Registers only general UI components and animations. Unlike InitUI, it adds no audio,
	/// button, joystick, scroll view or button-message entries and sets no Z positions.
	/// </summary>
	protected void Init3DUI()
	{
		if (m_go3DUIRoot == null) { return; }

		Component[] aComponent = m_go3DUIRoot.GetComponentsInChildren<Component>(true);
		for (int i = 0; i < aComponent.Length; i++)
		{
			if (IsUIType(aComponent[i]))
			{
				if (!m_dicUI.ContainsKey(aComponent[i].name))
				{
					m_dicUI.Add(aComponent[i].name, aComponent[i]);
					AddOriginalUIInfo(aComponent[i]);
				}
				else
				{
					if (m_dicUI[aComponent[i].name].GetType() == typeof(Transform))
					{
						m_dicUI.Remove(aComponent[i].name);
						m_dicUI.Add(aComponent[i].name, aComponent[i]);
						m_dicOriginalUIInfo.Remove(aComponent[i].name);
						AddOriginalUIInfo(aComponent[i]);
					}
				}
			}

			if (IsAnimation(aComponent[i])) { if (!m_dicAnimation.ContainsKey(aComponent[i].name)) { m_dicAnimation.Add(aComponent[i].name, (Animation)aComponent[i]); } }
		}
	}

	/// <summary>
	/// An AudioSource with a new name is stored. Its mute state is then set from the option
	/// control: muted whenever FX sound is off.
	/// </summary>
	void AddAudioSource(Component pComponent)
	{
		if (pComponent.GetType() == typeof(AudioSource))
		{
			if (!m_dicAudioSource.ContainsKey(pComponent.name))
			{
				m_dicAudioSource.Add(pComponent.name, (AudioSource)pComponent);
			}

			COptionControl pCtrl = (COptionControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL);
			SetAudioSourceMute(pComponent.name, !pCtrl.GetFXSoundOn());
		}
	}

	// 버튼 누른시간 체크(터치 연출 및 더블 클릭 체크)
	protected bool AllButtonPressed()
	{
		// True if any registered button was pressed within the last 0.2 seconds. A press at 5.00
		// gives true at Time.time 5.15 and false at 5.25. An empty registry gives false.
		foreach (string strName in m_dicUIButton.Keys)
		{
			if (Time.time < m_dicUIButton[strName].fPressedTime + 0.2f) { return true; }
		}
		return false;
	}

	void AddUIButton(Component pComponent)
	{
		// The first button for a given name is kept; later buttons with the same name are ignored.
		if (pComponent.GetType() == typeof(UIButton) && !m_dicUIButton.ContainsKey(pComponent.name)) { m_dicUIButton.Add(pComponent.name, (UIButton)pComponent); }
	}

	void AddUIJoystick(Component pComponent)
	{
		if (pComponent.GetType() == typeof(UIJoystick) && !m_dicUIJoystick.ContainsKey(pComponent.name)) { m_dicUIJoystick.Add(pComponent.name, (UIJoystick)pComponent); }
	}

	void AddUIScrollView(Component pComponent)
	{
		if (pComponent.GetType() == typeof(UIScrollView) && !m_dicUIScrollView.ContainsKey(pComponent.name)) { m_dicUIScrollView.Add(pComponent.name, (UIScrollView)pComponent); }
	}

	void AddUIReuseScrollView(Component pComponent)
	{
		if (pComponent.GetType() == typeof(UIReuseScrollView) && !m_dicUIReuseScrollView.ContainsKey(pComponent.name))
        {
            m_dicUIReuseScrollView.Add(pComponent.name, (UIReuseScrollView)pComponent);
        }
	}

	/// <summary>
	/// Several triggers may share one name. OnClick and OnPress messages on "Btn_ok" are both
	/// stored, but a second OnClick for that name is dropped.
	/// </summary>
	void AddUIButtonMessage(Component pComponent)
	{
		if (pComponent.GetType() == typeof(UIButtonMessage))
		{
			if (!m_dicUIButtonMessage.ContainsKey(pComponent.name))
			{
				Dictionary<UIButtonMessage.Trigger, UIButtonMessage> dicCategory = new Dictionary<UIButtonMessage.Trigger, UIButtonMessage>();
				m_dicUIButtonMessage.Add(pComponent.name, dicCategory);
			}
			if (!m_dicUIButtonMessage[pComponent.name].ContainsKey(((UIButtonMessage)pComponent).trigger))
			{
				m_dicUIButtonMessage[pComponent.name].Add(((UIButtonMessage)pComponent).trigger, (UIButtonMessage)pComponent);
			}
		}
	}

	public void ClearUI()
	{
		// Keys are copied first because a Dictionary cannot be changed while it is being
		// enumerated. Only references are dropped; the scene objects themselves are not destroyed.
		List<string> lstKey = new List<string>();
		foreach (string key in m_dicUI.Keys)
		{
			lstKey.Add(key);
		}

		for (int i = 0; i < lstKey.Count; i++)
		{
			m_dicUI[lstKey[i]] = null;
			m_dicUI.Remove(lstKey[i]);
		}

		m_dicUI.Clear();
		lstKey.Clear();
		lstKey = null;
	}

	public void ClearAudioSource()
	{
		List<string> lstKey = new List<string>();
		foreach (string key in m_dicAudioSource.Keys)
		{
			lstKey.Add(key);
		}

		for (int i = 0; i < lstKey.Count; i++)
		{
			m_dicAudioSource[lstKey[i]] = null;
			m_dicAudioSource.Remove(lstKey[i]);
		}

		m_dicAudioSource.Clear();
		lstKey.Clear();
		lstKey = null;
	}

	public void ClearUIButton()
	{
		List<string> lstKey = new List<string>();
		foreach (string key in m_dicUIButton.Keys)
		{
			lstKey.Add(key);
		}

		for (int i = 0; i < lstKey.Count; i++)
		{
			m_dicUIButton[lstKey[i]] = null;
			m_dicUIButton.Remove(lstKey[i]);
		}

		m_dicUIButton.Clear();
		lstKey.Clear();
		lstKey = null;
	}

	public void ClearUIJoystick()
	{
		List<string> lstKey = new List<string>();
		foreach (string key in m_dicUIJoystick.Keys)
		{
			lstKey.Add(key);
		}

		for (int i = 0; i < lstKey.Count; i++)
		{
			m_dicUIJoystick[lstKey[i]] = null;
			m_dicUIJoystick.Remove(lstKey[i]);
		}

		m_dicUIJoystick.Clear();
		lstKey.Clear();
		lstKey = null;
	}

	public void ClearUIScrollView()
	{
		List<string> lstKey = new List<string>();
		foreach (string key in m_dicUIScrollView.Keys)
		{
			lstKey.Add(key);
		}

		for (int i = 0; i < lstKey.Count; i++)
		{
			m_dicUIScrollView[lstKey[i]] = null;
			m_dicUIScrollView.Remove(lstKey[i]);
		}

		m_dicUIScrollView.Clear();
		lstKey.Clear();
		lstKey = null;
	}

	public void ClearUIReuseScrollView()
	{
		List<string> lstKey = new List<string>();
		foreach (string key in m_dicUIReuseScrollView.Keys)
		{
			lstKey.Add(key);
		}

		for (int i = 0; i < lstKey.Count; i++)
		{
			m_dicUIReuseScrollView[lstKey[i]] = null;
			m_dicUIReuseScrollView.Remove(lstKey[i]);
		}

		m_dicUIReuseScrollView.Clear();
		lstKey.Clear();
		lstKey = null;
	}

	public void ClearUIButtonMessage()
	{
		List<string> lstKey = new List<string>();
		foreach (string key in m_dicUIButtonMessage.Keys)
		{
			lstKey.Add(key);
		}

		for (int i = 0; i < lstKey.Count; i++)
		{
			m_dicUIButtonMessage[lstKey[i]] = null;
			m_dicUIButtonMessage.Remove(lstKey[i]);
		}

		m_dicUIButtonMessage.Clear();
		lstKey.Clear();
		lstKey = null;
	}

	public void ClearAnimation()
	{
		List<string> lstKey = new List<string>();
		foreach (string key in m_dicAnimation.Keys)
		{
			lstKey.Add(key);
		}

		for (int i = 0; i < lstKey.Count; i++)
		{
			m_dicAnimation[lstKey[i]] = null;
			m_dicAnimation.Remove(lstKey[i]);
		}

		m_dicAnimation.Clear();
		lstKey.Clear();
		lstKey = null;
	}

	public void ClearActiveUI()
	{
		List<string> lstKey = new List<string>();
		foreach (string key in m_dicActiveUI.Keys)
		{
			lstKey.Add(key);
		}

		for (int i = 0; i < lstKey.Count; i++)
		{
			m_dicActiveUI[lstKey[i]] = null;
			m_dicActiveUI.Remove(lstKey[i]);
		}

		m_dicActiveUI.Clear();
		lstKey.Clear();
		lstKey = null;

		// The companion list is emptied along with the dictionary, so the active-UI pair is left
		// fully empty.
		for (int i = 0; i < m_lstDeleteActiveUI.Count; i++) { m_lstDeleteActiveUI[i] = null; }
		m_lstDeleteActiveUI.Clear();
	}

	/// <summary>
	/// Clears the rotating, moving, impact and fade registries. The dictionaries stay allocated
	/// until baseOnDestroy nulls them.
	/// </summary>
	public void ClearUIEffect()
	{
		ClearRotatingUI();
		ClearMovingUI();
		ClearImpactUI();
		ClearFadeUI();
	}

	// 채팅 윈도우
	void LoadChatWindow()
	{
		// If the prefab cannot be loaded, the scene continues without a chat window and none of
		// the wiring below runs.
		UnityEngine.Object pObj = ResourceSwitcher.Load("Prefabs/UI/ChatWindow");
		if (pObj == null) { return; }

		GameObject goParent = (GameObject)Instantiate(pObj);
		if (goParent == null) { return; }

		// Registers the "Anchor" subtree of the new instance so that the names used below can be
		// looked up.
		AddDynamicUI(goParent.transform, "Anchor", string.Empty);

		// The chat system starts hidden.
		ActiveUI("ChatSystem", false, true);
		// Routes the chat button's OnClick to this CUI, and the next line names EH_btn_Chat as the
		// handler it calls.
		EditButtonLinkScript("Btt_chat", this, UIButtonMessage.Trigger.OnClick);
		EditButtonLinkFunction("Btt_chat", "EH_btn_Chat", UIButtonMessage.Trigger.OnClick);
	}
}

/*
 * Gives the screen base by-name access to its registered UI: components are found in m_dicUI by
 * object name, and most edits do nothing when the name is not registered. AddDynamicUI and
 * RemoveDynamicUI keep the registries in step with UI created and destroyed at run time, and the
 * popup list built on them closes popups newest first. Delayed shows, counting labels and impacts
 * are only queued by their callers and take effect when UpdateUI runs, so UpdateUI must run every
 * frame. Language labels remember their text code the first time they are seen, so they can be
 * relabeled when the language changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

/// <summary>
/// The rest of the screen base: lookups and edits of the registered UI by name, dynamic UI and
/// popups, languages, audio and the device callbacks.
/// </summary>
public partial class CUI
{
	/// <summary>
	/// Holds each label's text code, read from the label's own text on first sight. Later relabels
	/// use this stored code because the text itself has been replaced by then.
	/// </summary>
	Dictionary<UILabel, int> m_dicLanguageLabel = new Dictionary<UILabel, int>();
	/// <summary>
	/// The key is the UI name with the trigger's enum name appended, so one UI can hold a different
	/// value for each trigger.
	/// </summary>
	Dictionary<string, object> m_dicUIData = new Dictionary<string, object>();
	Dictionary<string, float> m_dicUIPosZ = new Dictionary<string, float>();
	/// <summary>
	/// Holds the last answer of the device's app check, as delivered to onCheckApp; it stays empty
	/// until the device answers.
	/// </summary>
	string m_strCheckApp = string.Empty;

	public string strThisScene
	{
		get { return m_strThisScene; }
	}

	// UI 타입 체크: bare transforms and the NGUI widgets are registered by name.
	bool IsUIType(Component pComponent)
	{
		// The Transform test is an exact type match, so Transform subclasses are not registered as
		// bare transforms. Widgets and checkboxes count together with their subclasses.
		return pComponent.GetType() == typeof(Transform) || pComponent is UIWidget || pComponent is UICheckbox;
	}

	bool IsAnimation(Component pComponent)
	{
		return pComponent.GetType() == typeof(Animation);
	}

	void AddOriginalUIInfo(Component pComponent)
	{
		COriginalUIInfo pInfo = new COriginalUIInfo();
		pInfo.v3Position = pComponent.transform.localPosition;
		pInfo.v3Scale = pComponent.transform.localScale;
		// The info is keyed by name, so a later object with the same name overwrites the saved
		// position and scale of an earlier one.
		m_dicOriginalUIInfo[pComponent.name] = pInfo;
	}

	void InitUIPosZ(ref Dictionary<string, float> dicPosZ, Component pComponent)
	{
		// The z is written both to the caller's dictionary and to this screen's own m_dicUIPosZ.
		dicPosZ[pComponent.name] = pComponent.transform.localPosition.z;
		m_dicUIPosZ[pComponent.name] = pComponent.transform.localPosition.z;
	}

	public Component GetUI(string strName)
	{
		// An unregistered name gives null instead of throwing; nearly every edit below relies on
		// this and skips the change.
		if (m_dicUI.ContainsKey(strName)) { return m_dicUI[strName]; }
		return null;
	}

	T GetUIComponent<T>(string strName) where T : Component
	{
		Component pComponent = GetUI(strName);
		if (pComponent == null) { return null; }
		// The component is looked up on the registered object's GameObject, so a label registered
		// only as a bare Transform entry is still found.
		return pComponent.GetComponent<T>();
	}

	// 언어별 텍스트: a label whose text is a text code shows that text in the current language.
	void EditLanguageText(Component pComponent)
	{
		UILabel pLabel = pComponent as UILabel;
		if (pLabel == null) { return; }

		int iCode;
		// Only a label whose whole text parses as an int counts as a language label: for example,
		// "1024" does, while "Lv 3" stays plain text. The code is stored only on first sight,
		// because afterwards the label holds the translated string.
		if (!m_dicLanguageLabel.ContainsKey(pLabel) && int.TryParse(pLabel.text, out iCode))
		{
			m_dicLanguageLabel.Add(pLabel, iCode);
		}
		if (m_dicLanguageLabel.ContainsKey(pLabel))
		{
			CLanguageControl pLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
			pLabel.text = pLangControl.GetText(m_dicLanguageLabel[pLabel]);
		}
	}

	/// <summary>
	/// Relabels every language label of the screen after the language changed.
	/// </summary>
	public void EditLanguageText()
	{
		// Destroyed labels compare equal to null in Unity, so they are skipped rather than
		// touched.
		foreach (UILabel pLabel in new List<UILabel>(m_dicLanguageLabel.Keys))
		{
			if (pLabel != null) { EditLanguageText(pLabel); }
		}
	}

	public void EditUILabelText(string strName, string strText)
	{
		UILabel pLabel = GetUIComponent<UILabel>(strName);
		if (pLabel != null) { pLabel.text = strText; }
	}

	public void EditUISprite(string strName, string strSpriteName)
	{
		UISprite pSprite = GetUIComponent<UISprite>(strName);
		if (pSprite != null) { pSprite.spriteName = strSpriteName; }
	}

	public void EditUITexture(string strName, Texture2D pTexture)
	{
		UITexture pTextureUI = GetUIComponent<UITexture>(strName);
		if (pTextureUI != null) { pTextureUI.mainTexture = pTexture; }
	}

	/// <summary>
	/// Shows or hides the named UI; with fDelay the change waits that many seconds.
	/// </summary>
	public void ActiveUI(string strName, bool bActive, bool bImmediately, float fDelay = 0f)
	{
		// A delayed change is only queued, one per name, so a later delayed call for the same name
		// replaces the pending one. An immediate call does not cancel a pending change, which
		// still applies when UpdateUI reaches its time.
		if (fDelay > 0f)
		{
			CActiveUI pActiveUI = new CActiveUI();
			pActiveUI.bActive = bActive;
			pActiveUI.fActiveTime = Time.time + fDelay;
			m_dicActiveUI[strName] = pActiveUI;
			return;
		}
		Component pComponent = GetUI(strName);
		if (pComponent != null) { pComponent.gameObject.SetActive(bActive); }
	}

	public Vector3 GetLocalPosition(string strName)
	{
		Component pComponent = GetUI(strName);
		// An unknown name gives Vector3.zero, which cannot be told apart from a UI that really
		// sits at the origin.
		if (pComponent == null) { return Vector3.zero; }
		return pComponent.transform.localPosition;
	}

	public void SetLocalPosition(string strName, Vector3 v3Position, Transform tfParent)
	{
		Component pComponent = GetUI(strName);
		if (pComponent == null) { return; }
		// The UI is reparented before its position is set, so v3Position is read in the new
		// parent's space.
		if (tfParent != null) { pComponent.transform.parent = tfParent; }
		pComponent.transform.localPosition = v3Position;
	}

	public bool GetUICheckbox(string strName)
	{
		UICheckbox pCheckbox = GetUIComponent<UICheckbox>(strName);
		// An unknown name, or a UI without a checkbox, reads as unchecked.
		return pCheckbox != null && pCheckbox.isChecked;
	}

	public void SetUICheckbox(string strName, bool bChecked)
	{
		UICheckbox pCheckbox = GetUIComponent<UICheckbox>(strName);
		if (pCheckbox != null) { pCheckbox.isChecked = bChecked; }
	}

	public void SetUICheckboxTweenTime(string strName, float fTime)
	{
		UICheckbox pCheckbox = GetUIComponent<UICheckbox>(strName);
		if (pCheckbox != null) { pCheckbox.duration = fTime; }
	}

	// 버튼 메시지 연결
	public void EditButtonLinkScript(string strName, MonoBehaviour pTarget, UIButtonMessage.Trigger eTrigger)
	{
		if (m_dicUIButtonMessage.ContainsKey(strName) && m_dicUIButtonMessage[strName].ContainsKey(eTrigger))
		{
			// Only a message registered under this exact name and trigger is rewired. A null
			// target clears that message's target.
			m_dicUIButtonMessage[strName][eTrigger].target = pTarget == null ? null : pTarget.gameObject;
		}
	}

	public void EditButtonLinkFunction(string strName, string strFunction, UIButtonMessage.Trigger eTrigger)
	{
		if (m_dicUIButtonMessage.ContainsKey(strName) && m_dicUIButtonMessage[strName].ContainsKey(eTrigger))
		{
			m_dicUIButtonMessage[strName][eTrigger].functionName = strFunction;
		}
	}

	public void SetUIData(string strName, object pData, UIButtonMessage.Trigger eTrigger)
	{
		// For example, name "btn_ok" and a given trigger are stored under "btn_ok" followed by
		// that trigger's enum name.
		m_dicUIData[strName + eTrigger] = pData;
	}

	public object GetUIData(string strName, UIButtonMessage.Trigger eTrigger)
	{
		object pData;
		// When nothing was stored, TryGetValue leaves pData null, so null is returned.
		m_dicUIData.TryGetValue(strName + eTrigger, out pData);
		return pData;
	}

	/// <summary>
	/// Puts a created UI object under the named parent, adds the suffix to its name and its
	/// children's, and registers its components as InitUI does.
	/// </summary>
	public void AddDynamicUI(Transform tfUI, string strParent, string strSuffix)
	{
		// When strParent is not registered, the UI root becomes the parent instead; with neither,
		// tfUI keeps its current parent.
		Component pParent = GetUI(strParent);
		if (pParent != null) { tfUI.parent = pParent.transform; }
		else if (m_goUIRoot != null) { tfUI.parent = m_goUIRoot.transform; }

		// Every descendant, inactive ones included, is renamed before registration, so the entries
		// below use the suffixed names. For example, suffix "_2" turns "icon" into "icon_2",
		// keeping it apart from an existing "icon".
		foreach (Transform tfChild in tfUI.GetComponentsInChildren<Transform>(true))
		{
			tfChild.name = tfChild.name + strSuffix;
		}

		Component[] aComponent = tfUI.GetComponentsInChildren<Component>(true);
		for (int i = 0; i < aComponent.Length; i++)
		{
			EditLanguageText(aComponent[i]);
			AddAudioSource(aComponent[i]);
			AddUIButton(aComponent[i]);
			AddUIJoystick(aComponent[i]);
			AddUIScrollView(aComponent[i]);
			AddUIButtonMessage(aComponent[i]);
			// A name is taken only when it is free, its entry was destroyed, or it holds just a
			// bare Transform. So a widget replaces a plain transform of the same name, but never
			// another widget.
			if (IsUIType(aComponent[i]) && (!m_dicUI.ContainsKey(aComponent[i].name) || m_dicUI[aComponent[i].name] == null || m_dicUI[aComponent[i].name].GetType() == typeof(Transform)))
			{
				m_dicUI[aComponent[i].name] = aComponent[i];
				AddOriginalUIInfo(aComponent[i]);
			}
			// The first Animation registered under a name stays registered.
			if (IsAnimation(aComponent[i]) && !m_dicAnimation.ContainsKey(aComponent[i].name)) { m_dicAnimation.Add(aComponent[i].name, (Animation)aComponent[i]); }
		}
	}

	/// <summary>
	/// Drops the registrations of an object and its children.
	/// </summary>
	void RemoveDynamicUI(GameObject goUI)
	{
		foreach (Transform tfChild in goUI.GetComponentsInChildren<Transform>(true))
		{
			string strName = tfChild.name;
			// An entry is dropped only when it belongs to this very object or was destroyed, so a
			// same-named UI elsewhere stays registered.
			if (m_dicUI.ContainsKey(strName) && (m_dicUI[strName] == null || m_dicUI[strName].gameObject == tfChild.gameObject)) { m_dicUI.Remove(strName); }
			if (m_dicUIButton.ContainsKey(strName) && m_dicUIButton[strName].gameObject == tfChild.gameObject) { m_dicUIButton.Remove(strName); }
			if (m_dicAudioSource.ContainsKey(strName) && m_dicAudioSource[strName].gameObject == tfChild.gameObject) { m_dicAudioSource.Remove(strName); }
			if (m_dicUIButtonMessage.ContainsKey(strName))
			{
				foreach (UIButtonMessage pMessage in m_dicUIButtonMessage[strName].Values)
				{
					// When any one of the name's messages sits on this object, the whole entry for
					// the name is dropped, all triggers included.
					if (pMessage.gameObject == tfChild.gameObject) { m_dicUIButtonMessage.Remove(strName); break; }
				}
			}
			// Saved position and scale are dropped by name, whatever object they belonged to.
			m_dicOriginalUIInfo.Remove(strName);
		}
	}

	// 팝업
	public void AddPopupUI(string strName, CChildUI.EChildID eChildID)
	{
		cPopupUI pPopupUI = new cPopupUI();
		pPopupUI.strName = strName;
		pPopupUI.eChildID = eChildID;
		// The object is kept, so a popup stacked on a same-named one can still be closed.
		Component pComponent = GetUI(strName);
		if (pComponent != null) { pPopupUI.goPopup = pComponent.gameObject; }
		// The list runs in opening order, so its last element is the newest popup.
		m_lstPopupUI.Add(pPopupUI);
	}

	public bool IsExistPopUIName(string strName)
	{
		foreach (cPopupUI pPopupUI in m_lstPopupUI)
		{
			if (pPopupUI.strName == strName) { return true; }
		}
		return false;
	}

	/// <summary>
	/// Closes the popup opened last, and the child panel that opened it.
	/// </summary>
	public void RemovePopupUI()
	{
		if (m_lstPopupUI.Count == 0) { return; }
		// Closing goes by name, so when two popups share this name, the newest of them is the one
		// closed.
		RemovePopupUI(m_lstPopupUI[m_lstPopupUI.Count - 1].strName);
	}

	public void RemovePopupUI(string strName)
	{
		// The search runs from the newest popup, so of several popups sharing a name only the last
		// opened is closed.
		for (int i = m_lstPopupUI.Count - 1; i >= 0; i--)
		{
			if (m_lstPopupUI[i].strName != strName) { continue; }

			cPopupUI pPopupUI = m_lstPopupUI[i];
			m_lstPopupUI.RemoveAt(i);
			GameObject goPopup = pPopupUI.goPopup;
			// A popup whose object was not found when it opened falls back to whatever the name
			// finds now.
			if (goPopup == null && GetUI(strName) != null) { goPopup = GetUI(strName).gameObject; }
			if (goPopup != null)
			{
				// Registrations are dropped before Destroy, while the object and its children can
				// still be walked by name.
				RemoveDynamicUI(goPopup);
				Destroy(goPopup);
			}
			// The child panel is closed even when no popup object was found.
			DestroyChildUI(pPopupUI.eChildID);
			return;
		}
	}

	public void EH_btn_popup_empty()
	{
		// The name carries the "(Clone)" that Instantiate appends to a prefab copy's name.
		RemovePopupUI("popup_empty(Clone)");
	}

	public void EH_btn_GoShopRing()
	{
		AddChildUI(CChildUI.EChildID.shopRing);
	}

	public void EH_btn_GoEvent()
	{
		AddChildUI(CChildUI.EChildID.eventSpecial);
	}

	void EH_btn_Chat()
	{
		ActiveUI("ChatSystem", true, true);
	}

	// 오디오
	public void SetAudioSourceMute(string strName, bool bMute)
	{
		if (m_dicAudioSource.ContainsKey(strName)) { m_dicAudioSource[strName].mute = bMute; }
		// A same-named source that was not registered follows the name too.
		if (m_goUIRoot == null) { return; }
		foreach (AudioSource pAudioSource in m_goUIRoot.GetComponentsInChildren<AudioSource>(true))
		{
			if (pAudioSource.name == strName) { pAudioSource.mute = bMute; }
		}
	}

	public void SetAllAudioSourceMute(bool bMute)
	{
		// SetAudioSourceMute only changes the sources, never the dictionary, so looping over its
		// keys here is sound.
		foreach (string strName in m_dicAudioSource.Keys)
		{
			SetAudioSourceMute(strName, bMute);
		}
	}

	// 문자열
	public string SbString(params object[] aObject)
	{
		// sb is one builder shared by every call and cleared on each, so a returned string must be
		// taken before the next call.
		sb.Length = 0;
		for (int i = 0; i < aObject.Length; i++)
		{
			// Append(object) writes each value's ToString; a null value adds nothing.
			sb.Append(aObject[i]);
		}
		return sb.ToString();
	}

	public string InsertComma(string strNumber)
	{
		long lNumber;
		if (!long.TryParse(strNumber, out lNumber)) { return strNumber; }
		// For example, "1234567" becomes "1,234,567", with the separator taken from the current
		// culture. Text that is not a whole number within long range, such as "12.5", comes back
		// unchanged.
		return lNumber.ToString("#,0");
	}

	public void ClearTexture2D()
	{
		m_dicTexture2D.Clear();
	}

	public void ClearOriginalUIInfo()
	{
		m_dicOriginalUIInfo.Clear();
	}

	public void ClearUISpriteFillAmount()
	{
		m_dicUISpriteFillAmount.Clear();
		m_lstDeleteUISpriteFillAmount.Clear();
	}

	public void ClearEditUILabelTextNumber()
	{
		m_dicEditUILabelTextNumber.Clear();
		m_lstDeleteEditUILabelTextNumber.Clear();
	}

	public void ClearRotatingUI()
	{
		m_dicRotatingUI.Clear();
		m_lstDeleteRotatingUI.Clear();
	}

	public void ClearMovingUI()
	{
		m_dicMovingUI.Clear();
		m_lstDeleteMovingUI.Clear();
	}

	public void ClearImpactUI()
	{
		m_dicImpactUI.Clear();
		m_lstDeleteImpactUI.Clear();
	}

	public void ClearFadeUI()
	{
		m_dicFadeUI.Clear();
		m_lstDeleteFadeUI.Clear();
	}

	// 디바이스 체크: the device answers through the events InitUI hands it.
	void requestCheckApp()
	{
		// The device answers through onCheckApp, not through a return value.
		AndroidManager.Instance.requestCheckApp(CDefine.APP_PACKAGE_NAME);
	}

	void onCheckApp(string strResult)
	{
		m_strCheckApp = strResult;
	}

	/// <summary>
	/// The device reports its process and system seconds as "process,system".
	/// </summary>
	void onCheckTime(string strResult)
	{
		string[] aTime = strResult.Split(',');
		// A reply without a comma leaves both times unchanged. For example, "120,3600" sets 120
		// and 3600. A field that fails to parse is set to 0 by TryParse.
		if (aTime.Length < 2) { return; }
		int.TryParse(aTime[0], out m_iOnCheckTimeProcessTime);
		int.TryParse(aTime[1], out m_iOnCheckTimeSystemTime);
	}

	void onCheckNetworkStateFile(string strResult)
	{
		CDefine.DebugLog("network state : " + strResult);
	}

	public void EditUILabelText(string strName, int iTextCode)
	{
		CLanguageControl pLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
		// The text code is resolved once, here, and the label is not registered as a language
		// label, so it will not follow a later language change.
		EditUILabelText(strName, pLangControl.GetText(iTextCode));
	}

	/// <summary>
	/// Whether the named button is held down now.
	/// </summary>
	public bool GetUIButtonPressed(string strName)
	{
		return m_dicUIButton.ContainsKey(strName) && m_dicUIButton[strName].isPressed;
	}

	/// <summary>
	/// After fDelay, the scene is left for strScene (goLoading shows meanwhile); this screen's
	/// scene becomes the previous one.
	/// </summary>
	public IEnumerator LoadScene(string strScene, float fDelay, GameObject goLoading)
	{
		// This is a coroutine, so it must be started with StartCoroutine, as EH_btn_GoMain does.
		yield return new WaitForSeconds(fDelay);
		if (goLoading != null) { goLoading.SetActive(true); }
		// The previous scene is recorded before loading begins.
		CSingleton<CGlobalUI>.Instance.strPrevScene = m_strThisScene;
		// The load operation is kept in the async field, so its progress can be read while this
		// coroutine waits on it.
		async = Application.LoadLevelAsync(strScene);
		yield return async;
	}

	protected CDefine.E_RENDERMODE m_eRenderMode;

	public void EditUISpriteFillAmount(string strName, float fFillAmount)
	{
		UISprite pSprite = GetUIComponent<UISprite>(strName);
		if (pSprite != null) { pSprite.fillAmount = fFillAmount; }
	}

	public void SetUIButtonEnabled(string strName, bool bEnabled, bool bDim)
	{
		UIButton pButton = GetUIComponent<UIButton>(strName);
		if (pButton == null) { return; }
		// With bDim, every widget under the button, inactive ones included, goes to half alpha
		// when disabled and back to full alpha when enabled. Without bDim, alpha is left alone.
		pButton.isEnabled = bEnabled;
		if (!bDim) { return; }
		foreach (UIWidget pWidget in pButton.GetComponentsInChildren<UIWidget>(true))
		{
			pWidget.alpha = bEnabled ? 1f : 0.5f;
		}
	}

	/// <summary>
	/// After fDelay the label counts from iFrom to iTo over fTime seconds.
	/// </summary>
	public void AddEditUILabelTextNumber(string strName, float fDelay, float fTime, int iFrom, int iTo, int iFormat, string strPrefix, string strSuffix)
	{
		CEditUILabelTextNumber pNumber = new CEditUILabelTextNumber();
		pNumber.fStartTime = Time.time + fDelay;
		pNumber.fTime = fTime;
		pNumber.iFrom = iFrom;
		pNumber.iTo = iTo;
		pNumber.iFormat = iFormat;
		pNumber.strPrefix = strPrefix;
		pNumber.strSuffix = strSuffix;
		// Counts are queued by name, so a new count replaces one still running. iFormat 1 adds
		// thousands separators when UpdateUI writes the label.
		m_dicEditUILabelTextNumber[strName] = pNumber;
	}

	public void AddImpactUI(string strName, float fDelay, float fTime, float fPower = 0.5f, ImpactTime eImpactTime = ImpactTime.Once, bool bLoop = false, bool bHide = false)
	{
		Component pComponent = GetUI(strName);
		if (pComponent == null) { return; }
		CImpactUI pImpact = new CImpactUI();
		pImpact.fStartTime = Time.time + fDelay;
		pImpact.fTime = fTime;
		pImpact.fPower = fPower;
		pImpact.eImpactTime = eImpactTime;
		pImpact.bLoop = bLoop;
		pImpact.bHide = bHide;
		// A restarted impact keeps the rest scale and position of the impact it replaces, because
		// the running one has already moved the UI away from them.
		pImpact.v3Scale = m_dicImpactUI.ContainsKey(strName) ? m_dicImpactUI[strName].v3Scale : pComponent.transform.localScale;
		pImpact.v3Position = m_dicImpactUI.ContainsKey(strName) ? m_dicImpactUI[strName].v3Position : pComponent.transform.localPosition;
		m_dicImpactUI[strName] = pImpact;
	}

	/// <summary>
	/// Runs the screen's timed UI: delayed shows and hides, counting labels and impacts.
	/// </summary>
	public void UpdateUI()
	{
		// Keys are copied before the loop because due entries are removed inside it.
		foreach (string strName in new List<string>(m_dicActiveUI.Keys))
		{
			if (Time.time < m_dicActiveUI[strName].fActiveTime) { continue; }
			bool bActive = m_dicActiveUI[strName].bActive;
			m_dicActiveUI.Remove(strName);
			ActiveUI(strName, bActive, true);
		}

		foreach (string strName in new List<string>(m_dicEditUILabelTextNumber.Keys))
		{
			CEditUILabelTextNumber pNumber = m_dicEditUILabelTextNumber[strName];
			if (Time.time < pNumber.fStartTime) { continue; }
			float fRate = pNumber.fTime <= 0f ? 1f : Mathf.Clamp01((Time.time - pNumber.fStartTime) / pNumber.fTime);
			// For example, counting from 0 to 1000 over 2 s, 0.5 s in gives a rate of 0.25 and
			// shows 250. The last frame clamps the rate to 1, so exactly iTo is shown before the
			// entry is removed.
			int iNumber = pNumber.iFrom + Mathf.RoundToInt((pNumber.iTo - pNumber.iFrom) * fRate);
			string strNumber = pNumber.iFormat == 1 ? InsertComma(iNumber.ToString()) : iNumber.ToString();
			EditUILabelText(strName, pNumber.strPrefix + strNumber + pNumber.strSuffix);
			if (fRate >= 1f) { m_dicEditUILabelTextNumber.Remove(strName); }
		}

		foreach (string strName in new List<string>(m_dicImpactUI.Keys))
		{
			CImpactUI pImpact = m_dicImpactUI[strName];
			Component pComponent = GetUI(strName);
			// An impact whose UI is gone is dropped at once.
			if (pComponent == null) { m_dicImpactUI.Remove(strName); continue; }
			if (Time.time < pImpact.fStartTime) { continue; }
			// The rate is left unclamped here so a looping impact can carry its overshoot into the
			// next cycle.
			float fRate = pImpact.fTime <= 0f ? 1f : (Time.time - pImpact.fStartTime) / pImpact.fTime;
			// A looping impact moves its start forward by one period and keeps the overshoot: for
			// example, a rate of 1.2 becomes 0.2.
			if (fRate >= 1f && pImpact.bLoop) { pImpact.fStartTime += pImpact.fTime; fRate -= 1f; }
			// This is one half sine wave: 0 at the start, fPower at the midpoint and 0 at the end.
			// For example, fPower 0.5 gives 1.5 times the scale halfway through.
			float fWave = Mathf.Sin(Mathf.Clamp01(fRate) * Mathf.PI) * pImpact.fPower;
			// UpDown lifts the UI by ten units per unit of wave instead of scaling it; every other
			// ImpactTime scales the UI.
			if (pImpact.eImpactTime == ImpactTime.UpDown) { pComponent.transform.localPosition = pImpact.v3Position + new Vector3(0f, fWave * 10f, 0f); }
			else { pComponent.transform.localScale = pImpact.v3Scale * (1f + fWave); }
			if (fRate < 1f) { continue; }
			// At the end, both the saved scale and the saved position are restored, whichever of
			// them the impact moved.
			pComponent.transform.localScale = pImpact.v3Scale;
			pComponent.transform.localPosition = pImpact.v3Position;
			if (pImpact.bHide) { pComponent.gameObject.SetActive(false); }
			m_dicImpactUI.Remove(strName);
		}
	}

	/// <summary>
	/// Escape closes the popup opened last; false when none was open.
	/// </summary>
	public bool ExistProcessEscape()
	{
		if (m_lstPopupUI.Count == 0) { return false; }
		RemovePopupUI();
		return true;
	}

	/// <summary>
	/// The game going to the background and back: when it went is kept.
	/// </summary>
	protected void OnApplicationPause(bool bPause)
	{
		// Only the moment of pausing is stored, as DateTime ticks of local time; resuming does not
		// touch it.
		if (bPause) { m_lOnCheckTimeStartSystemTick = DateTime.Now.Ticks; }
	}

	/// <summary>
	/// The game starts over, as after a logout: the client is torn down and the main scene loads.
	/// </summary>
	void ReStartGame()
	{
		// The newest popup is closed before the client is torn down.
		RemovePopupUI();
		CSingleton<CClient>.Instance.OnDestroy();
		StartCoroutine(LoadScene(CDefine.strSceneMain, 0f, null));
	}

	public void EH_btn_GoMain()
	{
		StartCoroutine(LoadScene(CDefine.strSceneMain, 0f, null));
	}

	protected void EH_btn_ScreenShot()
	{
		// Instantiate names the copy "popup_ScreenShot(Clone)", which is the name
		// EH_btn_Close_ScreenShotPanel closes by; the empty suffix keeps that name unchanged.
		GameObject goPopup = (GameObject)Instantiate(ResourceSwitcher.Load("Prefabs/UI/popup_ScreenShot"));
		AddDynamicUI(goPopup.transform, "Anchor", string.Empty);
		AddPopupUI(goPopup.name, CChildUI.EChildID.none);
	}

	protected void EH_btn_Close_ScreenShotPanel()
	{
		RemovePopupUI("popup_ScreenShot(Clone)");
	}
}

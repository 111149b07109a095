/*
 * Runs the options popup. Start creates the option set prefab once, links every checkbox and
 * button to handlers on this component by GameObject name, and reads the shared COptionControl
 * state so the matching box in each radio group is checked and the current language flag is shown.
 * A click on a checkbox starts EH_btn_radio, which keeps one box checked per group, and calls
 * EH_btn_option_value, which writes the setting back and saves the account. The language button
 * opens a second popup whose buttons carry an E_LANG value as data and lead through
 * EH_btn_option_lang into that same EH_btn_option_value path. The account buttons chain
 * asynchronous SDK callbacks and web requests, and the two m_PARAM fields carry the user id and
 * access key from BranodorResponseCallLogin into the later join and game-login steps, so those
 * steps depend on that callback having run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every UI lookup goes through the inherited m_CUI by GameObject name string, so renaming a child
/// in the prefabs breaks the matching literal here without any compile error.
/// </summary>
public class CChildOptionUI : CChildUI
{
	/// <summary>
	/// Filled only by BranodorResponseCallLogin when the SDK returns CODE 0; read later by
	/// ResponseLannoraJoin and BranodorGameCallLogin, and null before that callback.
	/// </summary>
	private string m_PARAM_USER_UID;

	/// <summary>
	/// Comes from the same SDK callback as the uid; it is copied into CFileControl only when the
	/// join request returns result code 1.
	/// </summary>
	private string m_PARAM_USER_ACCESS_KEY;

	private void OnDestroy()
	{
	}

	private void Awake()
	{
	}

	private void Start()
	{
		// Instantiates only when GetUI finds no object by this name, so opening options again does
		// not stack a second panel; the name matches because Unity appends "(Clone)" to
		// instantiated objects.
		if (this.m_CUI.GetUI("demong_option_set(Clone)") == null)
		{
			// The asset at this path must be a GameObject; otherwise the as-cast yields null and
			// goOptionSet.transform on the next line throws.
			GameObject goOptionSet = UnityEngine.Object.Instantiate(ResourceSwitcher.Load("Prefabs/demong_ui/demong_option_set")) as GameObject;
			this.m_CUI.AddDynamicUI(goOptionSet.transform, "Anchor", string.Empty);
			// Registered under goOptionSet.name, which is the prefab name plus "(Clone)", the same
			// string checked by GetUI above.
			this.m_CUI.AddPopupUI(goOptionSet.name, CChildUI.EChildID.option);
		}
		// Each button needs two calls, the target script and then the method name invoked on
		// click; close targets m_CUI, every other button targets this component. Both boxes of a
		// pair share one handler, which learns which one was clicked from the GameObject passed as
		// data.
		this.m_CUI.EditButtonLinkScript("Btt_close", this.m_CUI, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("Btt_close", "RemovePopupUI", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("BGM_Checkbox01", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("BGM_Checkbox01", "EH_btn_option_bgm", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("BGM_Checkbox02", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("BGM_Checkbox02", "EH_btn_option_bgm", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("event_Checkbox01", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("event_Checkbox01", "EH_btn_option_event", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("event_Checkbox02", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("event_Checkbox02", "EH_btn_option_event", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("FXS_Checkbox01", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("FXS_Checkbox01", "EH_btn_option_fsx", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("FXS_Checkbox02", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("FXS_Checkbox02", "EH_btn_option_fsx", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("graphic_Checkbox01", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("graphic_Checkbox01", "EH_btn_option_graphic", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("graphic_Checkbox02", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("graphic_Checkbox02", "EH_btn_option_graphic", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("graphic_Checkbox03", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("graphic_Checkbox03", "EH_btn_option_graphic", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("control_Checkbox01", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("control_Checkbox01", "EH_btn_option_control", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("control_Checkbox02", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("control_Checkbox02", "EH_btn_option_control", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("Vibration_Checkbox01", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("Vibration_Checkbox01", "EH_btn_option_vibration", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("Vibration_Checkbox02", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("Vibration_Checkbox02", "EH_btn_option_vibration", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("Btt_langage", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("Btt_langage", "EH_btn_popup_lang", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("Btt_QA", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("Btt_QA", "EH_btn_Lannora_platform", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("Btt_coupon", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("Btt_coupon", "EH_btn_Coupon", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("Btt_google_logout", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("Btt_google_logout", "EH_btn_Logout", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("Btt_guest_logout", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("Btt_guest_logout", "EH_btn_Logout", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript("Btt_restore", this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction("Btt_restore", "EH_btn_RestorePurChases", UIButtonMessage.Trigger.OnClick);
		// The cast assumes the control registered under CI_OPTION_CONTROL is a COptionControl; any
		// other type throws InvalidCastException here.
		COptionControl cOptionControl = (COptionControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL);
		// Start passes the box that matches the stored value and lets EH_btn_radio settle the
		// group after its delay; a graphic value with no case here starts no coroutine and leaves
		// the group as the prefab has it.
		switch (cOptionControl.eGraphic)
		{
		case COptionControl.E_GRAPHIC.GRAPHIC_HIGH:
			base.StartCoroutine(this.EH_btn_radio("graphic_Checkbox01", "graphic_Checkbox0", 3, 0.02f));
			break;
		case COptionControl.E_GRAPHIC.GRAPHIC_NORMAL:
			base.StartCoroutine(this.EH_btn_radio("graphic_Checkbox02", "graphic_Checkbox0", 3, 0.02f));
			break;
		case COptionControl.E_GRAPHIC.GRAPHIC_LOW:
			base.StartCoroutine(this.EH_btn_radio("graphic_Checkbox03", "graphic_Checkbox0", 3, 0.02f));
			break;
		}
		// Two-box groups map the ON value to box 01 and every other value to box 02.
		if (cOptionControl.eSound == COptionControl.E_SOUND.SOUND_ON)
		{
			base.StartCoroutine(this.EH_btn_radio("BGM_Checkbox01", "BGM_Checkbox0", 2, 0.02f));
		}
		else
		{
			base.StartCoroutine(this.EH_btn_radio("BGM_Checkbox02", "BGM_Checkbox0", 2, 0.02f));
		}
		if (cOptionControl.eFx == COptionControl.E_FX.FX_ON)
		{
			base.StartCoroutine(this.EH_btn_radio("FXS_Checkbox01", "FXS_Checkbox0", 2, 0.02f));
		}
		else
		{
			base.StartCoroutine(this.EH_btn_radio("FXS_Checkbox02", "FXS_Checkbox0", 2, 0.02f));
		}
		if (cOptionControl.eAlaram == COptionControl.E_ALARM.ALARM_ON)
		{
			base.StartCoroutine(this.EH_btn_radio("event_Checkbox01", "event_Checkbox0", 2, 0.02f));
		}
		else
		{
			base.StartCoroutine(this.EH_btn_radio("event_Checkbox02", "event_Checkbox0", 2, 0.02f));
		}
		// CONTROL_FIX selects box 01; any other control value selects box 02.
		if (cOptionControl.eControl == COptionControl.E_CONTROL.CONTROL_FIX)
		{
			base.StartCoroutine(this.EH_btn_radio("control_Checkbox01", "control_Checkbox0", 2, 0.02f));
		}
		else
		{
			base.StartCoroutine(this.EH_btn_radio("control_Checkbox02", "control_Checkbox0", 2, 0.02f));
		}
		if (cOptionControl.eVibrate == COptionControl.E_VIBRATE.VIBRATE_ON)
		{
			base.StartCoroutine(this.EH_btn_radio("Vibration_Checkbox01", "Vibration_Checkbox0", 2, 0.02f));
		}
		else
		{
			base.StartCoroutine(this.EH_btn_radio("Vibration_Checkbox02", "Vibration_Checkbox0", 2, 0.02f));
		}
		// These value-to-sprite pairs are repeated in the Lang cases of EH_btn_option_value, so a
		// change to one mapping has to be made in both places; a value missing here leaves the
		// prefab's flag sprite.
		switch (cOptionControl.eLang)
		{
		case COptionControl.E_LANG.LANG_KOR:
			this.m_CUI.EditUISprite("flag", "flag_kor");
			break;
		case COptionControl.E_LANG.LANG_ENG:
			this.m_CUI.EditUISprite("flag", "flag_USA");
			break;
		case COptionControl.E_LANG.LANG_JAP:
			this.m_CUI.EditUISprite("flag", "flag_jpn");
			break;
		case COptionControl.E_LANG.LANG_CHI:
			this.m_CUI.EditUISprite("flag", "flag_CHN");
			break;
		case COptionControl.E_LANG.LANG_THA:
			this.m_CUI.EditUISprite("flag", "flag_tha");
			break;
		case COptionControl.E_LANG.LANG_FRA:
			this.m_CUI.EditUISprite("flag", "flag_fra");
			break;
		case COptionControl.E_LANG.LANG_RUS:
			this.m_CUI.EditUISprite("flag", "comment_box");
			break;
		case COptionControl.E_LANG.LANG_GER:
			this.m_CUI.EditUISprite("flag", "flag_ger");
			break;
		case COptionControl.E_LANG.LANG_IND:
			this.m_CUI.EditUISprite("flag", "flag_indonesia");
			break;
		}
		this.m_CUI.EditUILabelText("txt_version", ResourceSwitcher.GetCurrentVersionName());
		// The google logout button is shown whatever the stored login type is.
		this.m_CUI.ActiveUI("Btt_google_logout", true, true);
		this.SetTextGoogleLogin();
		// All three platform icons are hidden; the label's local x is then set to 0 while its y
		// and z keep the values read back from GetLocalPosition.
		this.m_CUI.ActiveUI("icon_google", false, true);
		this.m_CUI.ActiveUI("icon_gamecenter", false, true);
		this.m_CUI.ActiveUI("icon_gamecircle", false, true);
		Vector3 localPosition = this.m_CUI.GetLocalPosition("Label_login_google");
		localPosition.x = 0f;
		this.m_CUI.SetLocalPosition("Label_login_google", localPosition, null);
	}

	public void SetTextGoogleLogin()
	{
	}

	public override bool Escape()
	{
		return false;
	}

	private void Update()
	{
	}

	/// <summary>
	/// Waits fDelay seconds before reading any state, so it sees the checkboxes as they stand after
	/// the delay, not at click time. Start pairs names like "graphic_Checkbox02" with the header
	/// "graphic_Checkbox0", so a group is the header followed by 1..optionLength. If the passed box
	/// is checked, every other box in the group is unchecked; if no box is left checked, the passed
	/// box is forced back on. Example: BGM group, 02 clicked and now checked, so 01 is cleared and
	/// the count is 1. If 02 ended unchecked and 01 is also off, the count is 0 and 02 is set true
	/// again.
	/// </summary>
	private IEnumerator EH_btn_radio(string objecName, string objectNameHeader, short optionLength, float fDelay)
	{
		yield return new WaitForSeconds(fDelay);
		bool bUIChecked = this.m_CUI.GetUICheckbox(objecName);
		short ssCheckCount = 0;
		// The index runs 1 through optionLength inclusive. With a header ending in "0", a group of
		// ten or more would build names like "..._Checkbox010", so groups stay at nine boxes or
		// fewer.
		for (int i = 1; i <= optionLength; i++)
		{
			string strTempCheckName = this.m_CUI.SbString(new object[]
			{
				objectNameHeader,
				i
			});
			// Only the passed box survives; when the passed box is not checked, nothing is cleared
			// and the count below decides what happens.
			if (bUIChecked && objecName != strTempCheckName)
			{
				this.m_CUI.SetUICheckbox(strTempCheckName, false);
			}
			if (this.m_CUI.GetUICheckbox(strTempCheckName))
			{
				ssCheckCount += 1;
			}
			// Every box in the group gets a 0.2 second tween time, whichever branch ran above.
			this.m_CUI.SetUICheckboxTweenTime(strTempCheckName, 0.2f);
		}
		// A count of zero means the group has no selection, so the passed box is turned on; a
		// group therefore cannot end with every box off through this path.
		if (ssCheckCount == 0)
		{
			this.m_CUI.SetUICheckbox(objecName, true);
		}
		yield break;
	}

	/// <summary>
	/// Maps a checkbox name to one stored setting. Graphic, sound, FX and alarm also call the
	/// control's matching Set method, the Lang cases act only when the language changes, and
	/// control and vibration only set the field. Every path, including a name that matches no case,
	/// ends in SaveAccount, so the account is saved even when nothing changed.
	/// </summary>
	private void EH_btn_option_value(string objectName)
	{
		COptionControl cOptionControl = (COptionControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL);
		switch (objectName)
		{
		case "graphic_Checkbox01":
			cOptionControl.eGraphic = COptionControl.E_GRAPHIC.GRAPHIC_HIGH;
			cOptionControl.SetGraphic();
			break;
		case "graphic_Checkbox02":
			cOptionControl.eGraphic = COptionControl.E_GRAPHIC.GRAPHIC_NORMAL;
			cOptionControl.SetGraphic();
			break;
		case "graphic_Checkbox03":
			cOptionControl.eGraphic = COptionControl.E_GRAPHIC.GRAPHIC_LOW;
			cOptionControl.SetGraphic();
			break;
		case "BGM_Checkbox01":
			cOptionControl.eSound = COptionControl.E_SOUND.SOUND_ON;
			cOptionControl.SetSound();
			break;
		case "BGM_Checkbox02":
			cOptionControl.eSound = COptionControl.E_SOUND.SOUND_OFF;
			cOptionControl.SetSound();
			break;
		case "FXS_Checkbox01":
			cOptionControl.eFx = COptionControl.E_FX.FX_ON;
			// eFx was assigned on the line above, so this case always sends "true"; the FX_OFF
			// case below sends "false". requestSetFX runs before SetFX in both cases.
			AndroidManager.Instance.requestSetFX((cOptionControl.eFx != COptionControl.E_FX.FX_ON) ? "false" : "true");
			cOptionControl.SetFX();
			break;
		case "FXS_Checkbox02":
			cOptionControl.eFx = COptionControl.E_FX.FX_OFF;
			AndroidManager.Instance.requestSetFX((cOptionControl.eFx != COptionControl.E_FX.FX_ON) ? "false" : "true");
			cOptionControl.SetFX();
			break;
		case "event_Checkbox01":
			cOptionControl.eAlaram = COptionControl.E_ALARM.ALARM_ON;
			cOptionControl.SetAlarm();
			break;
		case "event_Checkbox02":
			cOptionControl.eAlaram = COptionControl.E_ALARM.ALARM_OFF;
			cOptionControl.SetAlarm();
			break;
		// The Lang names are reached through EH_btn_option_lang. The guard skips the sprite change
		// and SetLang when that language is already selected, but SaveAccount at the end still
		// runs.
		case "Lang_Checkbox01":
			if (cOptionControl.eLang != COptionControl.E_LANG.LANG_KOR)
			{
				cOptionControl.eLang = COptionControl.E_LANG.LANG_KOR;
				this.m_CUI.EditUISprite("flag", "flag_kor");
				cOptionControl.SetLang();
			}
			break;
		case "Lang_Checkbox02":
			if (cOptionControl.eLang != COptionControl.E_LANG.LANG_ENG)
			{
				cOptionControl.eLang = COptionControl.E_LANG.LANG_ENG;
				this.m_CUI.EditUISprite("flag", "flag_USA");
				cOptionControl.SetLang();
			}
			break;
		case "Lang_Checkbox03":
			if (cOptionControl.eLang != COptionControl.E_LANG.LANG_JAP)
			{
				cOptionControl.eLang = COptionControl.E_LANG.LANG_JAP;
				this.m_CUI.EditUISprite("flag", "flag_jpn");
				cOptionControl.SetLang();
			}
			break;
		case "Lang_Checkbox04":
			if (cOptionControl.eLang != COptionControl.E_LANG.LANG_CHI)
			{
				cOptionControl.eLang = COptionControl.E_LANG.LANG_CHI;
				this.m_CUI.EditUISprite("flag", "flag_CHN");
				cOptionControl.SetLang();
			}
			break;
		case "Lang_Checkbox05":
			if (cOptionControl.eLang != COptionControl.E_LANG.LANG_THA)
			{
				cOptionControl.eLang = COptionControl.E_LANG.LANG_THA;
				this.m_CUI.EditUISprite("flag", "flag_tha");
				cOptionControl.SetLang();
			}
			break;
		case "Lang_Checkbox06":
			if (cOptionControl.eLang != COptionControl.E_LANG.LANG_FRA)
			{
				cOptionControl.eLang = COptionControl.E_LANG.LANG_FRA;
				this.m_CUI.EditUISprite("flag", "flag_fra");
				cOptionControl.SetLang();
			}
			break;
		case "Lang_Checkbox07":
			if (cOptionControl.eLang != COptionControl.E_LANG.LANG_RUS)
			{
				cOptionControl.eLang = COptionControl.E_LANG.LANG_RUS;
				this.m_CUI.EditUISprite("flag", "comment_box");
				cOptionControl.SetLang();
			}
			break;
		case "Lang_Checkbox08":
			if (cOptionControl.eLang != COptionControl.E_LANG.LANG_GER)
			{
				cOptionControl.eLang = COptionControl.E_LANG.LANG_GER;
				this.m_CUI.EditUISprite("flag", "flag_ger");
				cOptionControl.SetLang();
			}
			break;
		case "Lang_Checkbox09":
			if (cOptionControl.eLang != COptionControl.E_LANG.LANG_IND)
			{
				cOptionControl.eLang = COptionControl.E_LANG.LANG_IND;
				this.m_CUI.EditUISprite("flag", "flag_indonesia");
				cOptionControl.SetLang();
			}
			break;
		// Control and vibration have no Set call here; only the stored enum and the save below
		// change.
		case "control_Checkbox01":
			cOptionControl.eControl = COptionControl.E_CONTROL.CONTROL_FIX;
			break;
		case "control_Checkbox02":
			cOptionControl.eControl = COptionControl.E_CONTROL.CONTROL_FREE;
			break;
		case "Vibration_Checkbox01":
			cOptionControl.eVibrate = COptionControl.E_VIBRATE.VIBRATE_ON;
			break;
		case "Vibration_Checkbox02":
			cOptionControl.eVibrate = COptionControl.E_VIBRATE.VIBRATE_OFF;
			break;
		}
		// Runs after every case, so a click on any box in any group writes the account once.
		CSingleton<CFileControl>.Instance.SaveAccount();
	}

	/// <summary>
	/// data must be the clicked GameObject, or the cast throws. The setting is written at once from
	/// the clicked name while the radio step waits its delay. Clicking a box that is already
	/// selected stores the same value again, and the radio step re-checks that box, so the stored
	/// value and the display agree.
	/// </summary>
	private void EH_btn_option_graphic(object data)
	{
		base.StartCoroutine(this.EH_btn_radio(((GameObject)data).name, "graphic_Checkbox0", 3, 0.02f));
		this.EH_btn_option_value(((GameObject)data).name);
	}

	private void EH_btn_option_bgm(object data)
	{
		base.StartCoroutine(this.EH_btn_radio(((GameObject)data).name, "BGM_Checkbox0", 2, 0.02f));
		this.EH_btn_option_value(((GameObject)data).name);
	}

	private void EH_btn_option_fsx(object data)
	{
		base.StartCoroutine(this.EH_btn_radio(((GameObject)data).name, "FXS_Checkbox0", 2, 0.02f));
		this.EH_btn_option_value(((GameObject)data).name);
	}

	private void EH_btn_option_event(object data)
	{
		// This handler and those below use a 0.2 second delay before the group is settled, against
		// 0.02 for graphic, BGM and FX.
		base.StartCoroutine(this.EH_btn_radio(((GameObject)data).name, "event_Checkbox0", 2, 0.2f));
		this.EH_btn_option_value(((GameObject)data).name);
	}

	private void EH_btn_option_battle(object data)
	{
		base.StartCoroutine(this.EH_btn_radio(((GameObject)data).name, "invite_Checkbox0", 2, 0.2f));
		this.EH_btn_option_value(((GameObject)data).name);
	}

	private void EH_btn_option_control(object data)
	{
		base.StartCoroutine(this.EH_btn_radio(((GameObject)data).name, "control_Checkbox0", 2, 0.2f));
		this.EH_btn_option_value(((GameObject)data).name);
	}

	private void EH_btn_option_vibration(object data)
	{
		base.StartCoroutine(this.EH_btn_radio(((GameObject)data).name, "Vibration_Checkbox0", 2, 0.2f));
		this.EH_btn_option_value(((GameObject)data).name);
	}

	/// <summary>
	/// Handles the button linked as "Btt_QA". The none, google, facebook and dornelor login types
	/// open the SDK platform call; guest starts the SDK login, whose callback
	/// BranodorResponseCallLogin begins the join flow. A login type outside these cases does
	/// nothing.
	/// </summary>
	private void EH_btn_Lannora_platform(object data)
	{
		switch (CSingleton<CFileControl>.Instance.eLoginType)
		{
		case CFileControl.e_LoginType.none:
		case CFileControl.e_LoginType.google:
		case CFileControl.e_LoginType.facebook:
		case CFileControl.e_LoginType.dornelor:
			AndroidManager.Instance.BranodorLoginSdk_CallBranodorPlatForm(new Action<string>(this.BranodorResponseCallBranodorPlatForm));
			break;
		case CFileControl.e_LoginType.guest:
			AndroidManager.Instance.BranodorLoginSdk_CallLogin(new Action<string>(this.BranodorResponseCallLogin));
			break;
		}
	}

	private void BranodorResponseCallBranodorPlatForm(string data)
	{
	}

	/// <summary>
	/// int.Parse throws if CODE is not numeric, and a non-zero CODE ends the method with no
	/// message. Account type "2" or "3" sets one first-login flag each, and any other value sets
	/// neither. The uid and key are stored before the MEMBER check, so they are kept even when no
	/// request is sent.
	/// </summary>
	private void BranodorResponseCallLogin(string data)
	{
		SimpleJSON.JSONNode jsonnode = SimpleJSON.JSON.Parse(data);
		int iCode = int.Parse(jsonnode["CODE"].Value);
		if (iCode == 0)
		{
			string strLoginType = jsonnode["PARAM_LOGIN_TYPE"].Value;
			string strUserUid = jsonnode["PARAM_USER_UID"].Value;
			string strAccessKey = jsonnode["PARAM_USER_ACCESS_KEY"].Value;
			string strAccountType = jsonnode["PARAM_USER_ACCOUNT_TYPE"].Value;
			if (strAccountType == "2")
			{
				CSingleton<CClient>.Instance.pUser.pUserInfo.bFirstLoginGoogle = true;
			}
			else if (strAccountType == "3")
			{
				CSingleton<CClient>.Instance.pUser.pUserInfo.bFirstLoginFacebook = true;
			}
			this.m_PARAM_USER_UID = strUserUid;
			this.m_PARAM_USER_ACCESS_KEY = strAccessKey;
			if (strLoginType == "MEMBER")
			{
				// Posts cmd "joinzpt" with the SDK uid and the user's sequence to ACCOUNT_URL, and
				// the reply arrives in ResponseLannoraJoin. The empty popup stays up until that
				// reply closes it, and the LoginUtil chain starts right away without waiting for
				// the join reply.
				WWWForm wwwform = new WWWForm();
				wwwform.AddField("cmd", "joinzpt");
				wwwform.AddField("id", strUserUid);
				wwwform.AddField("userseq", CSingleton<CClient>.Instance.pUser.lUserSeq.ToString());
				CSingletonMono<CWebManager>.newInstance.StartCoroutine(CSingletonMono<CWebManager>.newInstance.Send(CDefine.ACCOUNT_URL, wwwform.data, new Action<string>(this.ResponseLannoraJoin), false, 10600));
				CSingleton<CGlobalUI>.Instance.NGUIPopupSetEmpty(string.Empty, this.m_CUI);
				AndroidManager.Instance.BranodorLoginSdk_CallLoginUtil1(new Action<string>(this.BranodorResponseCallCallLoginUtil1));
			}
		}
	}

	/// <summary>
	/// Closes the waiting popup first. It then scans every child of every top-level element for
	/// iResultCode, and the last one found wins; if none is present the code stays 0 and the
	/// generic failure branch runs. Example: a reply of [[{"iResultCode":"1"}]] gives 1 and commits
	/// the new account.
	/// </summary>
	private void ResponseLannoraJoin(string data)
	{
		this.m_CUI.EH_btn_popup_empty();
		int iResultCode = 0;
		SimpleJSON.JSONNode jsonnode = SimpleJSON.JSON.Parse(data);
		for (int i = 0; i < jsonnode.Count; i++)
		{
			for (int j = 0; j < jsonnode[i].Count; j++)
			{
				if (jsonnode[i][j]["iResultCode"] != null)
				{
					iResultCode = int.Parse(jsonnode[i][j]["iResultCode"]);
				}
			}
		}
		// Code 1 commits the SDK uid and key to CFileControl, marks the account as new, saves it,
		// and sends the game-login request. Code 9 and every other code each show their own
		// message and log out of the SDK.
		if (iResultCode == 1)
		{
			CSingleton<CFileControl>.Instance.strUserID = this.m_PARAM_USER_UID.ToString();
			CSingleton<CFileControl>.Instance.strZptAccessKey = this.m_PARAM_USER_ACCESS_KEY;
			CSingleton<CFileControl>.Instance.eLoginType = CFileControl.e_LoginType.dornelor;
			CSingleton<CFileControl>.Instance.m_bNewAccount = true;
			// Saved before BranodorGameCallLogin runs, so the new login type and key are already
			// written when the second request goes out.
			CSingleton<CFileControl>.Instance.SaveAccount();
			// The login type was just set to dornelor, so this always hides the menu button.
			this.m_CUI.ActiveUI("Btt_dornelor_menu", CSingleton<CFileControl>.Instance.eLoginType == CFileControl.e_LoginType.guest, true);
			this.BranodorGameCallLogin();
		}
		else if (iResultCode == 9)
		{
			CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
			CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk(cLanguageControl.GetText(10010756), null, "RemovePopupUI", this.m_CUI);
			AndroidManager.Instance.BranodorLoginSdk_CallLogout(new Action<string>(this.BranodorResponseCallLogout2));
		}
		else
		{
			CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
			CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk(cLanguageControl.GetText(10006028), null, "RemovePopupUI", this.m_CUI);
			AndroidManager.Instance.BranodorLoginSdk_CallLogout(new Action<string>(this.BranodorResponseCallLogout2));
		}
	}

	/// <summary>
	/// Same form shape as the join request, but cmd "gamezpt" is posted to GAME_URL. The id comes
	/// from m_PARAM_USER_UID, so this is only meaningful after BranodorResponseCallLogin has filled
	/// it.
	/// </summary>
	private void BranodorGameCallLogin()
	{
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("cmd", "gamezpt");
		wwwform.AddField("id", this.m_PARAM_USER_UID);
		wwwform.AddField("userseq", CSingleton<CClient>.Instance.pUser.lUserSeq.ToString());
		CSingletonMono<CWebManager>.newInstance.StartCoroutine(CSingletonMono<CWebManager>.newInstance.Send(CDefine.GAME_URL, wwwform.data, new Action<string>(this.ResponseGameCallLogin), false, 22700));
		CSingleton<CGlobalUI>.Instance.NGUIPopupSetEmpty(string.Empty, this.m_CUI);
	}

	/// <summary>
	/// Uses the same scan as ResponseLannoraJoin, reading iGold from the same entry as iResultCode.
	/// On code 1 the user's gold is replaced by the server value, not added to, and then the main
	/// UI is refreshed and a sound plays; any other code shows the generic error popup.
	/// </summary>
	private void ResponseGameCallLogin(string data)
	{
		this.m_CUI.EH_btn_popup_empty();
		int iResultCode = 0;
		int iGold = 0;
		SimpleJSON.JSONNode jsonnode = SimpleJSON.JSON.Parse(data);
		for (int i = 0; i < jsonnode.Count; i++)
		{
			for (int j = 0; j < jsonnode[i].Count; j++)
			{
				if (jsonnode[i][j]["iResultCode"] != null)
				{
					iResultCode = int.Parse(jsonnode[i][j]["iResultCode"]);
					iGold = int.Parse(jsonnode[i][j]["iGold"]);
				}
			}
		}
		if (iResultCode == 1)
		{
			CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
			CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk(cLanguageControl.GetText(10010757), null, "RemovePopupUI", this.m_CUI);
			CSingleton<CClient>.Instance.pUser.pUserInfo.iGold = iGold;
			CSingleton<CGlobalUI>.Instance.SetMainUI(this.m_CUI);
			CSoundControl cSoundControl = (CSoundControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SOUND_CONTROL);
			cSoundControl.Play("fx_Get_item");
		}
		else
		{
			CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
			CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk(cLanguageControl.GetText(10006028), null, "RemovePopupUI", this.m_CUI);
		}
	}

	private void BranodorResponseCallLogout2(string data)
	{
	}

	/// <summary>
	/// Each step of the LoginUtil chain ignores its data and starts the next SDK call; the chain
	/// ends at step 3's empty callback.
	/// </summary>
	private void BranodorResponseCallCallLoginUtil1(string data)
	{
		AndroidManager.Instance.BranodorLoginSdk_CallLoginUtil2(new Action<string>(this.BranodorResponseCallCallLoginUtil2));
	}

	private void BranodorResponseCallCallLoginUtil2(string data)
	{
		AndroidManager.Instance.BranodorLoginSdk_CallLoginUtil3(new Action<string>(this.BranodorResponseCallCallLoginUtil3));
	}

	private void BranodorResponseCallCallLoginUtil3(string data)
	{
	}

	/// <summary>
	/// The third argument of AddDynamicUI is "_lang", and every later lookup appends the same
	/// suffix. The popup is therefore registered as "demong_Flag_set(Clone)_lang", the literal that
	/// RemovePopupUI and EH_btn_option_lang remove. Each language button is linked to
	/// EH_btn_option_lang and given its E_LANG as data, which that handler reads back.
	/// </summary>
	private void EH_btn_popup_lang()
	{
		GameObject goFlagSet = UnityEngine.Object.Instantiate(ResourceSwitcher.Load("Prefabs/demong_ui/demong_Flag_set")) as GameObject;
		string text = "_lang";
		this.m_CUI.AddDynamicUI(goFlagSet.transform, "Anchor", text);
		this.m_CUI.AddPopupUI(this.m_CUI.SbString(new object[]
		{
			"demong_Flag_set(Clone)",
			text
		}), CChildUI.EChildID.none);
		this.m_CUI.EditButtonLinkScript(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_kor",
			text
		}), this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_kor",
			text
		}), "EH_btn_option_lang", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.SetUIData(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_kor",
			text
		}), COptionControl.E_LANG.LANG_KOR, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_JPN",
			text
		}), this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_JPN",
			text
		}), "EH_btn_option_lang", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.SetUIData(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_JPN",
			text
		}), COptionControl.E_LANG.LANG_JAP, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_USA",
			text
		}), this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_USA",
			text
		}), "EH_btn_option_lang", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.SetUIData(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_USA",
			text
		}), COptionControl.E_LANG.LANG_ENG, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_chi",
			text
		}), this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_chi",
			text
		}), "EH_btn_option_lang", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.SetUIData(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_chi",
			text
		}), COptionControl.E_LANG.LANG_CHI, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_tha",
			text
		}), this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_tha",
			text
		}), "EH_btn_option_lang", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.SetUIData(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_tha",
			text
		}), COptionControl.E_LANG.LANG_THA, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_fra",
			text
		}), this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_fra",
			text
		}), "EH_btn_option_lang", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.SetUIData(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_fra",
			text
		}), COptionControl.E_LANG.LANG_FRA, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_rus",
			text
		}), this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_rus",
			text
		}), "EH_btn_option_lang", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.SetUIData(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_rus",
			text
		}), COptionControl.E_LANG.LANG_RUS, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_ger",
			text
		}), this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_ger",
			text
		}), "EH_btn_option_lang", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.SetUIData(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_ger",
			text
		}), COptionControl.E_LANG.LANG_GER, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkScript(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_inni",
			text
		}), this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_inni",
			text
		}), "EH_btn_option_lang", UIButtonMessage.Trigger.OnClick);
		this.m_CUI.SetUIData(this.m_CUI.SbString(new object[]
		{
			"Btt_langage_inni",
			text
		}), COptionControl.E_LANG.LANG_IND, UIButtonMessage.Trigger.OnClick);
		// This close button targets this component's RemovePopupUI, which removes only the flag
		// popup, not m_CUI's version that Start links for the options panel.
		this.m_CUI.EditButtonLinkScript(this.m_CUI.SbString(new object[]
		{
			"Btt_close",
			text
		}), this, UIButtonMessage.Trigger.OnClick);
		this.m_CUI.EditButtonLinkFunction(this.m_CUI.SbString(new object[]
		{
			"Btt_close",
			text
		}), "RemovePopupUI", UIButtonMessage.Trigger.OnClick);
	}

	/// <summary>
	/// A button with no data returns at once and leaves the popup open. Otherwise the stored boxed
	/// E_LANG is mapped to a Lang_CheckboxNN name, so all language logic stays in
	/// EH_btn_option_value, and the popup closes afterward even when the language did not change. A
	/// value with no case here skips the save but still closes the popup.
	/// </summary>
	private void EH_btn_option_lang(object data)
	{
		if (this.m_CUI.GetUIData(((GameObject)data).name, UIButtonMessage.Trigger.OnClick) == null)
		{
			return;
		}
		COptionControl.E_LANG e_LANG = (COptionControl.E_LANG)this.m_CUI.GetUIData(((GameObject)data).name, UIButtonMessage.Trigger.OnClick);
		switch (e_LANG)
		{
		case COptionControl.E_LANG.LANG_KOR:
			this.EH_btn_option_value("Lang_Checkbox01");
			break;
		case COptionControl.E_LANG.LANG_ENG:
			this.EH_btn_option_value("Lang_Checkbox02");
			break;
		case COptionControl.E_LANG.LANG_JAP:
			this.EH_btn_option_value("Lang_Checkbox03");
			break;
		case COptionControl.E_LANG.LANG_CHI:
			this.EH_btn_option_value("Lang_Checkbox04");
			break;
		case COptionControl.E_LANG.LANG_THA:
			this.EH_btn_option_value("Lang_Checkbox05");
			break;
		case COptionControl.E_LANG.LANG_FRA:
			this.EH_btn_option_value("Lang_Checkbox06");
			break;
		case COptionControl.E_LANG.LANG_RUS:
			this.EH_btn_option_value("Lang_Checkbox07");
			break;
		case COptionControl.E_LANG.LANG_GER:
			this.EH_btn_option_value("Lang_Checkbox08");
			break;
		case COptionControl.E_LANG.LANG_IND:
			this.EH_btn_option_value("Lang_Checkbox09");
			break;
		}
		this.m_CUI.RemovePopupUI("demong_Flag_set(Clone)_lang");
	}

	private void RemovePopupUI()
	{
		this.m_CUI.RemovePopupUI("demong_Flag_set(Clone)_lang");
	}

	/// <summary>
	/// Looks up shop entry 515, and an iIndex of 0 in the result is treated as not found and
	/// returns. The purchase request passes the COUPON enum name as a string along with the entry's
	/// strSkuCodePayRaiz.
	/// </summary>
	private void EH_btn_Coupon()
	{
		int iIndex = 515;
		CShopControl cShopControl = (CShopControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SHOP_CONTROL);
		stShopPrice etc = cShopControl.GetShopEtc(iIndex);
		if (etc.iIndex == 0)
		{
			return;
		}
		CDefine.DebugLog("sShopPrice.iIndex : " + etc.iIndex);
		CDefine.DebugLog("sShopPrice.strSkuCode : " + etc.strSkuCode);
		BillingManager.Instance.requestPayRaiz(BillingManager.e_PayRaiz.COUPON.ToString(), etc.strSkuCodePayRaiz, string.Empty, string.Empty);
	}

	private void EH_btn_CouponInput()
	{
		UnityEngine.Debug.Log("strCoupon");
	}

	private void EH_btn_Logout_GooglePlay()
	{
		CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
		// The OK and cancel targets are method names matched by string; "onLogoutGoogle" here and
		// "onLogout" in EH_btn_Logout refer to the methods below, so renaming either breaks the
		// popup link.
		CSingleton<CGlobalUI>.Instance.NGUIPopupSetOkNo(cLanguageControl.GetText(10006023), null, "onLogoutGoogle", "RemovePopupUI", this, this.m_CUI, this.m_CUI, null);
	}

	private void EH_btn_Logout()
	{
		CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
		CSingleton<CGlobalUI>.Instance.NGUIPopupSetOkNo(cLanguageControl.GetText(10006023), null, "onLogout", "RemovePopupUI", this, this.m_CUI, this.m_CUI, null);
	}

	private void onLogoutGoogle()
	{
	}

	/// <summary>
	/// Closes the confirm popup first. A guest is logged out locally at once; the none, google,
	/// facebook and dornelor types go through the SDK logout and wait for
	/// BranodorResponseCallLogout.
	/// </summary>
	private void onLogout()
	{
		this.m_CUI.RemovePopupUI("popup_set_ok_no(Clone)");
		switch (CSingleton<CFileControl>.Instance.eLoginType)
		{
		case CFileControl.e_LoginType.none:
		case CFileControl.e_LoginType.google:
		case CFileControl.e_LoginType.facebook:
		case CFileControl.e_LoginType.dornelor:
			AndroidManager.Instance.BranodorLoginSdk_CallLogout(new Action<string>(this.BranodorResponseCallLogout));
			break;
		case CFileControl.e_LoginType.guest:
			this.LogoutOK();
			break;
		}
	}

	/// <summary>
	/// On CODE 0 the local state is reset first and then the separate google logout is called with
	/// no callback. Any other code shows the error popup on cLanguageControl.pUI instead of m_CUI.
	/// </summary>
	private void BranodorResponseCallLogout(string data)
	{
		SimpleJSON.JSONNode jsonnode = SimpleJSON.JSON.Parse(data);
		int iCode = int.Parse(jsonnode["CODE"].Value);
		if (iCode == 0)
		{
			this.LogoutOK();
			AndroidManager.Instance.BranodorLoginSdk_CallGoogleLogOut(null);
		}
		else
		{
			CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
			CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk(cLanguageControl.GetText(10006028), null, "RemovePopupUI", cLanguageControl.pUI);
		}
	}

	/// <summary>
	/// The login type is reset to none and saved before bExistSaveData is cleared and AdminReset
	/// runs. The final popup names "kakaoLogout" and "ReStartGame" as its handlers.
	/// </summary>
	private void LogoutOK()
	{
		CSingleton<CFileControl>.Instance.eLoginType = CFileControl.e_LoginType.none;
		CSingleton<CFileControl>.Instance.SaveAccount();
		CSingleton<CFileControl>.Instance.bExistSaveData = false;
		CSingleton<CClient>.Instance.pUser.pUserInfo.AdminReset();
		CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
		CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk(cLanguageControl.GetText(10006024), "kakaoLogout", "ReStartGame", this.m_CUI);
	}

	private void EH_btn_RestorePurChases()
	{
		// A fresh Guid is generated on each click and passed to CheckPurchase.
		BillingManager.Instance.CheckPurchase(Guid.NewGuid());
	}

	/// <summary>
	/// Refreshes the main UI and both currency labels, which are formatted with InsertComma, and
	/// closes the buy popup before showing the result message. 0x203 equals 515, the entry
	/// EH_btn_Coupon buys, so that entry gets its own header text and every other entry gets the
	/// common one.
	/// </summary>
	public void BuyAfterProcess(stShopPrice sShopPrice)
	{
		CSingleton<CGlobalUI>.Instance.SetMainUI(this.m_CUI);
		this.m_CUI.EditUILabelText("shop_gold_count", this.m_CUI.InsertComma(CSingleton<CClient>.Instance.pUser.pUserInfo.iGold.ToString()));
		this.m_CUI.EditUILabelText("shop_ruby_count", this.m_CUI.InsertComma(CSingleton<CClient>.Instance.pUser.pUserInfo.iCash.ToString()));
		this.m_CUI.RemovePopupUI("popup_buy_item_Panel(Clone)");
		CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
		if (sShopPrice.iIndex == 0x203)
		{
			CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk(this.m_CUI.SbString(new object[]
			{
				cLanguageControl.GetText(10010773),
				"\n\n",
				cLanguageControl.GetText(sShopPrice.iCodeName)
			}), 0, "RemovePopupUI", this.m_CUI);
		}
		else
		{
			CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk(this.m_CUI.SbString(new object[]
			{
				cLanguageControl.GetText(10006043),
				"\n\n",
				cLanguageControl.GetText(sShopPrice.iCodeName)
			}), 0, "RemovePopupUI", this.m_CUI);
		}
	}
}

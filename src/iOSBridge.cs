/*
 * A lazily created MonoBehaviour that survives scene loads and brokers account and platform
 * requests to native iOS code. Each public CalliOSFunc method stores the caller's callback in the
 * single _callBack field, and all but one also open the shared loading popup. onLoginResult later
 * closes that popup and hands the result string to whichever callback was stored last. Because
 * there is only one slot, starting a second request before the first result arrives replaces the
 * first callback. Logout also resets login, guest and Facebook state in the shared game data.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class iOSBridge : MonoBehaviour
{
	private bool _initialized;

	/// <summary>
	/// Held statically so every GetInstance call returns the same component.
	/// </summary>
	private static iOSBridge instance;

	private string _msg = string.Empty;

	private Action<string> _callBack;

	[DllImport("__Internal")]
	private static extern void CallLogin(string szQueryUrl, string szSrverListUrl, string szAnnouncementUrl, string szCustomerServiceUrl, int eAccountType, bool bChannelLogin, bool bAppTest);

	[DllImport("__Internal")]
	private static extern void CallLogout();

	[DllImport("__Internal")]
	private static extern void CallBranodorPlatForm();

	[DllImport("__Internal")]
	private static extern void CallGetFacebookFriendList();

	[DllImport("__Internal")]
	private static extern void CallGetUserDetailInfo();

	[DllImport("__Internal")]
	private static extern void CallSetUserDeviceInfo();

	[DllImport("__Internal")]
	private static extern void CallSetUserBasicInfo();

	[DllImport("__Internal")]
	private static extern void CallLoginValidCheck();

	public static iOSBridge GetInstance()
	{
		// Builds a new GameObject carrying the component on first use. It also does so if the
		// earlier object was destroyed, because Unity's overloaded equality treats destroyed
		// objects as null.
		if (iOSBridge.instance == null)
		{
			GameObject goBridge = new GameObject("iOSBridge");
			iOSBridge.instance = goBridge.AddComponent<iOSBridge>();
		}
		return iOSBridge.instance;
	}

	private void Awake()
	{
		// Keeps the bridge alive across scene loads, so a stored callback can still be reached
		// after the scene changes.
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void CalliOSFuncLogin(Action<string> call_back)
	{
		// This is the same popup instance that onLoginResult later dismisses through
		// EH_btn_popup_empty.
		CLanguageControl languageCtrl = (CLanguageControl)CSingleton<CClient>.GetInstance().Control(CControl.EControlID.CI_LANG_CONTROL);
		CSingleton<CGlobalUI>.GetInstance().NGUIPopupSetEmpty(string.Empty, languageCtrl.mLoadingPopup);
		this._callBack = call_back;
	}

	public void CalliOSFuncLogout(Action<string> call_back)
	{
		// Clears the channel-login and guest flags and marks Facebook as uninitialized before the
		// new callback is stored.
		CSingleton<CClient>.GetInstance().mDataCenter.mGameData.mOpenChannelLogin = false;
		CSingleton<CClient>.GetInstance().mDataCenter.mGameData.mIsGuest = false;
		CSingletonMono<FacebookManager>.GetInstance().SetInit(false);
		CLanguageControl languageCtrl = (CLanguageControl)CSingleton<CClient>.GetInstance().Control(CControl.EControlID.CI_LANG_CONTROL);
		CSingleton<CGlobalUI>.GetInstance().NGUIPopupSetEmpty(string.Empty, languageCtrl.mLoadingPopup);
		this._callBack = call_back;
		// Only when a switch flag is set are both flags cleared and the account saved; when
		// neither is set, nothing is persisted here.
		if (CSingleton<CClient>.GetInstance().mDataCenter.mGameData.mSwitchChannelLogin || CSingleton<CClient>.GetInstance().mDataCenter.mGameData.mSwitchIsGuset)
		{
			CSingleton<CClient>.GetInstance().mDataCenter.mGameData.mSwitchChannelLogin = false;
			CSingleton<CClient>.GetInstance().mDataCenter.mGameData.mSwitchIsGuset = false;
			CSingleton<CFileControl>.GetInstance().SaveAccount();
		}
	}

	public void CalliOSFuncBranodorPlatForm(Action<string> call_back)
	{
		// Unlike the other requests, this one shows no loading popup.
		this._callBack = call_back;
	}

	public void CalliOSFuncGetFacebookFriendList(Action<string> call_back)
	{
		CLanguageControl languageCtrl = (CLanguageControl)CSingleton<CClient>.GetInstance().Control(CControl.EControlID.CI_LANG_CONTROL);
		CSingleton<CGlobalUI>.GetInstance().NGUIPopupSetEmpty(string.Empty, languageCtrl.mLoadingPopup);
		this._callBack = call_back;
	}

	public void CalliOSFuncGetUserDetailInfo(Action<string> call_back)
	{
		CLanguageControl languageCtrl = (CLanguageControl)CSingleton<CClient>.GetInstance().Control(CControl.EControlID.CI_LANG_CONTROL);
		CSingleton<CGlobalUI>.GetInstance().NGUIPopupSetEmpty(string.Empty, languageCtrl.mLoadingPopup);
		this._callBack = call_back;
	}

	public void CalliOSFuncSetUserDeviceInfo(Action<string> call_back)
	{
		CLanguageControl languageCtrl = (CLanguageControl)CSingleton<CClient>.GetInstance().Control(CControl.EControlID.CI_LANG_CONTROL);
		CSingleton<CGlobalUI>.GetInstance().NGUIPopupSetEmpty(string.Empty, languageCtrl.mLoadingPopup);
		this._callBack = call_back;
	}

	public void CalliOSFuncSetUserBasicInfo(Action<string> call_back)
	{
		CLanguageControl languageCtrl = (CLanguageControl)CSingleton<CClient>.GetInstance().Control(CControl.EControlID.CI_LANG_CONTROL);
		CSingleton<CGlobalUI>.GetInstance().NGUIPopupSetEmpty(string.Empty, languageCtrl.mLoadingPopup);
		this._callBack = call_back;
	}

	public void CalliOSFuncLoginValidCheck(Action<string> call_back)
	{
		CLanguageControl languageCtrl = (CLanguageControl)CSingleton<CClient>.GetInstance().Control(CControl.EControlID.CI_LANG_CONTROL);
		CSingleton<CGlobalUI>.GetInstance().NGUIPopupSetEmpty(string.Empty, languageCtrl.mLoadingPopup);
		this._callBack = call_back;
	}

	/// <summary>
	/// Closes the loading popup first, then forwards the raw result. If no callback was ever
	/// stored, the result is only kept in _msg.
	/// </summary>
	public void onLoginResult(string result)
	{
		CLanguageControl languageCtrl = (CLanguageControl)CSingleton<CClient>.GetInstance().Control(CControl.EControlID.CI_LANG_CONTROL);
		languageCtrl.mLoadingPopup.EH_btn_popup_empty();
		this._msg = "Result of Login request = " + result;
		if (this._callBack != null)
		{
			this._callBack(result);
		}
	}
}

/*
 * Holds the player's option settings and applies them to Unity and to other controls on demand.
 * The settings include sound, effects, language, graphics, alarm, message, control, vibration,
 * push receipt, volumes and flags. Most properties only store a value; a separate Set method must
 * then run to push it out: SetGraphic to QualitySettings, SetSound and SetFX to the sound control,
 * SetLang to the language control. Device callbacks for earphone and ringer state arrive through
 * SetEarphone and SetRingerMode, which reapply mute. GetSelectVideoAds chooses an ad provider and
 * saves the account when that choice changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class COptionControl : CControl
{
    public enum E_VIBRATE {
        VIBRATE_ON = 0,
        VIBRATE_OFF,
    };
    //음소거 방식의 온 오프
    public enum E_SOUND
	{
		/// <summary>
		/// SOUND_ON is 0, so an unset E_SOUND field starts on; MAX_SOUND is an end marker, and
		/// GetBGMSoundOn treats it as off.
		/// </summary>
		SOUND_ON = 0,
		SOUND_OFF,
		MAX_SOUND,
	};
    
    //그래픽 퀄리티 방식의 온 오프
    public enum E_FX
    {
        FX_ON = 0,
        FX_OFF,
        MAX_FX,
    };

    public enum E_ALARM {
        ALARM_ON = 0,
        ALARM_OFF,
        MAX_ALARM
    };

    public enum E_LANG
    {
        LANG_ENG = 0,
        LANG_KOR = 1,
        LANG_JAP = 2,
        LANG_CHI = 3,
        LANG_THA = 4,
        LANG_FRA = 5,
        LANG_RUS = 6,
        LANG_GER = 7,
        LANG_IND = 8,
    };

    public enum E_GRAPHIC
    {
        GRAPHIC_HIGH = 0,
        GRAPHIC_NORMAL = 1,
        GRAPHIC_LOW = 2,
    }

    public enum E_MESSAGE
    {
        MESSAGE_ON=0,
        MESSAGE_OFF,
        MAX_MESSAGE,
    }

    public enum E_CONTROL
    {
        CONTROL_FIX,
        CONTROL_FREE,
    };

	public enum E_GCM
	{
		GCM_ON,
		GCM_OFF,
	};
    /// <summary>
    /// total shares the value 1 with unityAds and acts as the count of real providers that
    /// GetSelectVideoAds loops over; none (0) means no provider is ready.
    /// </summary>
    public enum e_SelectVideoAds
    {
        none = 0,
        unityAds = 1,
        total = 1,
    }

    /// <summary>
    /// Fields without an initializer start at their enum's 0 member, which is the ON member here,
    /// so m_eSound, m_eEarphone, m_eRingerMode, m_eFx, m_eAlarm and m_eMessage all begin on.
    /// </summary>
    E_SOUND m_eSound;
    E_SOUND m_eEarphone;
    E_SOUND m_eRingerMode;
    E_FX    m_eFx;
    E_ALARM m_eAlarm;
    /// <summary>
    /// The language enum and code start as a matching pair (Korean, "ko"); the eLang setter keeps
    /// them in step only once the language table has loaded.
    /// </summary>
    E_LANG      m_eLang = E_LANG.LANG_KOR;
    E_GRAPHIC   m_eGraphic = E_GRAPHIC.GRAPHIC_NORMAL;
    E_MESSAGE   m_eMessage;
    E_CONTROL   m_eControl = E_CONTROL.CONTROL_FREE;
    E_VIBRATE   m_eVibrate = E_VIBRATE.VIBRATE_OFF;
    E_GCM       m_eGcmReceive = E_GCM.GCM_OFF;

    string m_strLanguageCode = "ko";

    float m_fBGMVolume   = 0.5f;
    float m_fFXVolume    = 1.0f;
    float m_fENVVolume   = 0.5f;
    float m_fBroadCastVolume = 0.5f;

    /// <summary>
    /// Each flag is set to true when its device callback arrives, even with an empty message;
    /// GetResponseEarphoneANDRingerMode reports true only after both callbacks have arrived.
    /// </summary>
    bool  m_bResponseEarphone;
    bool  m_bResponseRingerMode;

    bool  m_bAccountTerm = false;
    bool  m_bDefaultLanguage = false;
    bool  m_bRefreshHunterRank = false;

    bool  m_bShowAttentionPanel = false;
	bool  m_bCloudAutoSave;

    /// <summary>
    /// The last provider chosen by GetSelectVideoAds, compared against each new choice to decide
    /// whether the account needs saving.
    /// </summary>
    e_SelectVideoAds m_eSelectVideoAds;

    public COptionControl(EControlID eControlID, float fUpdateTime)
        : base(eControlID, fUpdateTime)
    {

    }

    public override void OnDestroy()
    {
    }

    public override void Init()
    {
      
    }

    /// <summary>
    /// As an iterator, nothing runs until the caller enumerates it. It returns at once if the
    /// control is already marked complete, so a second call does no work; otherwise it runs
    /// TryLoadFromFile and marks completion without loading anything of its own.
    /// </summary>
    public override IEnumerator LoadFromFile()
    {
        if (GetLoadFromFileComplete())
            yield break;

        TryLoadFromFile();

        LoadFromFileComplete();
    }

    public override void Update()
    {

    }
    public void InitVolume()
    {
    }

    /// <summary>
    /// Refreshes the option panel labels from m_eSound and m_eMessage by writing the on or off text
    /// into each label. Nothing is written when pUI is null or when a value is its MAX marker.
    /// </summary>
    public void SetOption()
	{
        switch(m_eSound)
        {
            case E_SOUND.SOUND_ON:
                {
                    if(pUI!=null)
                    {
                        pUI.EditUILabelText("txt_sound", "켜짐");
                    }
                }
                break;
            case E_SOUND.SOUND_OFF:
                {
                    if (pUI != null)
                    {
                        pUI.EditUILabelText("txt_sound", "꺼짐");
                    }
                }
                break;
        }

        switch (m_eMessage)
        {
            case E_MESSAGE.MESSAGE_ON:
                {
                    if (pUI != null)
                    {
                        pUI.EditUILabelText("txt_message", "켜짐");
                    }
                }
                break;
            case E_MESSAGE.MESSAGE_OFF:
                {
                    if (pUI != null)
                    {
                        pUI.EditUILabelText("txt_message", "꺼짐");
                    }
                }
                break;
        }
	}
	/// <summary>
	/// Applies the stored graphic tier to Unity. SetQualityLevel runs first in each case because
	/// switching the level loads that level's preset values. The property assignments after it
	/// override the preset, and reversing the order would discard them.
	/// </summary>
	public void SetGraphic()
	{
		switch(m_eGraphic)
		{
		// High and normal set identical values and differ only in fog, which is on for high.
		case E_GRAPHIC.GRAPHIC_HIGH:

			QualitySettings.SetQualityLevel ((int)(QualityLevel.Good));

			QualitySettings.pixelLightCount = 1;
			QualitySettings.masterTextureLimit = 0;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			QualitySettings.antiAliasing = 0;
			QualitySettings.softVegetation = false;
			QualitySettings.shadowProjection = ShadowProjection.StableFit;
			QualitySettings.shadowCascades = 0;
			QualitySettings.shadowDistance = 0.0f;
			QualitySettings.blendWeights = BlendWeights.FourBones;
			QualitySettings.vSyncCount = 0;
			QualitySettings.lodBias = 1.0f;
			QualitySettings.maximumLODLevel = 0;
			QualitySettings.particleRaycastBudget = 256;
			RenderSettings.fog       = true;

			break;
		case E_GRAPHIC.GRAPHIC_NORMAL:

			QualitySettings.SetQualityLevel ((int)(QualityLevel.Good));

			QualitySettings.pixelLightCount = 1;
			QualitySettings.masterTextureLimit = 0;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			QualitySettings.antiAliasing = 0;
			QualitySettings.softVegetation = false;
			QualitySettings.shadowProjection = ShadowProjection.StableFit;
			QualitySettings.shadowCascades = 0;
			QualitySettings.shadowDistance = 0.0f;
			QualitySettings.blendWeights = BlendWeights.FourBones;
			QualitySettings.vSyncCount = 0;
			QualitySettings.lodBias = 1.0f;
			QualitySettings.maximumLODLevel = 0;
			QualitySettings.particleRaycastBudget = 256;
			RenderSettings.fog       = false;
			break;
		// Low starts from the Fastest preset and halves texture resolution through
		// masterTextureLimit 1. It also turns off anisotropic filtering, uses CloseFit shadow
		// projection and halves the particle raycast budget to 128.
		case E_GRAPHIC.GRAPHIC_LOW:

			QualitySettings.SetQualityLevel ((int)(QualityLevel.Fastest));
			
			QualitySettings.pixelLightCount = 1;
			QualitySettings.masterTextureLimit = 1;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			QualitySettings.antiAliasing = 0;
			QualitySettings.softVegetation = false;
			QualitySettings.shadowProjection = ShadowProjection.CloseFit;
			QualitySettings.shadowCascades = 0;
			QualitySettings.shadowDistance = 0.0f;
			QualitySettings.blendWeights = BlendWeights.FourBones;
			QualitySettings.vSyncCount = 0;
			QualitySettings.lodBias = 1.0f;
			QualitySettings.maximumLODLevel = 0;
			QualitySettings.particleRaycastBudget = 128;
			RenderSettings.fog       = false;

            break;
        }
	}
	/// <summary>
	/// Mutes background music whenever m_eSound is not SOUND_ON; the sound control is fetched from
	/// the client on each call.
	/// </summary>
	public void SetSound()
	{
		CSoundControl pSoundControl = (CSoundControl)CSingleton<CClient>.Instance.Control(EControlID.CI_SOUND_CONTROL);
		pSoundControl.BGMMute(!GetBGMSoundOn());
	}
	/// <summary>
	/// Mutes effects in the sound control, driven by m_eFx rather than m_eSound. When an option UI
	/// is attached, every audio source it holds is muted as well.
	/// </summary>
	public void SetFX()
	{
		CSoundControl pSoundControl = (CSoundControl)CSingleton<CClient>.Instance.Control(EControlID.CI_SOUND_CONTROL);
		pSoundControl.FXMute(!GetFXSoundOn());

        if (pUI != null)
        {
            pUI.SetAllAudioSourceMute(!GetFXSoundOn());
        }
    }

    /// <summary>
    /// Handles the native earphone callback. The response flag is set before the empty check, so
    /// the callback counts as received even with no data. Only the exact, case-sensitive text YES
    /// turns the state on; any other non-empty text, such as "yes" or "NO", turns it off. Both
    /// paths then reapply music and effect mute.
    /// </summary>
    public void SetEarphone(string strMessage)
    {
        m_bResponseEarphone = true;

        if (string.IsNullOrEmpty(strMessage))
        {
            return;
        }

        if (strMessage == "YES")
		{
            m_eEarphone = E_SOUND.SOUND_ON;
        }
        else
        {
			m_eEarphone = E_SOUND.SOUND_OFF;
		}
        SetSound();
        SetFX();
    }
    /// <summary>
    /// Follows the same pattern as SetEarphone for the ringer mode callback, storing the result in
    /// m_eRingerMode and setting its own response flag.
    /// </summary>
    public void SetRingerMode(string strMessage)
    {
        m_bResponseRingerMode = true;

        if (string.IsNullOrEmpty(strMessage))
        {
            return;
        }

        if (strMessage == "YES")
        {
            m_eRingerMode = E_SOUND.SOUND_ON;
        }
        else
        {
            m_eRingerMode = E_SOUND.SOUND_OFF;
        }
        SetSound();
        SetFX();
    }
    /// <summary>
    /// Pushes the stored language and code to the language control. If a UI is attached, it then
    /// reloads that UI's text and registers it again as the main UI.
    /// </summary>
    public void SetLang()
    {
        CLanguageControl pLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
        pLangControl.SetDefaultLang(m_eLang, m_strLanguageCode);
        if (pUI != null)
        {
            pUI.EditLanguageText();
            CSingleton<CGlobalUI>.Instance.SetMainUI(pUI);
        }
    }
    /// <summary>
    /// Cycles the message setting one step: MESSAGE_ON (0) becomes MESSAGE_OFF (1), and MESSAGE_OFF
    /// becomes 2, which is MAX_MESSAGE and wraps back to MESSAGE_ON. Only the field changes;
    /// SetOption must run to update the label.
    /// </summary>
    public void SetMessage()
    {
        m_eMessage = (E_MESSAGE)((int)m_eMessage + 1);
        if (m_eMessage == E_MESSAGE.MAX_MESSAGE) {
            m_eMessage = E_MESSAGE.MESSAGE_ON;
        }
    }

    public void SetBGMVolume(float fVolume)
    {
        m_fBGMVolume = fVolume;
        InitVolume();
    }

    public void SetFXVolume(float fVolume)
    {
        m_fFXVolume = fVolume;
        InitVolume();
    }
    /// <summary>
    /// Asks the Android side to set or clear the alarm. It passes the app's main activity name, two
    /// texts looked up by id from the language table, and whether m_eAlarm is on.
    /// </summary>
    public void SetAlarm()
    {
        CLanguageControl pLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
        AndroidManager.Instance.requestAlarm(CDefine.APP_PACKAGE_NAME + ".MainActivity", pLangControl.GetText(10006052), pLangControl.GetText(10006054), m_eAlarm == E_ALARM.ALARM_ON);
    }

    public void requestAd() {
        AndroidManager.Instance.requestAd();
    }

    public void requestAd2()
    {
        AndroidManager.Instance.requestAd2();
    }

    public void requestAd3()
    {
        AndroidManager.Instance.requestAd3();
    }

    /// <summary>
    /// True only for SOUND_ON; SOUND_OFF and MAX_SOUND both count as off.
    /// </summary>
    public bool GetBGMSoundOn()
    {
        switch(m_eSound)
        {
        case E_SOUND.SOUND_ON:
            return true;
        }
        return false;
    }

    public bool GetFXSoundOn()
	{
        switch (m_eFx)
        {
            case E_FX.FX_ON:
                return true;
        }
		return false;
	}

    public bool GetResponseEarphoneANDRingerMode()
    {
        return (m_bResponseEarphone && m_bResponseRingerMode);
    }


    #region get, set
    public E_SOUND          eSound
	{
		get{ return m_eSound; }
		set{ m_eSound = value; }
	}

    public E_SOUND eEarphone
    {
        get { return m_eEarphone; }
        set { m_eEarphone = value; }
    }

    public E_SOUND eRingerMode
    {
        get { return m_eRingerMode; }
        set { m_eRingerMode = value; }
    }

    public E_FX eFx
    {
        get { return m_eFx; }
        set { m_eFx = value; }
    }

    public E_MESSAGE eMessage
    {
        get { return m_eMessage; }
        set { m_eMessage = value; }
    }

    public E_GRAPHIC eGraphic
    {
        get { return m_eGraphic; }
        set { m_eGraphic = value; }
    }

    public E_CONTROL eControl
    {
        get { return m_eControl; }
        set { m_eControl = value; }
    }

    public E_VIBRATE eVibrate
    {
        get { return m_eVibrate; }
        set { m_eVibrate = value; }
    }

    public E_GCM eGcmReceive
    {
        get { return m_eGcmReceive; }
        set { m_eGcmReceive = value; }
    }

    public float fBGMVolume
    {
        get { return m_fBGMVolume; }
        set { m_fBGMVolume = value; }
    }

    public float fFXVolume
    {
        get { return m_fFXVolume; }
        set { m_fFXVolume = value; }
    }

    public float fENVVolume
    {
        get { return m_fENVVolume; }
        set { m_fENVVolume = value; }
    }

    public float fBroadCastVolume
    {
        get { return m_fBroadCastVolume; }
        set { m_fBroadCastVolume = value; }
    }

    public E_ALARM eAlaram
	{
		get { return m_eAlarm; }
		set { m_eAlarm = value; }
	}

	/// <summary>
	/// Storing the language also refreshes the language code, but only if the language control has
	/// finished loading. Before that, the old code stays (for example "ko" alongside a new enum
	/// value) until eLang is set again or strLanguageCode is set directly.
	/// </summary>
	public E_LANG eLang
	{
		get { return m_eLang; }
		set 
		{ 
			m_eLang = value; 
			CLanguageControl pLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
			if(pLangControl.GetLoadFromFileComplete())
			{
				m_strLanguageCode = pLangControl.GetLanguageCode(m_eLang);
			}
		}
	}

    public string strLanguageCode
    {
        get { return m_strLanguageCode; }
        set { m_strLanguageCode = value; }
    }  
    
    public bool bAccountTerm
    {
        get { return m_bAccountTerm; }
        set { m_bAccountTerm = value; }
    }

    public bool bDefaultLanguage
    {
        get { return m_bDefaultLanguage; }
        set { m_bDefaultLanguage = value; }
    }

    public bool bRefreshHunterRank
    {
        get { return m_bRefreshHunterRank; }
        set { m_bRefreshHunterRank = value; }
    }


    public bool bShowAttentionPanel
    {
        get { return m_bShowAttentionPanel; }
        set { m_bShowAttentionPanel = value; }
    }


	public bool bCloudAutoSave
	{
		get { return m_bCloudAutoSave; }
		set { m_bCloudAutoSave = value; }
	}

    /// <summary>
    /// Reports whether the Unity Ads zone used for rewarded video is ready to show.
    /// </summary>
    public bool CanSelectVideoAds()
    {
        //영상광고가 가능한지.
        if(Advertisement.isReady("rewardedVideoZone"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Picks the first ready provider by stepping through the provider values. With total at 1 the
    /// loop runs once: eSelect goes from none to unityAds. The result is unityAds if the rewarded
    /// video zone is ready, otherwise none.
    /// </summary>
    public e_SelectVideoAds GetSelectVideoAds()
    {
        e_SelectVideoAds eSelect = e_SelectVideoAds.none;
        int iLoopCount = 0;
        bool bExist = false;
        while (iLoopCount < (int)e_SelectVideoAds.total)
        {
            iLoopCount++;
            eSelect += 1;

            // Wraps past the last provider back to the first, skipping none.
            if(eSelect == e_SelectVideoAds.none ||  (int)e_SelectVideoAds.total < (int)eSelect)
            {
                eSelect = e_SelectVideoAds.unityAds;
            }

            if (eSelect == e_SelectVideoAds.unityAds)
            {
                if(Advertisement.isReady("rewardedVideoZone"))
                {
                    bExist = true;
                    break;
                }
            }
        }

        // If no provider was ready, the loop leaves eSelect on the last value tried, so it is
        // reset to none here.
        if(!bExist)
        {
            eSelect = e_SelectVideoAds.none;
        }

        // The account is saved only when the choice differs from the stored one, so repeated calls
        // with an unchanged result do not save it again.
        if(m_eSelectVideoAds != eSelect)
        {
            m_eSelectVideoAds = eSelect;
            CSingleton<CFileControl>.Instance.SaveAccount();
        }
        return m_eSelectVideoAds;
    }

    public e_SelectVideoAds eSelectVideoAds
    {
        get { return m_eSelectVideoAds; }
        set { m_eSelectVideoAds = value; }
    }

	#endregion
}

/*
 * Wraps the ValuePotionManager offerwall SDK and credits earned points to the user's account. Init
 * subscribes the handlers once. When the offerwall closes, a point request goes out at once, and
 * Update repeats it every 10 seconds while m_bAutio is set. When points arrive for the right
 * screen, OnGetPoint spends them all, and OnUsePoint posts the amount to the server.
 * ResponseTapjoyBalance then applies the server's cash total, stops the polling and shows a result
 * popup. m_currentUI, set by SetUI, is the screen that every popup is attached to.
 */
using UnityEngine;
using SimpleJSON;
using LitJson;

public class CValuePotionManager : MonoBehaviour
{
#region VARIABLE
	/// <summary>
	/// Makes Init idempotent, so the SDK events are never subscribed twice.
	/// </summary>
	bool m_bInited = false;
	/// <summary>
	/// Counts the polls since polling was last re-armed, capped at 10 in Update.
	/// </summary>
	int m_nGetPointRetry = 0;
	/// <summary>
	/// Turns polling on. It is set by Init and OfferwallClosed and cleared once the server answers.
	/// </summary>
	bool m_bAutio = false;
	CUI m_currentUI = null;
	/// <summary>
	/// Starts at 0, so the first Update after polling is enabled polls right away.
	/// </summary>
	float m_fGetPointRetryTime = 0f;
	float m_fGetPointRetryWaitTime = 10f;
	/// <summary>
	/// Raw store behind m_nPoint. Starting at the correction constant makes m_nPoint read 0.
	/// </summary>
	int m_nValue = CDefine.m_nPointCorrection;
#endregion
	
#region METHODS
	void OnDestroy()
	{
	}	

	void Awake()
	{
		// Doesn't destroy itself when loading new scene.
		DontDestroyOnLoad( this );
	}
	
	void Start()
	{
	}

	public void Init()
	{
		if(m_bInited == true)
			return; 

		m_bInited = true;
		
		// Polling begins as soon as Init runs, even before any offerwall has been opened.
		m_bAutio = true;
		ValuePotionManager.InitOfferwall(CSingleton<CFileControl>.I.m_sUserID);
		ValuePotionManager.OnGetPoint 				+= new ValuePotionManager.ValuePotionGetPointSuccessHandler(OnGetPoint);
		ValuePotionManager.OnFailedToGetPoint 		+= new ValuePotionManager.ValuePotionGetPointErrorHandler(OnFailedToGetPoint);
		ValuePotionManager.OnUsePoint 				+= new ValuePotionManager.ValuePotionUsePointSuccessHandler(OnUsePoint);
		ValuePotionManager.OnFailedToUsePoint 		+= new ValuePotionManager.ValuePotionUsePointErrorHandler(OnFailedToUsePoint);

		ValuePotionManager.OnOfferwallInited 		+= new ValuePotionManager.ValuePotionInitOfferwallSuccessHandler(OnOfferwallInited);
		ValuePotionManager.OnFailedToInitOfferwall 	+= new ValuePotionManager.ValuePotionInitOfferwallErrorHandler(OnFailedToInitOfferwall);
		
		ValuePotionManager.OnOfferwallClosed 		+= new ValuePotionManager.ValuePotionOfferwallClosedHandler(OfferwallClosed);
	}

	void OnOfferwallInited()
	{
	}

	void OnFailedToInitOfferwall()
	{
		CDefine.g_sPartiesMessage = "demong_shop_set_IOS";
		CDefine.g_sRushedMessage = "demong_K_freegold_set_IOS";
	}

	void OfferwallClosed(bool isAdvertisement)
	{
		CLanguageControl lang = (CLanguageControl)CSingleton<CClient>.I.Control(CControl.EControlID.CI_LANG_CONTROL);
		// Shows text 10008573 on m_currentUI, then re-arms polling with a fresh count of 10 plus
		// this one immediate request.
		CSingleton<CGlobalUI>.I.NGUIPopupSetOk(lang.GetText(10008573),null,"RemovePopupUI",m_currentUI);

		m_nGetPointRetry = 0;
		m_bAutio = true;
		TryToGetPoint();
		
		m_fGetPointRetryWaitTime = 10f;
		m_fGetPointRetryTime = Time.time + m_fGetPointRetryWaitTime;
	}

	public void OnFailedToGetPoint(string sMessage)
	{
	}

	public void OnGetPoint(int points, string sMessage)
	{
		// Zero points are ignored. Points are spent only while the current screen is
		// ValuePotion_ID or Freebuy_ID; otherwise they stay unspent.
		if(points != 0)
		{		
			if(m_currentUI == null)
				return;
			
			if(m_currentUI.m_eID != CDefine.ValuePotion_ID && m_currentUI.m_eID != CDefine.Freebuy_ID)
				return;

			m_nPoint = points;
			TryToUsePoint(points);		
		}
	}
	
	public void TryToGetPoint()
	{
		ValuePotionManager.GetPoint();
	}
	public void OnFailedToUsePoint(string sError)
	{
	}
	public void OnUsePoint(int pointTransferId, string sMessage)
	{
		// m_nPoint is cleared before the request goes out, so a repeated callback sends nothing
		// more.
		if(m_nPoint > 0)
		{
			CSingleton<CGlobalUI>.I.NGUIPopupSetEmpty("",m_currentUI);
			ValuePotionManager.TrackEvent ("ETC","OfferWall","ValuePotionOfferWall",m_nPoint);

			WWWForm www = new WWWForm();
			
			www.AddField("cmd", "tapjoy");
			www.AddField("userseq", CSingleton<CClient>.I.m_userTable.m_id.ToString());
			www.AddField("balance", m_nPoint);

			m_nPoint = 0;
			
			CSingletonMono<CWebManager>.I.StartCoroutine(CSingletonMono<CWebManager>.I.Send(CDefine.g_sAddr_GetTapjoyBalance, www.data, ResponseTapjoyBalance, false, 24400));
		}
	}
	
	public void TryToUsePoint(int nPoints)
	{	
		ValuePotionManager.UsePoint(nPoints);
	}	
	
	public void SetUI(CUI ui)
	{
		m_currentUI = ui;
	}
	
	void Update()
	{
		// Example: with a 10-second wait, a request made at t=5 schedules the next check for t=15.
		// The timer keeps running after 10 tries, but the request is skipped.
		if(m_fGetPointRetryTime < Time.time)
		{
			m_fGetPointRetryTime = Time.time + m_fGetPointRetryWaitTime;
			
			if(m_bAutio == true && m_nGetPointRetry < 10)
			{
				m_nGetPointRetry++;
				
				TryToGetPoint();
			}
		}
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	public void OpenOfferwall()
	{
		ValuePotionManager.OpenOfferwall();
	}
	/// <summary>
	/// Stored as an offset from CDefine.m_nPointCorrection. Setting 30 stores correction+30, and
	/// reading it back returns 30.
	/// </summary>
	public int m_nPoint
	{
		get
		{
			return m_nValue- CDefine.m_nPointCorrection;
		}
		set
		{
			m_nValue = CDefine.m_nPointCorrection + value;
		}
	}

	void ResponseTapjoyBalance(string result)
	{		
		// Any reply ends polling until the offerwall is closed again.
		m_bAutio = false;
		m_currentUI.EH_btn_popup_empty();
		
		JSONNode resultJSON = JSON.Parse(result);
		
		int nIsResult = 0;
		int nGetCash = 0;
		int nCash = 0;

		// Each inner entry overwrites the three values, so only the last one counts. An empty
		// reply leaves nIsResult at 0 and shows the failure popup.
		for(int i = 0; i < resultJSON.Count; i++)
		{
			for(int j = 0; j < resultJSON[i].Count; j++)
			{
				nIsResult = int.Parse(resultJSON[i][j]["iResultCode"]);
				nGetCash = int.Parse(resultJSON[i][j]["iGetCash"]);
				nCash = int.Parse(resultJSON[i][j]["iCash"]);
			}
		}
				
		if(nIsResult == 1)
		{
			CLanguageControl lang = (CLanguageControl)CSingleton<CClient>.I.Control(CControl.EControlID.CI_LANG_CONTROL);
			
			string popupID = "adpop";

			// The reward popup is built only if one with this id isn't already open. The cash
			// update below runs either way.
			if(m_currentUI.GetUI(m_currentUI.SbString("popup_Adpop_ruby(Clone)",popupID)) == null)
			{
				
				GameObject popupUI = (GameObject)Instantiate(ResourceSwitcher.Load("Prefabs/UI/popup_Adpop_ruby"));
			
				m_currentUI.AddDynamicUI(popupUI.transform, "Anchor", popupID);
				m_currentUI.EditButtonLinkScript(m_currentUI.SbString("Btt_popup_Adpop",popupID), m_currentUI, UIButtonMessage.Trigger.OnClick);
				m_currentUI.EditButtonLinkFunction(m_currentUI.SbString("Btt_popup_Adpop",popupID), "RemovePopupUI", UIButtonMessage.Trigger.OnClick);
				// Fills in the reward label as the comma-formatted nGetCash, then a space and text
				// 10008566.
				m_currentUI.EditUILabelText(m_currentUI.SbString("ruby_num",popupID),m_currentUI.SbString(m_currentUI.InsertComma(nGetCash.ToString())," ",lang.GetText(10008566)));				
				
				m_currentUI.AddPopupUI(popupUI.name,CChildUI.EChildID.none);
			}
			
			// The server's total replaces the local cash rather than adding to it, and is then
			// saved to file.
			CSingleton<CClient>.I.m_userTable.m_userInfo.m_cash = nCash;

			CSoundControl soundControl = (CSoundControl)CSingleton<CClient>.I.Control(CControl.EControlID.CI_SOUND_CONTROL);
			soundControl.Play("fx_Get_item");
			CSingleton<CGlobalUI>.I.SetMainUI(m_currentUI);
			CSingleton<CFileControl>.I.SaveFile(false, false);	
		}
		else		
		{		
			CLanguageControl lang = (CLanguageControl)CSingleton<CClient>.I.Control(CControl.EControlID.CI_LANG_CONTROL);
			CSingleton<CGlobalUI>.I.NGUIPopupSetOk(lang.GetText(10006028),null,"RemovePopupUI",m_currentUI);
		}
	}
#endregion
}

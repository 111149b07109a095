/*
 * Keeps one persistent object that drives Tapjoy placements and turns earned Tapjoy currency into
 * game cash. Awake builds one cTapjoyInfo per menu value, named after that value. Start connects,
 * attaches handlers and creates placements, and Update re-requests content every ten seconds while
 * polling the currency balance. Request callbacks set bContentIsReadyForPlacement, which gates
 * every later request; ShowContent spends iContentCount, and dismissing Main1 to Main4 shows the
 * next Main placement. A positive balance is spent and posted to the game server, and
 * ResponseTapjoyBalance applies the reply to the user's cash and stops polling until the offer
 * wall is next dismissed.
 */
using System.Collections.Generic;
using TapjoyUnity;
using UnityEngine;
using SimpleJSON;

public class TapjoyManager : MonoBehaviour
{
	//==============================================================
	public enum e_TapjoyMenu
	{
		/// <summary>
		/// Awake walks every value from OfferWall up to Max, and each value's name becomes its
		/// placement name, so renaming a value changes which Tapjoy placement it uses; Main1 to
		/// Main5 must stay consecutive for the loop in ReadyMainContent.
		/// </summary>
		OfferWall = 0,
		App_Launch,                		//첫 실행
		User_Pause,                		//실행중 잠시멈춤
		Achievement,               		//업적 달성
		Failure1,                  		//실패
		Failure2,                  		//실패
		Failure3,                  		//실패
		Failure4,                  		//실패
		Store,                     		//무료로 아이템 받기
		Main1,                     		//4개중 1개
		Main2,                     		//4개중 2개
		Main3,                     		//4개중 3개
		Main4,                     		//4개중 4개
		Main5,                     		//5번째
		Exit,                      		//나가기
		Max
	};
	//==============================================================
	public class cTapjoyInfo
	{
		public cTapjoyInfo( e_TapjoyMenu _eTapjoyMenu, string _strPlacementName )
		{
			eTapjoyMenu							= _eTapjoyMenu;
			strPlacementName					= _strPlacementName;
		}
		
		public e_TapjoyMenu	eTapjoyMenu;
		public bool 		bActive;
		/// <summary>
		/// Starts true so every placement gets a first request; request callbacks clear it for
		/// every placement except OfferWall, and every request path checks it.
		/// </summary>
		public bool 		bContentIsReadyForPlacement			= true;
		public float 		fDelayTime;
		public TJPlacement	placement;
		public string		strPlacementName;			//Placement Name
		/// <summary>
		/// Remaining number of times ShowContent may show this placement; Awake sets 1 for Main1 to
		/// Main5 and App_Launch, and int.MaxValue for all others.
		/// </summary>
		public int			iContentCount;
	}

	/// <summary>
	/// Awake adds an entry for every value below Max, so after Awake any lookup by enum value finds
	/// its key.
	/// </summary>
	Dictionary< e_TapjoyMenu, cTapjoyInfo > m_dicTapjoyInfo		= new Dictionary< e_TapjoyMenu, cTapjoyInfo >();

	/// <summary>
	/// Gates the balance poll in Update; set in Start and on OfferWall dismissal, and cleared when
	/// the server answers a balance post.
	/// </summary>
	private bool m_bTapjoyActive = false;
	
	private string m_TapjoyOutput = string.Empty;
	
	private CUI			m_CUI;
	/// <summary>
	/// Time.time after which Update next polls; it starts at zero, so the first Update polls at
	/// once.
	/// </summary>
	private float		m_fUpdateTime;
	
	//==============================================================

	private cTapjoyInfo GetTapjoyInfo( e_TapjoyMenu eTapjoyMenu )
	{
		// The dictionary indexer throws for a missing key rather than returning null.
		return m_dicTapjoyInfo[ eTapjoyMenu ];
	}
	
	/// <summary>
	/// Linear search by placement name for the placement callbacks, which receive only the
	/// TJPlacement; returns the first entry with that name, or null when none matches.
	/// </summary>
	private cTapjoyInfo GetTapjoyInfo( string strName )
	{
		cTapjoyInfo cTapjoyInfo = null;
		Dictionary< e_TapjoyMenu, cTapjoyInfo >.KeyCollection key	= m_dicTapjoyInfo.Keys;
		foreach( e_TapjoyMenu i in key )
		{
			cTapjoyInfo = m_dicTapjoyInfo[ i ];
			if( cTapjoyInfo.strPlacementName == strName )
				return cTapjoyInfo;
		}
		
		return null;
	}
	
	void OnDestroy()
	{
	}
	
	void Awake()
	{
		// Keeps this manager and its placement state alive across scene loads.
		DontDestroyOnLoad(this);
		for( e_TapjoyMenu i = e_TapjoyMenu.OfferWall; i < e_TapjoyMenu.Max; i++ )
		{
			// The placement name is the enum name; for example, Main3 uses the placement "Main3".
			m_dicTapjoyInfo.Add( i, new cTapjoyInfo( i, i.ToString() ) );
			switch( i )
			{
			case e_TapjoyMenu.Main1:
			case e_TapjoyMenu.Main2:
			case e_TapjoyMenu.Main3:
			case e_TapjoyMenu.Main4:
			case e_TapjoyMenu.Main5:
			case e_TapjoyMenu.App_Launch:				m_dicTapjoyInfo[ i ].iContentCount	= 1; break;
			default:									m_dicTapjoyInfo[ i ].iContentCount	= int.MaxValue; break;
			}
		}
	}
	
	// Use this for initialization
	void Start()
	{
		// Lets the first Update poll the currency balance.
		m_bTapjoyActive									= true;
		
		Tapjoy.Connect();
		
		// The user ID sent to Tapjoy is the device identifier passed through CEncryptor, not the
		// raw value.
		Tapjoy.SetUserID( CEncryptor.EncryptStringToString( SystemInfo.deviceUniqueIdentifier, "UserID" ) );
		Tapjoy.SetAppDataVersion( ResourceSwitcher.GetCurrentVersionName() );
		
		// Connect and view handlers are added here rather than in OnEnable, while OnDisable
		// removes them, so after a disable and re-enable only the handlers added in OnEnable stay
		// attached.
		Tapjoy.OnConnectSuccess								+= HandleConnectSuccess;
		Tapjoy.OnConnectFailure 							+= HandleConnectFailure;
		
		Tapjoy.OnViewWillOpen								+= HandleViewWillOpen;
		Tapjoy.OnViewDidOpen								+= HandleViewDidOpen;
		Tapjoy.OnViewWillClose								+= HandleViewWillClose;
		Tapjoy.OnViewDidClose								+= HandleViewDidClose;
		
		// Creates every placement object now; requests are made only once Tapjoy reports
		// connected, which HandleConnectSuccess and Update cover.
		RequestContentAll();
	}
	
	/// <summary>
	/// Creates each placement on first use, then requests content only when none is ready, the SDK
	/// is connected, and earlier responses have not cleared bContentIsReadyForPlacement; called
	/// from Start, Update and HandleConnectSuccess.
	/// </summary>
	private void RequestContentAll()
	{
		cTapjoyInfo cTapjoyInfo										= null;
		Dictionary< e_TapjoyMenu, cTapjoyInfo >.KeyCollection key	= m_dicTapjoyInfo.Keys;
		foreach( e_TapjoyMenu eTapjoy in key )
		{
			cTapjoyInfo												= m_dicTapjoyInfo[ eTapjoy ];
			if( cTapjoyInfo.placement == null )
				cTapjoyInfo.placement								= TJPlacement.CreatePlacement( cTapjoyInfo.strPlacementName );
			
			if( !cTapjoyInfo.placement.IsContentReady() )
				if( Tapjoy.IsConnected )
					if( cTapjoyInfo.bContentIsReadyForPlacement )
					{
						cTapjoyInfo.placement.RequestContent();
					}
		}
	}
	
	/// <summary>
	/// True when at least one of Main1 to Main5 still has a show left and has not been marked
	/// empty; it does not check whether content is loaded.
	/// </summary>
	public bool ReadyMainContent()
	{
		bool bReadyMainContent	= false;
		for( e_TapjoyMenu eTapjoyMenu = e_TapjoyMenu.Main1; eTapjoyMenu <= e_TapjoyMenu.Main5; eTapjoyMenu++ )
		{
			cTapjoyInfo cTapjoyInfo	= GetTapjoyInfo( eTapjoyMenu );
			if( cTapjoyInfo == null )
				continue;
			
			if( cTapjoyInfo.bContentIsReadyForPlacement )
				if( 0 < cTapjoyInfo.iContentCount )
				{
					bReadyMainContent	= true;
					break;
				}
		}
		
		return bReadyMainContent;
	}
	
	/// <summary>
	/// Shows only when content is already loaded and the count is positive, and then decrements the
	/// count; when content is not loaded it only issues a request, so the call must come again
	/// later to show anything. For example, Main2 starts at 1, so its first show drops it to 0 and
	/// later calls show nothing.
	/// </summary>
	public void ShowContent( e_TapjoyMenu eTapjoyMenu )
	{
		cTapjoyInfo cTapjoyInfo	= GetTapjoyInfo( eTapjoyMenu );
		
		if( cTapjoyInfo == null )
			return;
		
		if( cTapjoyInfo.placement == null )
			cTapjoyInfo.placement	= TJPlacement.CreatePlacement( cTapjoyInfo.strPlacementName );
					
		if( !cTapjoyInfo.placement.IsContentReady() )
		{
			if( Tapjoy.IsConnected )
			{
				if( cTapjoyInfo.bContentIsReadyForPlacement )
					cTapjoyInfo.placement.RequestContent();
			}
		}
		else
		{
			if( 0 < cTapjoyInfo.iContentCount )
			{
				cTapjoyInfo.placement.ShowContent();
				cTapjoyInfo.iContentCount--;
			}
		}
	}
	
	public void Init()
	{
	}
	
	public void SetUI( CUI pUI )
	{
		m_CUI				= pUI;
	}
	
	/// <summary>
	/// These overloads pass their arguments unchanged to Tapjoy event tracking.
	/// </summary>
	public void TrackEvent( string name, long value=0 )
	{
		Tapjoy.TrackEvent( name, value );
	}

	public void TrackEvent( string category, string name, long value )
	{
		Tapjoy.TrackEvent( category, name, value );
	}
	
	public void TrackEvent( string category, string name, string parameter1, string parameter2 = null, long value = 0 )
	{
		Tapjoy.TrackEvent( category, name, parameter1, parameter2, value );
	}
	
	public void TrackEvent( string category, string name, string parameter1, string parameter2, string value1Name, long value1, string value2Name = null, long value2 = 0, string value3Name = null, long value3 = 0 )
	{
		Tapjoy.TrackEvent( category, name, parameter1, parameter2, value1Name, value1, value2Name, value2, value3Name, value3 );
	}
	
	/// <summary>
	/// Forwards purchase tracking unchanged; campaignId may be null.
	/// </summary>
	public void TrackPurchase( string productId, string currencyCode, double productPrice, string campaignId = null )
	{
		Tapjoy.TrackPurchase( productId, currencyCode, productPrice, campaignId );
	}
	
    void Update()
	{
		// Runs once every 10 seconds of game time: it re-requests missing content and, while
		// m_bTapjoyActive is set, asks for the balance, whose answer arrives in
		// HandleGetCurrencyBalanceResponse.
		if( m_fUpdateTime < Time.time )
		{
			m_fUpdateTime			= Time.time + 10f;
			
			RequestContentAll();
			
			//GetCurrencyBalance
			if( m_bTapjoyActive )
				Tapjoy.GetCurrencyBalance();
		}
	}
	
	/// <summary>
	/// Attaches the offer, placement, currency and video handlers; these events are static, so
	/// every enable adds a subscription and OnDisable must remove the same set.
	/// </summary>
	void OnEnable()
	{
		// Register for TapjoyConnect notifications
		Tapjoy.OnOffersResponse += HandleShowOffers;
		Tapjoy.OnOffersResponseFailure += HandleShowOffersFailure;
		
		// Register for Placement notifications
		TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
		TJPlacement.OnContentReady += HandlePlacementContentReady;
		TJPlacement.OnContentShow += HandlePlacementContentShow;
		TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
		TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
		TJPlacement.OnRewardRequest += HandleOnRewardRequest;
		
		// Register for Virtual Currency notifications
		Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;
		Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;
		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;
		Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
		
		// Register for Tapjoy View notifications
		Tapjoy.OnVideoStart += HandleVideoStart;
		Tapjoy.OnVideoError += HandleVideoError;
		Tapjoy.OnVideoComplete += HandleVideoComplete;
	}
	
	void OnDisable()
	{
		// Unregister for TapjoyConnect notifications
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		Tapjoy.OnConnectFailure -= HandleConnectFailure;
		Tapjoy.OnViewWillOpen -= HandleViewWillOpen;
		Tapjoy.OnViewDidOpen -= HandleViewDidOpen;
		Tapjoy.OnViewWillClose -= HandleViewWillClose;
		Tapjoy.OnViewDidClose -= HandleViewDidClose;
		Tapjoy.OnOffersResponse -= HandleShowOffers;
		Tapjoy.OnOffersResponseFailure -= HandleShowOffersFailure;
		
		// Unregister for Placement notifications
		TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
		TJPlacement.OnContentReady -= HandlePlacementContentReady;
		TJPlacement.OnContentShow -= HandlePlacementContentShow;
		TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
		TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
		TJPlacement.OnRewardRequest -= HandleOnRewardRequest;
		
		// Unregister for Virtual Currency notifications
		Tapjoy.OnAwardCurrencyResponse -= HandleAwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure -= HandleAwardCurrencyResponseFailure;
		Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;
		Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;
		Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
		
		// Unregister for Tapjoy View notifications
		Tapjoy.OnVideoStart -= HandleVideoStart;
		Tapjoy.OnVideoError -= HandleVideoError;
		Tapjoy.OnVideoComplete -= HandleVideoComplete;
	}

	// TapjoyConnect Notifications
	
	public void HandleConnectSuccess()
	{
		// Connect Success
		RequestContentAll();
	}

	public void HandleConnectFailure()
	{
		// Connect Failure
	}

	public void HandleViewWillOpen(int viewType)
	{
	}

	public void HandleViewDidOpen(int viewType)
	{
	}

	public void HandleViewWillClose(int viewType)
	{
	}

	public void HandleViewDidClose(int viewType)
	{
	}

	// OffersResponse
	
	public void HandleShowOffers()
	{
	}

	public void HandleShowOffersFailure(string error)
	{
	}

	// TJPlacement Notifications
	
	public void HandlePlacementRequestSuccess(TJPlacement placement)
	{
		// Available content keeps requests enabled; no content stops further requests for every
		// placement except OfferWall, which keeps being requested.
		cTapjoyInfo cTapjoyInfo					= GetTapjoyInfo( placement.GetName() );
		if( cTapjoyInfo == null )
			return;
		
		if( placement.IsContentAvailable() )
		{
			cTapjoyInfo.bContentIsReadyForPlacement	= true;
		}
		else
		if( cTapjoyInfo.eTapjoyMenu != e_TapjoyMenu.OfferWall )
		{
			cTapjoyInfo.bContentIsReadyForPlacement	= false;
		}
	}

	public void HandlePlacementRequestFailure(TJPlacement placement, string error)
	{
		// A failed request clears the flag for every placement but OfferWall; since every request
		// path checks that flag, such a placement is not requested again while this object lives.
		cTapjoyInfo cTapjoyInfo					= GetTapjoyInfo( placement.GetName() );
		if( cTapjoyInfo == null )
			return;
		
		if( cTapjoyInfo.eTapjoyMenu != e_TapjoyMenu.OfferWall )
		{
			cTapjoyInfo.bContentIsReadyForPlacement	= false;
		}
	}

	public void HandlePlacementContentReady(TJPlacement placement)
	{
		cTapjoyInfo cTapjoyInfo					= GetTapjoyInfo( placement.GetName() );
		if( cTapjoyInfo == null )
			return;
	}

	public void HandlePlacementContentShow(TJPlacement placement)
	{
	}

	public void HandlePlacementContentDismiss(TJPlacement placement)
	{
		cTapjoyInfo cTapjoyInfo					= GetTapjoyInfo( placement.GetName() );
		if( cTapjoyInfo == null )
			return;
		
		// Asks for the next content right after dismissal, under the same checks as
		// RequestContentAll.
		if( !cTapjoyInfo.placement.IsContentReady() )
			if( Tapjoy.IsConnected )
				if( cTapjoyInfo.bContentIsReadyForPlacement )
				{
					cTapjoyInfo.placement.RequestContent();
				}
		
		
		switch( cTapjoyInfo.eTapjoyMenu )
		{
		case TapjoyManager.e_TapjoyMenu.OfferWall :
			{
				// Dismissing the offer wall shows an OK popup, turns balance polling back on,
				// polls once at once, and moves the next timed poll 10 seconds out so Update does
				// not repeat it straight away.
				CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
				CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk(cLanguageControl.GetText(10008573), null, "RemovePopupUI", m_CUI );

				m_bTapjoyActive			= true;
				Tapjoy.GetCurrencyBalance();
				
				m_fUpdateTime			= Time.time + 10f;
			}
			break;
			
		case TapjoyManager.e_TapjoyMenu.Main1 :
		{
			// Main1 to Main4 each chain to the next Main placement; ShowContent shows it only when
			// its content is loaded and its count is above zero, and otherwise only requests
			// content.
			if( CSingletonMono<CMainUI>.Instance != null )
				CSingletonMono<CMainUI>.Instance.TapjoyEndProcessTutorial();
			
			CSingletonMono< TapjoyManager >.newInstance.ShowContent( e_TapjoyMenu.Main2 );
		}
		break;

		case TapjoyManager.e_TapjoyMenu.Main2 :
		{
			if( CSingletonMono<CMainUI>.Instance != null )
				CSingletonMono<CMainUI>.Instance.TapjoyEndProcessTutorial();
			
			CSingletonMono< TapjoyManager >.newInstance.ShowContent( e_TapjoyMenu.Main3 );
		}
		break;

		case TapjoyManager.e_TapjoyMenu.Main3 :
		{
			if( CSingletonMono<CMainUI>.Instance != null )
				CSingletonMono<CMainUI>.Instance.TapjoyEndProcessTutorial();
			
			CSingletonMono< TapjoyManager >.newInstance.ShowContent( e_TapjoyMenu.Main4 );
		}
		break;

		case TapjoyManager.e_TapjoyMenu.Main4 :
		{	
			if( CSingletonMono<CMainUI>.Instance != null )
				CSingletonMono<CMainUI>.Instance.TapjoyEndProcessTutorial();
			
			CSingletonMono< TapjoyManager >.newInstance.ShowContent( e_TapjoyMenu.Main5 );
		}
		break;
		
		case TapjoyManager.e_TapjoyMenu.Main5 :
		{
			if( CSingletonMono< CMainUI >.Instance != null )
				CSingletonMono<CMainUI>.Instance.TapjoyEndProcessTutorial();
			// Main5 chains to itself, but its count started at 1 and was spent when it was shown,
			// so this call can only request content when none is loaded.
			CSingletonMono< TapjoyManager >.newInstance.ShowContent( e_TapjoyMenu.Main5 );
		}
		break;
		}
	}

	private void HandleOnPurchaseRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string productId)
	{
        // Complete the request
        request.Completed();
        
        // An exact product ID match triggers the matching CUI handler; any other ID is completed
        // above and otherwise ignored.
        if( "IN_APP_PRODUCT_ID_GO_STORE_1" == productId )
		{
			m_CUI.EH_btn_GoShopRing();
		}
		
        // Runs only while bCheckEvent returns true; bOnAlarmEvent is set and the account saved
        // only the first time, and the new-mark is then shown from that flag.
        if( "IN_APP_PRODUCT_ID_GO_COUPON_EVENT_1" == productId
			&& CSingleton<CClient>.Instance.pUser.pUserInfo.bCheckEvent() )
		{
			m_CUI.EH_btn_GoEvent();
			
			if( CSingleton<CClient>.Instance.pUser.pUserInfo.bOnAlarmEvent == false )
			{
				CSingleton<CClient>.Instance.pUser.pUserInfo.bOnAlarmEvent	= true;
				CSingleton<CFileControl>.Instance.SaveAccount();
			}

			m_CUI.ActiveUI( "new_mark_event", CSingleton<CClient>.Instance.pUser.pUserInfo.bOnAlarmEvent, true );
		}

	}

	/// <summary>
	/// Rewards are acknowledged here without granting anything.
	/// </summary>
	private void HandleOnRewardRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string itemId, int quantity)
	{
        // Complete the request
        request.Completed();
	}

	// Virtual Currency Notifications

	public void HandleAwardCurrencyResponse(string currencyName, int balance)
	{
	}

	public void HandleAwardCurrencyResponseFailure(string error)
	{
	}

	public void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
	{
		// A zero balance does nothing; a nonzero balance is spent in full, but only a positive one
		// is posted to the server.
		if( 0 != balance )
		{
			if( m_CUI == null )
				return;

			// With no UI set, or outside the main and character scenes, the balance is left
			// unspent for a later poll.
			if( m_CUI.strThisScene != CDefine.strSceneMain
				&& m_CUI.strThisScene != CDefine.strSceneCharacter )
				return;
			
			// Spends the whole balance; for example, 30 is spent here and the same 30 goes into
			// the form below.
			Tapjoy.SpendCurrency( balance );
			
			if( 0 < balance )
			{
				CSingleton<CGlobalUI>.Instance.NGUIPopupSetEmpty(string.Empty, m_CUI );
				
				WWWForm query = new WWWForm();
				query.AddField( "cmd", "tapjoy" );
				query.AddField( "userseq", CSingleton<CClient>.Instance.pUser.lUserSeq.ToString() );
				query.AddField( "balance", balance ); 
				
				// Posts cmd, userseq and balance to CDefine.GAME_URL through CWebManager, and the
				// reply text goes to ResponseTapjoyBalance.
				CSingletonMono< CWebManager >.newInstance.StartCoroutine( CSingletonMono< CWebManager >.newInstance.Send( CDefine.GAME_URL, query.data, ResponseTapjoyBalance, false, 24400 ) );
			}
		}
	}
	
	private void ResponseTapjoyBalance( string data )
	{
			// Stops Update from polling the balance; only an OfferWall dismissal turns polling
			// back on.
			m_bTapjoyActive = false;
		// Matches the NGUIPopupSetEmpty call made before the request was sent.
		m_CUI.EH_btn_popup_empty();
		
		JSONNode node		= JSON.Parse( data );
		
		int iResultCode		= 0;
		int iGetCash		= 0;
		int iResultCash		= 0;
		
		// Walks every nested entry, so when several are present the last one's values win; an
		// empty reply leaves iResultCode at 0, which takes the failure branch.
		for( int i = 0; i < node.Count; i++ )
		{
			for( int j = 0; j < node[i].Count; j++ )
			{
				iResultCode	= int.Parse( (string)node[i][j]["iResultCode"] );
				iGetCash	= int.Parse( (string)node[i][j]["iGetCash"] );
	
				iResultCash	= int.Parse( (string)node[i][j]["iCash"] );
			}
		}
		
		if( iResultCode == 1 )
		{
			CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);

			string strNameTAPJOY = "adpop";
			// The reward popup is built only when GetUI finds no existing one under that name, so
			// repeated replies do not stack popups; the cash update and save below run either way.
			if( m_CUI.GetUI( m_CUI.SbString(new object[]{"popup_Adpop_ruby(Clone)", strNameTAPJOY} ) ) == null )
			{
				GameObject spTAPJOY = (GameObject)Instantiate( ResourceSwitcher.Load( "Prefabs/UI/popup_Adpop_ruby" ) );

				m_CUI.AddDynamicUI( spTAPJOY.transform, "Anchor", strNameTAPJOY );

				m_CUI.EditButtonLinkScript( m_CUI.SbString(new object[]{"Btt_popup_Adpop", strNameTAPJOY} ), m_CUI, UIButtonMessage.Trigger.OnClick );
				m_CUI.EditButtonLinkFunction( m_CUI.SbString(new object[]{"Btt_popup_Adpop", strNameTAPJOY} ), "RemovePopupUI", UIButtonMessage.Trigger.OnClick );

				m_CUI.EditUILabelText( m_CUI.SbString(new object[]{"ruby_num", strNameTAPJOY} ),
					m_CUI.SbString(
						new object[]{
							m_CUI.InsertComma( iGetCash.ToString() ),
							" ",
							cLanguageControl.GetText(10008566) //"cash",
						}
					)
				);
				
				m_CUI.AddPopupUI( spTAPJOY.name, CChildUI.EChildID.none );
			}

			// Cash is replaced with the server's total rather than increased by iGetCash.
			CSingleton<CClient>.Instance.pUser.pUserInfo.iCash	= iResultCash;
					
			CSoundControl cSoundControl = (CSoundControl)CSingleton<CClient>.Instance.Control( CControl.EControlID.CI_SOUND_CONTROL );
			cSoundControl.Play( "fx_Get_item" );

			CSingleton<CGlobalUI>.Instance.SetMainUI( m_CUI );

			CSingleton<CFileControl>.Instance.SaveFile( false, false );
		}
		else
		{
			// Any result code other than 1 shows a localized OK popup and leaves cash unchanged.
			CLanguageControl cLanguageControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);

			CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk( cLanguageControl.GetText(10006028), null, "RemovePopupUI", m_CUI );
		}
	}

	public void HandleGetCurrencyBalanceResponseFailure(string error)
	{
	}

	public void HandleSpendCurrencyResponse(string currencyName, int balance)
	{
	}

	public void HandleSpendCurrencyResponseFailure(string error)
	{
	}

	public void HandleEarnedCurrency(string currencyName, int amount)
	{
	}

	// Tapjoy View Notifications
	
	public void HandleVideoStart()
	{
	}

	public void HandleVideoError(string status)
	{
	}
	
	public void HandleVideoComplete()
	{
	}
}

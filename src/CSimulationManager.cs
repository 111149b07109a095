/*
 * Runs one stage's setup and its in-game event states. Init puts the shared CState into
 * ESTATE_INIT. LoadFromFile counts the monster and missile models to preload, loads them, and
 * reports completion to CGameMain. Each Update moves the units, and when CState's current and next
 * event states match it runs UpdateEventState: INIT waits for every load and runs CreateGame, then
 * INTRO starts play, and RESULT leads to END_GAME or CONTINUE. CreateGame reads
 * m_lstPreLoadMonster and m_dicTotalSoundCount, which LoadFromFile fills, then clears them, so the
 * two calls must happen in that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSimulationManager : CManager 
{
	//선행 체크용
	private bool m_bCreateGame = false; //시작 여부

	/// <summary>
	/// Card indexes of the monsters to warm up. CalcCountPreMonster fills it in LoadFromFile, the
	/// missile count reads it, and CreateGame spawns each one, then clears the list.
	/// </summary>
	private List<int> m_lstPreLoadMonster = new List<int>(); 
	/// <summary>
	/// Sound keys gathered by the missile count. CreateGame uses only the keys to fetch each
	/// AudioSource once, then clears the dictionary.
	/// </summary>
	private Dictionary<string, int> m_dicTotalSoundCount = new Dictionary<string, int>();
	

	public CSimulationManager(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime) 
	{
	}

	public override void OnDestroy()
	{
	}
	
	public override void Init()
	{
		// A zero delay lets the INIT case begin polling load status on the next matching update.
		CSingleton<CState>.Instance.ChangeEventState(CState.E_EVENT_STATES.ESTATE_INIT);
		CSingleton<CState>.Instance.AddEventStateChangeTime(0f, true);
	}

	public override IEnumerator LoadFromFile()
	{
		yield return null;


		// One count dictionary serves both the monster and the missile pass. Clearing it after
		// each load keeps the missile counts free of monster model counts.
		Dictionary<string, int> dicTotalModelCount = new Dictionary<string, int>();
		Dictionary<string, int> dicTotalAfterEffectModelCount = new Dictionary<string, int>();
		List<int> lstWaveIndex = new List<int>();
		
		CMapManager pMapManager = (CMapManager)Manager(CManager.EManagerID.MI_MAP_MANAGER);
		// Must run before CalcCountPreMissile, because it fills m_lstPreLoadMonster, which the
		// missile count reads.
		pMapManager.CalcCountPreMonster(ref dicTotalAfterEffectModelCount, ref dicTotalModelCount, ref m_lstPreLoadMonster, ref lstWaveIndex);
		pMapManager.LoadPreMonster(dicTotalAfterEffectModelCount, dicTotalModelCount);
		dicTotalModelCount.Clear();
	
		CMissileManager pMissileManager = (CMissileManager)Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
		pMissileManager.CalcCountPreMissile(ref dicTotalModelCount, ref m_dicTotalSoundCount, m_lstPreLoadMonster);
		pMissileManager.LoadPreMissile(dicTotalModelCount);
		dicTotalModelCount.Clear();
	
		CGameMain pGameMain = (CGameMain)Manager(CManager.EManagerID.MI_GAME_MAIN);
		// The INIT case of UpdateEventState waits on pGameMain.IsManagerLoadComplete, so this call
		// has to come after both preloads.
		pGameMain.AddManagerLoadComplete();	
	}

	public override void Update() 
	{
		// While the boss-appear state is active, only the shadow positions are updated, not the
		// unit positions.
		if(CSingleton<CState>.Instance.EventState != CState.E_EVENT_STATES.ESTATE_BOSS_APPEAR)
		{
			CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
			pUnitManager.UpdatePosition();
		}
		else
		{
			CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
			pUnitManager.UpdateAllShadowPosition();		
		}


		// Every case that advances the state sets the next state and its delay through CState.
		// This method enters a case only when CState reports the current and next states as equal.
		if(CSingleton<CState>.Instance.EventState == CSingleton<CState>.Instance.NextEventState)
		{
			UpdateEventState();
		}
	}


	private void UpdateEventState()
	{
		switch(CSingleton<CState>.Instance.EventState)
		{
			case CState.E_EVENT_STATES.ESTATE_INIT:
				{
					CGameMain pGameMain = (CGameMain)Manager(CManager.EManagerID.MI_GAME_MAIN);
					// All four load checks must pass. Until they do, the state stays INIT and this
					// case runs again on each qualifying update.
					if(CSingleton<CClient>.Instance.IsLoadDefaultSettingComplete() && CSingleton<CClient>.Instance.IsControlLoadComplete() && CSingleton<CClient>.Instance.IsFileLoadComplete() && pGameMain.IsManagerLoadComplete())
					{
						//디폴트세팅 & 컨트롤 셋팅~파일로드셋팅를 통과후 여기까지 도착	
						CreateGame();

						//로딩완료
						if(CSingletonMono<CGamePlay>.Instance.fAlpha < 0f)
						{
							// The intro starts only after the gameplay fade alpha drops below
							// zero. Until then CreateGame is called again, but its guard makes
							// those calls return at once.
							CSingleton<CState>.Instance.ChangeEventState(CState.E_EVENT_STATES.ESTATE_INTRO);
							CSingleton<CState>.Instance.AddEventStateChangeTime(0f, true);
						}
					}
				}
				break;
			case CState.E_EVENT_STATES.ESTATE_INTRO:
				{
					CSoundManager pSoundManager = (CSoundManager)Manager(CManager.EManagerID.MI_SOUND_MANAGER);
					CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
					// Plays the user character's start motion sound, looked up by the character
					// index.
					pSoundManager.PlayMotionSound(pUnitManager.GetUserUnit().sCharacterInfo.iIndex, "시작대사");
					
					CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
					// Hides the search button and search toggle before play begins. The intro
					// lasts a single pass, because PLAYING is queued with no delay.
					pUIManager.pGamePlayUI.ActiveUI("Btt_search", false, true);
					pUIManager.pGamePlayUI.ActiveUI("select_toggle_search", false, true);
					

					CSingleton<CState>.Instance.ChangeEventState(CState.E_EVENT_STATES.ESTATE_PLAYING);
					CSingleton<CState>.Instance.AddEventStateChangeTime(0f, true);
				}
				break;
			// BOSS_APPEAR and PLAYING have no work in this method. Update still handles unit
			// movement for them.
			case CState.E_EVENT_STATES.ESTATE_BOSS_APPEAR:
				{
				}
				break;
			case CState.E_EVENT_STATES.ESTATE_PLAYING:
				{
				}
				break;
			case CState.E_EVENT_STATES.ESTATE_RESULT:
				{
					CCameraManager pCameraManager = (CCameraManager)Manager(CManager.EManagerID.MI_CAMERA_MANAGER);
					pCameraManager.SetPlayingCameraView(CCameraManager.e_PlayingCameraView.normal);	

					CSingleton<CState>.Instance.ChangeEventState(CState.E_EVENT_STATES.ESTATE_END_GAME);
					// END_GAME is queued with a two-second delay. If the continue popup is offered
					// below, that queued change is overwritten by CONTINUE, so END_GAME is not
					// reached from here.
					CSingleton<CState>.Instance.AddEventStateChangeTime(2f, true);

					CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
					pUnitManager.AllMonsterMotionStop();


					// Set only when the continue popup is shown. It then skips all win and fail
					// effects below.
					bool bContinueUsing = false; //승패 여부 계산전 계속하기 사용여부

					//종료되지 않은 상태
					if(CSingleton<CClient>.Instance.pGameMode.bEnd == false)
					{
						//패배했을 때
						if(CSingleton<CClient>.Instance.pGameMode.bWin == false && CSingleton<CClient>.Instance.pGameMode.bLose == true)
						{
							//계속하기 횟수와 재화가 있으면 계속하기 팝업 보여주기
							CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
							// The continue popup needs the mode not ended, a loss without a win,
							// at least one continue left and a positive cash balance. For example,
							// btContinue 1 with iCash 0 skips the popup and goes straight to the
							// fail effects.
							if(CSingleton<CClient>.Instance.pGameMode.btContinue > 0
							&& CSingleton<CClient>.Instance.pUser.pUserInfo.iCash > 0)
							{
								bContinueUsing = true;

								CSingleton<CState>.Instance.ChangeEventState(CState.E_EVENT_STATES.ESTATE_CONTINUE);
								CSingleton<CState>.Instance.AddEventStateChangeTime(0f, true);
								pUIManager.pGamePlayUI.PopupContinue();
							}	
						}				
					}


					if(bContinueUsing == false)
					{
						CSoundControl pSoundControl = (CSoundControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SOUND_CONTROL);
						// Win and lose are checked separately, so a result with both flags set
						// plays both blocks. The fail motion and sound play only if the user unit
						// is alive.
						if(CSingleton<CClient>.Instance.pGameMode.bWin == true)
						{			
							//성공모션					
							if(pUnitManager.GetUserUnit().pUnitInfo.bDied == false)
							{
								pUnitManager.GetUserUnit().SetAnimState(CAnimatorController.e_State.AnimSuccess);
							}

							//성공음
							pSoundControl.Play("fx_ui_success");
						}
						if(CSingleton<CClient>.Instance.pGameMode.bLose == true)
						{
							//실패모션
							if(pUnitManager.GetUserUnit().pUnitInfo.bDied == false)
							{
								pUnitManager.GetUserUnit().SetAnimState(CAnimatorController.e_State.AnimFail);

								//실패음
								pSoundControl.Play("fx_ui_fail");
							}
						}
				
						//승패 여부
						if(CSingleton<CClient>.Instance.pGameMode.bWin == false || CSingleton<CClient>.Instance.pGameMode.bLose == true)
						{
							//패배했을 때 & 오류일 때 
							CSingletonMono<CGamePlay>.Instance.textureBlack = (Texture2D)ResourceSwitcher.Load("Atlas/grayDot", typeof(Texture2D));	
					
							// Reached when bWin is false or bLose is true, so a result with
							// neither flag set also shows the fail effects. The gray dot texture
							// loaded just above is faded out in gray over one second.
							CSingletonMono<CGamePlay>.Instance.BackTextureColor(Color.gray, CGamePlay.e_BackColorMode.fadeOut, 1.0f);

							CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
							pUIManager.Add2DInGameUI("Prefabs/FX/stage_fail_set", UITweener.Style.Once, 0f);
						}
						else
						{
							//승리했을 때
							pSoundControl.m_bBGMOff = true;
							// On a win the BGM is flagged off and the last BGM is stopped before
							// the stage-clear set is added with a 3f argument.
							pSoundControl.StopLastBGM();

							CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);
							pUIManager.Add2DInGameUI("Prefabs/FX/stage_clear_set", UITweener.Style.Once, 3f);
						}
					}
				}
				break;
			case CState.E_EVENT_STATES.ESTATE_END_GAME:
				{
					//현재 여기가 끝나면 곧바로 다음으로 넘어가진다


					CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);				
					// The result screen coroutine and the move to NONE both use 1.5 seconds. After
					// NONE no case here matches, so the state machine stops.
					pUIManager.pGamePlayUI.StartCoroutine(pUIManager.pGamePlayUI.GoResult(1.5f));
					CSingleton<CState>.Instance.ChangeEventState(CState.E_EVENT_STATES.ESTATE_NONE);
					CSingleton<CState>.Instance.AddEventStateChangeTime(1.5f, true); //넘어가는 처리 기다리기 위함
				}
				break;
			case CState.E_EVENT_STATES.ESTATE_CONTINUE:
				{
					//대기
				}
				// CONTINUE does nothing here. It stays idle until the state is changed outside
				// this method.
				break;
		}
	}
	
	/// <summary>
	/// Adds afterimage copies of the unit's visual until lstAfterEffect holds iCount entries.
	/// Counting starts at the current size, so with 2 entries and iCount 5 it adds 3, and with
	/// iCount at or below the current size it adds none. Each copy is parented under the player
	/// model root, given the unit's scale and a 0.3 color alpha, and parked at y -100.
	/// </summary>
	public void CreateAfterEffect(CUnit pUnit, int iCount)
	{
		CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
		CVisualManager pVisualManager = (CVisualManager)Manager(CManager.EManagerID.MI_VISUAL_MANAGER);

		for(int i=pUnit.lstAfterEffect.Count; i<iCount; i++)
		{
			CVisual pVisual = pVisualManager.AddNotUseVisual(pUnit.pVisual.strPath, true, Vector3.zero, Quaternion.identity, true);
			pVisual.pTransform.parent = pUnitManager.goModelPlayer.transform;
			pVisual.pTransform.localScale = pUnit.pVisual.pTransform.localScale;
			pUnit.lstAfterEffect.Add(new CTriggerAfterEffect.cAfterEffect(pVisual, pVisual.pAnimator));
			pVisualManager.SetSkinnedMeshTextureAlpha(pVisual.sVisualIndex, "_Color", 0.3f);
			pVisualManager.SetLocalPosition(pVisual.sVisualIndex, new Vector3(0, -100f, 0));
		}
	}
	
	//게임 생성(서버요청후 만들어지는 게 아님)---UserInfo에 의거한 Unit아이템,스킬 정보는 셋팅 필요---게임플레이 셋팅(캐릭터 자체 스킬 불러오는 시간 지연 때문에)
	private void CreateGame()
	{
		// Returns at once if the game has already been built. The flag is set before any unit is
		// created.
		if(m_bCreateGame == true)
		{
			return;	
		}


		//불러오기 전에 클리어
		CEventControl pEventControl = (CEventControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_EVENT_CONTROL);
		// Empties the message-process comment list before the per-user skill comments are added in
		// the loop.
		pEventControl.DestroyMessageProcessCommentList();	
	


		//------------------------플레이어 생성
		m_bCreateGame = true;	
		
		CUserControl pUserControl = (CUserControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_USER_CONTROL);
		
		//캐릭터 HP 처리
		CUIManager pUIManager = (CUIManager)Manager(CManager.EManagerID.MI_UI_MANAGER);	
		
		// Hidden first, then shown again only for a playing user on a non-PvP map.
		pUIManager.pGamePlayUI.ActiveUI("team_hp_bar", false, true);	
		
		
		//--------------------유저 생성
		CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
		CUser pUser = null;
		// Creates units only for the local user and for users whose friend type is play. Null
		// entries are skipped.
		foreach(long lUserSeq in pUserControl.dicUser.Keys)
		{
			pUser = pUserControl.dicUser[lUserSeq];
			if(pUser == null)
			{
				continue;	
			}

			//나도 아니고 플레이 대상도 아닌 인원은 생성하지 않는다
			if(pUser.lUserSeq != CSingleton<CClient>.Instance.pUser.lUserSeq && pUser.eFriendType != CUser.e_FriendType.play)
			{
				continue;	
			}	
			
			//생성
			pUnitManager.CreateUser(pUser.pUserInfo.GetMainPlayer(), pUser.lUserSeq, pUser.pUserInfo.iCharacterIndex, pUser.pUserInfo.iCharacterSkin);	


			//이 게임의 유저객체(연결된 모든 유저) HP 처리
			CUnit pUnit = pUnitManager.GetUnitAtSeq(pUser.lUserSeq);
			// At game start there is no HP change yet, so the change amount passed is 0.
			pUIManager.UpdateHPBarLabel(pUnit, 0f); //게임 시작 시에는 한번도 변경된 바가 없으므로 변경량 없음
			

			if(pUnit.eUnitType == CUnit.e_UnitType.user && pUnit.pUser.eFriendType == CUser.e_FriendType.play)
			{
				// On a non-PvP map a playing user gets the team HP bar and name label. On a PvP
				// map the unit's HP is shown through the boss HP bar instead.
				if(CSingleton<CClient>.Instance.pGameMode.GetMapType() != stMapInfo.e_Type.pvp)
				{
					pUIManager.pGamePlayUI.ActiveUI("team_hp_bar", true, true);


					//team_name 셋팅
					if(CSingleton<CClient>.Instance.pUser.lUserSeq - 2000000000L == pUnit.pUser.lUserSeq)
					{
						pUIManager.pGamePlayUI.EditUILabelText("team_name", pUnit.sCharacterInfo.iCodeName);	
					}
					else
					{
						pUIManager.pGamePlayUI.EditUILabelText("team_name", pUser.pUserInfo.strName);
					}
				}
				else
				{
					pUIManager.AddBossHP(pUnit);					
				}
			}


			//기본 스킬 2종만 있으므로 추가작업 필요 없다
			pEventControl.AddSelectComment(pEventControl.CommentTypeToIndex(stCommentInfo.e_Type.skill), 0, pUnit);	
		}
			

		// Clears the comment list again once every user's comment has been added.
		pEventControl.ClearMessageProcessCommentList();
			
		
		
		//---------------전역변수 초기화
		CSingleton<CClient>.Instance.pUser.pUserInfo.iRoundNow = 1;
		// Resets the local user's round to 1 and zeroes the evade, skill-use and hit counters
		// before play.
		CSingleton<CClient>.Instance.pUser.pUserInfo.ResetEvadeCount();
		CSingleton<CClient>.Instance.pUser.pUserInfo.ResetSkillUseCount();
		CSingleton<CClient>.Instance.pUser.pUserInfo.ResetHittedCount();




		CCameraManager pCameraManager = (CCameraManager)Manager(CManager.EManagerID.MI_CAMERA_MANAGER);	

		GameObject goCameraTarget = GameObject.Find("CameraTarget");

		CMapControl pMapControl = (CMapControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_MAP_CONTROL);
		// Moves the camera target under the gameplay scene's transform before the camera uses it.
		goCameraTarget.transform.parent = pMapControl.GetGamePlayScene().transform; //연결때문에 만들어지자마자 바로 분리

		pCameraManager.pSoldierCamera.target = (Transform)goCameraTarget.GetComponent(typeof(Transform));
		pCameraManager.pSoldierCamera.soldier = pUnitManager.GetUserUnit().pVisual.pTransform;
		pCameraManager.pSoldierCamera.mainCamera = pCameraManager.GetCamera(CCameraManager.E_CAMERA.CAMERA_MAIN);
		// The target, soldier and main camera are assigned before Start, so Start sees the user
		// unit's transform.
		pCameraManager.pSoldierCamera.Start();	

		CSingleton<CClient>.Instance.pGameMode.ClearMode();


		//--------------------사전 로딩---------환경 재설정
		COptionControl pOptionControl = (COptionControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL);			
		// The current FX option is saved and FX is turned off for all preloading. It is restored
		// near the end of this method.
		COptionControl.E_FX eBackFX = pOptionControl.eFx;
		pOptionControl.eFx = COptionControl.E_FX.FX_OFF;
		pOptionControl.SetFX();
		
		
		//--------------------사전 로딩---------목소리
		CSoundControl pSoundControl = (CSoundControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SOUND_CONTROL);
		// Fetching each AudioSource loads it ahead of play. The counts stored as values are not
		// used.
		foreach(string strKey in m_dicTotalSoundCount.Keys)
		{
			pSoundControl.GetAudioSource(strKey);
		}
		m_dicTotalSoundCount.Clear();



		//--------------------사전 로딩---------몬스터 max체크
		pUnitManager.lackProcess();
				

		//--------------------사전 로딩---------몬스터+미니몬스터
		CCardControl pCardControl = (CCardControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_CARD_CONTROL);
		CMapManager pMapManager = (CMapManager)Manager(CManager.EManagerID.MI_MAP_MANAGER);
		CItemManager pItemManager = (CItemManager)Manager(CManager.EManagerID.MI_ITEM_MANAGER);


		CUnit pAttacker = pUnitManager.GetUserUnit();
		string strRegen = pMapManager.GetFirstRegen();		
		// Warms up each monster. It spawns the monster at the first regen point with scale 1,
		// damages it and kills it so the hit and death FX load, then removes it without a death
		// motion. Monsters that fail to spawn are skipped.
		for(int i=0;i<m_lstPreLoadMonster.Count;i++)
		{
			//Resource 존재 하면 미리 생성하여 활성 비활성 시키는 방법	
			stCardInfo stMonsterInfo = pCardControl.GetCardInfo(m_lstPreLoadMonster[i]);


			// The shared static vector is set to (1,1,1) right before each CreateMonster call that
			// takes it.
			CDefine.v3Temp.x = CDefine.v3Temp.y = CDefine.v3Temp.z = 1f;
			CUnit pVictim = pUnitManager.CreateMonster(0, 0, stMonsterInfo.iIndex, strRegen, CDefine.v3Temp);
			if(pVictim == null)
			{
				continue;
			}

			//피격 FX의 사전로딩에 필요
			pUnitManager.DamageProcess(pAttacker, pVictim, Vector3.zero, 1f, true, CCollisionProcess.e_CollisionPart.BODY, 0f, 0f, 0);

			//죽음 FX의 사전로딩에 필요
			pUnitManager.DieProcess(pAttacker, pVictim, false, 0f);

		

			//필요 없는 객체 지우기
			if(pVictim != null)
			{
				//사라짐 모션 없이 바로 지우자
				if(pVictim.GetAnimatorMonster() != null)
				{
					pVictim.GetAnimatorMonster().SetDoDieMotion(false);
				}
				pUnitManager.RemoveUnit(pVictim.iIndex);
			}
		}

		// From here on, the warm-up's side effects are undone: the preload list, map actions,
		// reserved spawns, dropped items, hunted monsters, the attacker's hit and kill counts, and
		// the map counts.
		m_lstPreLoadMonster.Clear();
		pMapManager.ClearAction();
		pUnitManager.ClearReserveCreateMonster();


		//--------------------사전 로딩---------재화
		pItemManager.ClearDropItem();


		//--------------------사전 로딩---------미드 HP boss 표시
		pUIManager.pGamePlayUI.ActiveUI("play_bossHP(Clone)boss", false, true);


		//--------------------사전 로딩---------처치 몬스터 리스트
		CSingleton<CGlobalUI>.Instance.dicHuntMonster.Clear();
	
	
		//--------------------사전 로딩---------유저 정보 지움
		pAttacker.pPlayerInfo.ClearHitCount();
		pAttacker.pPlayerInfo.ClearKillPoint();
		pMapManager.ClearAllCount();


		//--------------------사전 로딩---------환경 복구 - 모든 로딩과정 종료 후 처리
		pOptionControl.eFx = eBackFX;
		// Restores the saved FX setting and reapplies it, now that all preloading is finished.
		pOptionControl.SetFX();


		// Reset to false once the warm-up damage and death processing is over.
		pUnitManager.m_bPreLoadDamageProcess = false;
	}
}

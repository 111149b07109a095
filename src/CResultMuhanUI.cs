/*
 * Runs the results screen shown after a run. Start works out the player's experience before and
 * after the run and fills the labels, which appear one after another. It also lays out up to ten
 * rewards earned every ten rounds and sends the "clearmap" request. ResponseClearMap writes the
 * server's data back into the user state and then sends an "infinitymap" request, which
 * ResponseInfinityMap handles. Each frame, Update advances the experience bar through
 * UpdateExpBar, then shows the home, retry and ad buttons once. Watching an ad runs
 * EH_btn_Movie_Ad, then MovieSuccess, then ResponseWatchAdMovie.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using SimpleJSON;

public class CResultMuhanUI : CUI
{
	/// <summary>
	/// Time the rewarded video was started. MovieSuccess only pays out if more than 13000 ms have
	/// passed since this moment.
	/// </summary>
	private DateTime m_dtAdMovieStartTime = DateTime.Now;
	/// <summary>
	/// Set when a rewarded video starts and cleared once the reward request is sent, so a second
	/// success callback sends nothing.
	/// </summary>
	private bool m_bAdMovieState;

	public enum e_PressButton
	{
		none,
		goMain,
		oneMore
	}

	/// <summary>
	/// True while the experience bar is animating. Start sets it and UpdateExpBar clears it when
	/// its progress reaches 1. The result buttons wait for it to be false.
	/// </summary>
	private bool m_bExpBar;
	/// <summary>
	/// Makes the one-time button setup in Update run only once.
	/// </summary>
	private bool m_bMovedBtt = false;

	/// <summary>
	/// One of the conditions for showing the result buttons. The shown code only ever sets it to
	/// true.
	/// </summary>
	private bool m_bExpSoundStop = true;

	/// <summary>
	/// Lets a screen touch switch to fast-forward only once.
	/// </summary>
	private bool m_bExitSpeedUp;

	//경험치바
	private int m_iExpCurrentLevel;	//현재 경험치
	/// <summary>
	/// Together with m_iExpCurrentLevel, holds total experience before and after this run. These
	/// are the two ends that UpdateExpBar animates between each frame.
	/// </summary>
	private int m_iNextExpCurrentLevel;	//다음 경험치
	/// <summary>
	/// The last whole-level step that got a level-up effect. Comparing against it keeps the effect
	/// from firing again every frame.
	/// </summary>
	private int m_iShowLevel;	//표시한 레벨
	/// <summary>
	/// Number of levels gained this run (current level minus previous level). Zero picks the
	/// single-level path in UpdateExpBar.
	/// </summary>
	private int m_iCheckLevel;
	/// <summary>
	/// Set in Start from ResultLevelUp. It also drives the lv_image slide in Update, which clears
	/// it when the slide ends. So the value ResponseClearMap reads depends on whether the server
	/// reply arrives before the slide finishes.
	/// </summary>
	private bool m_bLevelUp;
	/// <summary>
	/// Game time at which the bar animation starts, 2.2 s after Start. Update also needs it to be
	/// nonzero before a touch can speed things up.
	/// </summary>
	private float m_fExpUITime;
	/// <summary>
	/// Game time, 3.2 s after Start, before which the result buttons cannot appear.
	/// </summary>
	private float m_fEndTime;
	/// <summary>
	/// Speed of the lv_image slide. It grows by 0.2 every frame, so the distance moved grows
	/// roughly with the square of the frame count.
	/// </summary>
	private float m_fButtonSpeed;

	/// <summary>
	/// The newest copy of txt_Lv_up. DestroyCopytxtLvUp destroys whatever this field holds when its
	/// wait ends.
	/// </summary>
	private GameObject m_goLevelUp;

	//마지막 플레이 기록
	private ushort m_wPlayStage;
	/// <summary>
	/// Filled by reference from GetLastZoneRound in Start, together with the zone, stage and
	/// high-score fields.
	/// </summary>
	private ushort m_wPlayRound;
	/// <summary>
	/// For infinity maps Start overwrites this with the stored infinity round. ResponseClearMap
	/// later compares against it to decide whether to show the new-record badge.
	/// </summary>
	private int m_iPlayHighScore;
	private ushort m_byPlayZone;

	/// <summary>
	/// ThisRemovePopupUI sets this once and returns early on every later call.
	/// </summary>
	private bool m_bOtherUIProcess;

	//10레벨 단위를 넘었는지 체크
	private bool m_bCrossTenLevel;

	/// <summary>
	/// Section-name lookup tables for the three server replies. They are static, so they are built
	/// on the first reply and shared by every instance afterwards.
	/// </summary>
	private static Dictionary<string, int> e_ClearMap;
	private static Dictionary<string, int> e_ClearMap_infi;
	private static Dictionary<string, int> e_MovieReceive;

	//인피니티 보상 리스트
	List<stInfinityReward> m_lInfiReward = new List<stInfinityReward>();

	/// <summary>
	/// Runs the close handler before the base class tears the UI down.
	/// </summary>
	void OnDestroy()
	{
		ThisRemovePopupUI();

		baseOnDestroy();
	}

	/// <summary>
	/// Puts the client into the result state and builds the UI. It hides the ad, home and retry
	/// buttons, the record badges and every reward slot, so only what Start or Update turns on is
	/// visible.
	/// </summary>
	void Awake()
	{
		m_eRenderMode = CDefine.RENDERMODE;
		
		CSingleton<CState>.Instance.GameState = CState.E_GAME_STATES.GAME_STATE_RESULT;
		CSingleton<CClient>.Instance.Init();
		
		InitUI();

		Init3DUI();

		//우선 광고 끔
		ActiveUI("Btt_movie_ad", false, true);
		ActiveUI("Btt_reward_back_home", false, true);
		ActiveUI("Btt_reward_onemore", false, true);

		ActiveUI("new_record01", false, true);
		ActiveUI("new_record02", false, true);

		ActiveUI("round_txt", false, true);

		//인피니티 보상 숨기기
		for(int i = 1; i < 10; ++i)
		{
			// Builds the names get_item_slot01 to get_item_slot09. Slot 10 is handled separately
			// because "0" + 10 would give "010".
			ActiveUI("get_item_slot0" + i, false, false);
		}

		ActiveUI("get_item_slot10", false, false);
    }

	void Start()
	{
		// Clears leftover drop-item system messages from the run.
		CSystemMessageControl cSysControl = (CSystemMessageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SYSTEM_MESSAGE_CONTROL);
		cSysControl.Clear(E_SYS_MESSAGE.dropitem);

		CUnitControl cUnitControl = (CUnitControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_UNIT_CONTROL);

		CSoundControl cSoundControl = (CSoundControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SOUND_CONTROL);
		CMapControl cMapControl = (CMapControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_MAP_CONTROL);

		CLanguageControl cLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);

		/// 배경음악은 스테이지에서 Start
		cSoundControl.m_bSoundOn = false;

		//배경음악 플레이
		cSoundControl.Play("BGM_result");

		//닫기버튼 처리를 위한
		EditButtonLinkScript("Btt_close", this, UIButtonMessage.Trigger.OnClick);
		// The close button is linked to ThisRemovePopupUI, the same handler OnDestroy calls.
		EditButtonLinkFunction("Btt_close", "ThisRemovePopupUI", UIButtonMessage.Trigger.OnClick);

		//퍼스트 로드
		ActiveUI("First_clear_set", false, true);
		
		EditButtonLinkScript("Btt_screenshot", this, UIButtonMessage.Trigger.OnClick);
		EditButtonLinkFunction("Btt_screenshot", "EH_btn_ScreenShot", UIButtonMessage.Trigger.OnClick);

		CUserInfo cUserInfo = CSingleton<CClient>.Instance.pUser.pUserInfo;
		// Read before any server reply. The quest step in ResponseClearMap and the level-up slide
		// both use this value.
		m_bLevelUp = cUserInfo.ResultLevelUp();

		// Used as this run's experience gain. Subtracting it from the main player's total gives
		// the total before the run.
		int iExp = cUserInfo.GetHunterExp();// 헌터 원래 경험치 
		
		// The loss flag is always the opposite of the win flag.
		CSingleton<CClient>.Instance.pGameMode.bLose = !CSingleton<CClient>.Instance.pGameMode.bWin;
		
		// Example: total 1500 with a gain of 300 gives 1200 before the run. Level, experience into
		// that level, and that level's requirement are all derived from this number.
		int iPrevExp = cUserInfo.GetMainPlayer().m_iExperience - iExp;// 획득 전 경험치
		short prevHunterLv = cUnitControl.ExpToLevel(iPrevExp);//이전렙
		int prevGainExp = cUnitControl.LevelToGainExp(iPrevExp);//이전렙 총 경험치
		int prevNeedExp = cUnitControl.LevelNeedExp(prevHunterLv);//그 레벨의 경험치
		// The result is a 0–1 fraction; it is used directly as a sprite fill amount.
		float fCurrentExpPer = CDefine.CalPercent(prevNeedExp, prevGainExp);
		
		short currHunterLv = cUnitControl.ExpToLevel(cUserInfo.GetMainPlayer().m_iExperience);
		int currGainExp = cUnitControl.LevelToGainExp(cUserInfo.GetMainPlayer().m_iExperience);
		int currNeedExp = cUnitControl.LevelNeedExp(currHunterLv);
		float fResultExpPer = CDefine.CalPercent(currNeedExp, currGainExp);

		//10레벨 단위를 넘었는지 체크
		if(m_bLevelUp == true)
		{
			// Integer division by 10 groups levels in tens. Example: going from 19 to 21 compares
			// 1 with 2, so the flag is set and the passive-skill popup will chain into
			// GetNewSkill.
			m_bCrossTenLevel = (Mathf.FloorToInt(prevHunterLv / 10) < Mathf.FloorToInt(currHunterLv / 10));
		}

		// Shows the fraction as a percentage with one decimal. Example: 0.4567 gives Floor(456.7)
		// × 0.1 = 45.6%.
		EditUILabelText("txt_exp_num", Mathf.Floor(fCurrentExpPer * 1000) * 0.1 + "%");
		
		EditUISpriteFillAmount("uisprite_exp_bar", fCurrentExpPer);

		// If the level went up, the previous level is complete, so the next bar starts full.
		// Otherwise it shows the final fraction.
		if(prevHunterLv < currHunterLv)
		{
			EditUISpriteFillAmount("uisprite_next_exp_bar", 1);
		}
		else
		{
			EditUISpriteFillAmount("uisprite_next_exp_bar", fResultExpPer);
		}

		//-----------------------------업적 달성-----------------------------
		if(CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCompleteAchieve ||
		   CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCompleteRanking ||
		   CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCompleteQuest)
		{
			// Leaderboard and achievement reporting only runs when one of the completion flags is
			// set and the level actually changed.
			CAchieveControl cAchieveControl = (CAchieveControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_ACHIEVE_CONTROL);
			//leveling
			{
				if(prevHunterLv != currHunterLv)
                {
					string sAchieveId_Rank = cAchieveControl.GetRankingID(stRanking.e_Type.level, (byte)CSingleton<CClient>.Instance.pUser.pUserInfo.iCharacterIndex, 0);
					if(string.IsNullOrEmpty(sAchieveId_Rank) == false)
                    {
						CSingleton<CClient>.Instance.pUser.pUserInfo.m_bProgressRanking = true;
						CSingleton<CClient>.Instance.pUser.pUserInfo.m_bProgressRankingWait = true;
						// Sends the character's new level to the level leaderboard. The progress
						// flags mark that a report is pending.
						AndroidManager.Instance.BranodorLoginSdk_CallRegisterLeaderboards(null, sAchieveId_Rank, currHunterLv);
					}
					sAchieveId_Rank = cAchieveControl.GetRankingID(stRanking.e_Type.totalLevel, (byte)CSingleton<CClient>.Instance.pUser.pUserInfo.iCharacterIndex, 0);
					if(string.IsNullOrEmpty(sAchieveId_Rank) == false)
					{
						CSingleton<CClient>.Instance.pUser.pUserInfo.m_bProgressRanking = true;
						CSingleton<CClient>.Instance.pUser.pUserInfo.m_bProgressRankingWait = true;
						// The total-level leaderboard gets GetTotalLevel() + 1.
						AndroidManager.Instance.BranodorLoginSdk_CallRegisterLeaderboards(null, sAchieveId_Rank, CSingleton<CClient>.Instance.pUser.pUserInfo.GetTotalLevel() + 1);
					}

					int iTotalLevel = CSingleton<CClient>.Instance.pUser.pUserInfo.GetTotalLevel();
					// Checks every total level from before the gain up to the current one,
					// inclusive. Example: total 25 after gaining 2 checks 23, 24 and 25. Each
					// level that has an achievement id is reported.
					for(int i = iTotalLevel - (currHunterLv - prevHunterLv); i <= iTotalLevel; ++i)
					{
						string sAchieveId = cAchieveControl.GetAchieveID(stAchieve.e_Type.level, (byte)CSingleton<CClient>.Instance.pUser.pUserInfo.iCharacterIndex, i);
						if(string.IsNullOrEmpty(sAchieveId) == false)
						{
							CSingleton<CClient>.Instance.pUser.pUserInfo.m_bProgressRanking = true;
							CSingleton<CClient>.Instance.pUser.pUserInfo.m_bProgressAchieve = true;
							AndroidManager.Instance.BranodorLoginSdk_CallRegisterAchievements(null, sAchieveId);
						}
					}
				}
			}
		}
		//-----------------------------업적 달성-----------------------------

		long llClearTime = long.MaxValue;
		// Stays 0 on a loss, and llClearTime then keeps long.MaxValue, which is sent as the clear
		// time.
		int iClearCount = 0;

		//UI 처리
		int iMapIndex = CSingleton<CClient>.Instance.pGameMode.iMapIndex;
		int iClearMapIndex = CSingleton<CClient>.Instance.pGameMode.iMapIndex;
		int iGold = cUserInfo.GetHunterGold();
		// Defaults to the drop-item count of this run. Infinity maps replace it with the larger of
		// that count and the stored round.
		int iMaxRound = cUserInfo.m_iGetDropItemCount;
		byte HunterRank = cUserInfo.m_byHunterRank;
		
		// Fills the last zone, stage, round and high-score fields by reference.
		cMapControl.GetLastZoneRound(ref m_byPlayZone, ref m_wPlayStage, ref m_wPlayRound, ref m_iPlayHighScore);
		stMapInfo mapInfo = cMapControl.GetMapInfo(iMapIndex);
		if(mapInfo.eType == stMapInfo.e_Type.infinity)
		{
			// Example: stored round 34 and 41 this run give 41 as the max round sent.
			// m_iPlayHighScore keeps 34 so the reply can detect the new record.
			iMaxRound = m_iPlayHighScore = cMapControl.GetInfinityRound();
			if(m_iPlayHighScore < cUserInfo.m_iGetDropItemCount)
				iMaxRound = cUserInfo.m_iGetDropItemCount;
		}

		//인피니티 득템 초기화
		int infinityCount = Mathf.FloorToInt(cUserInfo.m_iGetDropItemCount / 10);

		// One reward per ten rounds, capped at ten. Example: 37 rounds gives 3 rewards, 125 gives
		// 10.
		if(infinityCount > 10)
		{
			infinityCount = 10;
		}

		CItemControl cItemControl = (CItemControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_ITEM_CONTROL);

		//인피니티 득템
		m_lInfiReward.Clear();

		// Rewards are requested for rounds 10, 20 and so on. A reward with nRound 0 stops the
		// loop, leaving the remaining slots hidden and the list shorter. m_lInfiReward is sent
		// later in the infinitymap request.
		if(infinityCount > 0)
		{
			ActiveUI("round_txt", true, true);

			float fCal = 0f;
			string sSlot = string.Empty;
			for(int i = 1; i <= infinityCount; ++i)
			{
				stInfinityReward infinityReward = cItemControl.GetInfiReward(i * 10);
				
				//보상 정보가 없으면 루프를 나간다
				if(infinityReward.nRound == 0)
				{
					break;
				}

				//리스트에 보상 추가
				m_lInfiReward.Add(infinityReward);

				// Reveal delay per slot. Example: slot 3 appears after 0.9 s, so the slots appear
				// one after another.
				fCal = 0.3f * i;

				// Slot suffixes are always two digits, 01 to 10, to match the UI names.
				if(i < 10)
				{
					sSlot = "0" + i;
				}
				else
				{
					sSlot = i.ToString();
				}

                // Only the icon object that matches the reward's item type is turned on.
                ActiveUI("get_item_slot" + sSlot, true, false, fCal);
                ActiveUI("get_item_rune" + sSlot, (infinityReward.itemType == (byte)E_SystemItemInfoType.item_rune), true, fCal);
                ActiveUI("get_item_material" + sSlot, (infinityReward.itemType == (byte)E_SystemItemInfoType.item_material), true, fCal);
                ActiveUI("get_item_etc" + sSlot, (infinityReward.itemType == (byte)E_SystemItemInfoType.item_etc), true, fCal);
                
				// Each item type takes its icon from its own table. Types with no matching case
				// keep the prefab's default sprite.
				switch((E_SystemItemInfoType)infinityReward.itemType)
				{
				case E_SystemItemInfoType.item_rune:
					{
						stRuneInfo sRuneItemInfo = cItemControl.GetRuneInfo(infinityReward.nIndex);
                        
						EditUISprite("get_item_rune" + sSlot, sRuneItemInfo.strIcon);
					}
					break;
				case E_SystemItemInfoType.item_material:
					{
						stMaterialInfo sMaterialItemInfo = cItemControl.GetMaterialInfo(infinityReward.nIndex);

						EditUISprite("get_item_material" + sSlot, sMaterialItemInfo.strIcon);
					}
					break;
				case E_SystemItemInfoType.item_etc:
					{
						stEtcInfo sEtcItemInfo = cItemControl.GetEtcInfo(infinityReward.nIndex);

						EditUISprite("get_item_etc" + sSlot, sEtcItemInfo.strIcon);
					}
					break;
				}
				
				// The count is shown with thousands separators.
				EditUILabelText("get_item_num" + sSlot, InsertComma(infinityReward.nCount.ToString()));
			}
		}

		stMapInfo mapInfoInfi = cMapControl.GetMapInfo(iClearMapIndex);

		if(CSingleton<CClient>.Instance.pGameMode.bWin)
		{
			iClearCount++;
			// Clear time in milliseconds. Example: 95.5 s after the run started gives 95500.
			long llTime = (long)((Time.time - CSingleton<CClient>.Instance.pGameMode.m_fTimeStart) * 1000L);
			if(llTime < llClearTime)
				llClearTime = llTime;
		}

		// This record is sent to the server. Its result is always rank F, and the server returns
		// the stored best in its reply.
		stClearMapInfo cCMap = new stClearMapInfo();
		cCMap.m_iMapIndex = CSingleton<CClient>.Instance.pGameMode.iMapIndex;
		cCMap.m_iCharacterIndex = CSingleton<CClient>.Instance.pUser.pUserInfo.iCharacterIndex;
		cCMap.m_iClearCount = iClearCount;
		cCMap.m_iClearRound = iMaxRound;
		cCMap.m_bMapClear = CSingleton<CClient>.Instance.pGameMode.bWin;
		cCMap.m_dtClearTime = DateTime.Now;
		cCMap.m_llClearTime = llClearTime;

		// Whole seconds, split into minutes and seconds. Example: 125 s gives "02" and "05". Times
		// past 99 minutes show three minute digits.
		long llPlayTimeEnd = (long)(Time.time - CSingleton<CClient>.Instance.pGameMode.m_fTimeStart);
		string sMin = (llPlayTimeEnd / 60).ToString();
		if(sMin.Length == 1)
			sMin = "0" + sMin;
		string sSec = (llPlayTimeEnd % 60).ToString();
		if(sSec.Length == 1)
			sSec = "0" + sSec;

		//캐릭터 반짝임 처리
		CCharacterControl cCharControl = (CCharacterControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_CHARACTER_CONTROL);
		stCharacterInfo sCharInfo = cCharControl.GetCharacterInfo(CSingleton<CClient>.Instance.pUser.pUserInfo.iCharacterIndex);
		// Of the three background sprites, only the one named in the character's info is active
		// and gets the effect sprite.
		ActiveUI("sprite_char_bg1", "sprite_char_bg1" == sCharInfo.strBGSprite, true);
		if("sprite_char_bg1" == sCharInfo.strBGSprite)
		{
			EditUISprite("sprite_char_bg1", sCharInfo.sSpriteEffectBG);
		}

		ActiveUI("sprite_char_bg2", "sprite_char_bg2" == sCharInfo.strBGSprite, true);
		if("sprite_char_bg2" == sCharInfo.strBGSprite)
		{
			EditUISprite("sprite_char_bg2", sCharInfo.sSpriteEffectBG);
		}

		ActiveUI("sprite_char_bg3", "sprite_char_bg3" == sCharInfo.strBGSprite, true);
		if("sprite_char_bg3" == sCharInfo.strBGSprite)
		{
			EditUISprite("sprite_char_bg3", sCharInfo.sSpriteEffectBG);
		}

		Dictionary<int, byte> dictDropItemList = new  Dictionary<int, byte>();
		byte DropItemCount = 0;

		cCMap.m_byClearResult = CUserInfo.e_MapResult.F;

		// The bonus multiplies gold, and the label rounds down to tens of percent. Example: a
		// bonus of 0.25 turns 1000 gold into 1250, and the label shows FloorToInt(2.5) × 10 = 20,
		// so "+ 20% UP".
		float fGoldUpItem = CSingleton<CClient>.Instance.pUser.pUserInfo.GoldUpItem();
		if(fGoldUpItem > 0)
		{
			iGold = Mathf.FloorToInt(iGold * (1f + fGoldUpItem));

			ActiveUI("ui_gold_up", true, true);
			EditUILabelText("gold_up_label", "+ " + Mathf.FloorToInt(fGoldUpItem * 10) * 10 + "% UP");
		}

		// The boosted experience is what gets displayed and sent. The bar animation uses the
		// unboosted totals computed above.
		float fExpUpItem = CSingleton<CClient>.Instance.pUser.pUserInfo.ExpUpItem();
		if(fExpUpItem > 0)
		{
			iExp = Mathf.FloorToInt(iExp * (1f + fExpUpItem));

			ActiveUI("ui_exp_up", true, true);
			EditUILabelText("exp_up_label", "+ " + Mathf.FloorToInt(fExpUpItem * 10) * 10 + "% UP");
		}

		// The request goes out before the labels are set up, so its reply can arrive while they
		// are still appearing. The reply overwrites the rank label.
		RequestClearMap(cCMap, iExp, iGold);

		m_bExpSoundStop = true;

		// The labels are hidden here and then revealed with delays of 2, 2.2, 2.4, 2.8, 3 and 3.2
		// s.
		ActiveUI("txt_result01", false, true);
		ActiveUI("txt_result06", false, true);
		ActiveUI("txt_result04", false, true);
		ActiveUI("txt_result03", false, true);
		ActiveUI("txt_result07", false, true);
		ActiveUI("txt_result08", false, true);

		string sText_25 = cLangControl.GetText(10000042);

		System.Text.StringBuilder stbPlay = new System.Text.StringBuilder(256);
		System.Text.StringBuilder stbClear = new System.Text.StringBuilder(256);

		stbPlay.Remove(0, stbPlay.Length);
		stbClear.Remove(0, stbClear.Length);

		// Both lines start with the same localized prefix. One shows this run's count and the
		// other shows the max round, each followed by sText_25.
		stbPlay.AppendFormat("{0} ", cLangControl.GetText(10000257));
		stbClear.AppendFormat("{0} ", cLangControl.GetText(10000257));

		stbPlay.AppendFormat("{0} {1}", cUserInfo.m_iGetDropItemCount, sText_25);
		stbClear.AppendFormat("{0} {1}", cCMap.m_iClearRound, sText_25);

		EditUILabelText("txt_result01", "+ " + InsertComma(iGold.ToString()));//골드
		ActiveUI("txt_result01", true, true, 2f);

		EditUILabelText("txt_result06", prevHunterLv.ToString());//유저경험치
		ActiveUI("txt_result06", true, true, 2.2f);

		EditUILabelText("txt_result04", "+ " + InsertComma(iExp.ToString()));//경험치
		ActiveUI("txt_result04", true, true, 2.4f);

		EditUILabelText("txt_result03", HunterRank.ToString());//유져 랭크
		ActiveUI("txt_result03", true, true, 2.8f);

		EditUILabelText("txt_result07", stbPlay.ToString());//아이템 갯수
		ActiveUI("txt_result07", true, true, 3);

		EditUILabelText("txt_result08", stbClear.ToString());//스테이지
		ActiveUI("txt_result08", true, true, 3.2f);

		// Uses the same 2.2 s delay as the label's reveal. It passes the previous level and the
		// main player's m_byLevel.
		AddEditUILabelTextNumber("txt_result06", 2.2f, 1, prevHunterLv, cUserInfo.GetMainPlayer().m_byLevel, 0, string.Empty, string.Empty);

		m_bExpBar = true;

		// Arms UpdateExpBar. It starts 2.2 s after Start, and the buttons can appear no earlier
		// than 3.2 s.
		m_iCheckLevel = currHunterLv - prevHunterLv;
		m_fExpUITime = Time.time + 2.2f;
		m_fEndTime = Time.time + 3.2f;

		m_iExpCurrentLevel = iPrevExp;
		m_iNextExpCurrentLevel = cUserInfo.GetMainPlayer().m_iExperience;
		// A local increase only. Both server replies later replace iGold with the server's value.
		CSingleton<CClient>.Instance.pUser.pUserInfo.iGold += iGold;

		ActiveUI("ui_txt_scale", false, true);
		ActiveUI("txt_help", false, true);

		// Shows the play time as "[mm:ss]" after a localized label.
		EditUILabelText("txt_playTime", cLangControl.GetText(10000168) + " : [" + sMin + ":" + sSec + "]");
	}

	void ThisRemovePopupUI()
	{
		if(m_bOtherUIProcess == true)
			return;

		m_bOtherUIProcess = true;
	}

	/// <summary>
	/// 맵 클리어 결과 전송
	/// </summary>
	void RequestClearMap(stClearMapInfo a_clearMapInfo, int iExp, int iGold)
	{
		// Always 0 here. It is sent as both the clearmap and hunterrank fields.
		byte balClear = 0;
		byte byRank = 0;
		int iNewCharacter = 0; // 결과 화면에서는 새로운 캐릭터 등장은 없다.

		WWWForm cForm = new WWWForm();
		cForm.AddField("cmd", "clearmap");
		cForm.AddField("userseq", CSingleton<CClient>.Instance.pUser.lUserSeq.ToString());
		cForm.AddField("characterindex", a_clearMapInfo.m_iCharacterIndex);
		cForm.AddField("mapindex", a_clearMapInfo.m_iMapIndex);
		cForm.AddField("score", a_clearMapInfo.m_iRankingHighScore);
		cForm.AddField("rank", (int)a_clearMapInfo.m_byClearResult);
		cForm.AddField("maxround", a_clearMapInfo.m_iClearRound);
		cForm.AddField("hunterrank", byRank);
		// The long clear time is sent as a string.
		cForm.AddField("cleartime", a_clearMapInfo.m_llClearTime.ToString());
		cForm.AddField("clearmap", balClear);
		cForm.AddField("experience", iExp);
		cForm.AddField("gold", iGold);
		cForm.AddField("newcharacter", iNewCharacter);
		cForm.AddField("level", CSingleton<CClient>.Instance.pUser.pUserInfo.GetMainPlayer().m_byLevel);

		CItemControl cItemControl = (CItemControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_ITEM_CONTROL);

		Dictionary<int, int> dropItemList = CSingleton<CClient>.Instance.pUser.pUserInfo.GetMainPlayer().GetDropItem ();

		// Drop fields are numbered from 1. The loop stops at 8, so at most seven items are sent.
		// Entries with a zero count or item index 0 are skipped and do not use up a number.
		byte byDropItemCount = 1;

		foreach (int item in dropItemList.Keys) {
			if(byDropItemCount >= 8)
				break;

			if(dropItemList[item] > 0 && item != 0)
			{
				cForm.AddField("dropitem"+byDropItemCount, item);
				cForm.AddField("dropcount"+byDropItemCount, dropItemList[item]);

				cForm.AddField("droptype"+byDropItemCount, cItemControl.GetItemType(item));

				byDropItemCount++;
			}
		}

		// ResponseClearMap handles the reply. The empty popup opened next is closed first thing in
		// that handler. The account is saved locally straight after sending.
		CSingletonMono<CWebManager>.Instance.StartCoroutine(CSingletonMono<CWebManager>.Instance.Send(CDefine.API_URL, cForm.data, ResponseClearMap, false, 20600));

		CSingleton<CGlobalUI>.Instance.NGUIPopupSetEmpty(string.Empty, this);

		CSingleton<CFileControl>.Instance.SaveAccount();
	}

	/// <summary>
	/// The reply is parsed as an array of row arrays. Each row's strSection picks a case. Rows with
	/// no section or an unknown name are skipped, so the order of sections matters only through
	/// their effects on shared state.
	/// </summary>
	void ResponseClearMap(string result)
	{
		EH_btn_popup_empty();

		CMapControl cMapControl = (CMapControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_MAP_CONTROL);
		CItemControl cItemControl = (CItemControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_ITEM_CONTROL);

		var N = JSON.Parse(result);

		stClearMapInfo entersGameReceive = new stClearMapInfo();
		int iResultCode = 0;
		int AddGold = 0;
		int AddCash = 0;

		bool bGetUP = false;

		for(int i = 0; i < N.Count; ++i)
		{
			for(int j = 0; j < N[i].Count; ++j)
			{
				string sSection = N[i][j]["strSection"];
				if(sSection == null)
					continue;

				if(e_ClearMap == null)
				{
					e_ClearMap = new Dictionary<string, int>(7)
					{
						{"RESULT", 0},
						{"CHARACTER", 1},
						{"SKILL", 2},
						{"EQUIP", 3},
						{"SKIN", 4},
						{"PASSIVE", 5},
						{"INVENTORY", 6}
					};
				}

				int iE_Section;
				if(!e_ClearMap.TryGetValue(sSection, out iE_Section))
					continue;

				switch(iE_Section)
				{
				case 0:
					// A result code of 1 is the only case in which this row's rank, currency,
					// clear record and drops are applied.
					iResultCode = int.Parse(N[i][j]["iResultCode"]);

					if(iResultCode == 1)
					{
						byte byOldHunterRank = CSingleton<CClient>.Instance.pUser.pUserInfo.m_byHunterRank;
						CSingleton<CClient>.Instance.pUser.pUserInfo.m_byHunterRank = byte.Parse(N[i][j]["btHunterRank"]);//헌터 랭크
						EditUILabelText("txt_result03", (int)CSingleton<CClient>.Instance.pUser.pUserInfo.m_byHunterRank);

						// Stored now and applied as absolute totals after the loop, not added to
						// the current values.
						AddGold = int.Parse(N[i][j]["iResultGold"]);//얻은 골드
						AddCash = int.Parse(N[i][j]["iResultCash"]);//얻은 캐시
						entersGameReceive.m_iCharacterIndex = int.Parse(N[i][j]["iCharacterIndex"]);
						entersGameReceive.m_iMapIndex = int.Parse(N[i][j]["iMapIndex"]);
						entersGameReceive.m_iClearCount = int.Parse(N[i][j]["iClearCount"]);
						entersGameReceive.m_iRankingHighScore = int.Parse(N[i][j]["iHighestScore"]);
						entersGameReceive.m_byClearResult = (CUserInfo.e_MapResult)byte.Parse(N[i][j]["btHighestRank"]);
						entersGameReceive.m_iClearRound = int.Parse(N[i][j]["iMaxRound"]);
						entersGameReceive.m_llClearTime = long.Parse(N[i][j]["lClearTime"]);
                        entersGameReceive.m_bMapClear = byte.Parse(N[i][j]["bClearMap"]) == 1; 
						entersGameReceive.m_dtClearTime = DateTime.Now;

						// Replaces the local clear record with the server's best values for the
						// map.
						cMapControl.SetClearMap(entersGameReceive);

						//얻은 아이템
						for(byte y = 1; y < 6; ++y)
						{
							// Reads iDropItem1 to iDropItem5 and btDropCount1 to btDropCount5.
							// Each item is added to the inventory and counted toward getItem
							// quests.
							int dropitemIndex = int.Parse(N[i][j]["iDropItem" + y]);
							int dropitemcount = int.Parse(N[i][j]["btDropCount" + y]);

							CSingleton<CClient>.Instance.pUser.pUserInfo.AddItem(dropitemIndex, dropitemcount);

							byte byType = cItemControl.GetItemType(dropitemIndex);

							CSingleton<CClient>.Instance.pUser.pUserInfo.QuestProcess(CQuestControl.e_Action.getItem, dropitemcount, 0, dropitemIndex, byType, 0);
						}

						// The hunter-rank leaderboard is updated only when the server returned a
						// different rank.
						if(byOldHunterRank != CSingleton<CClient>.Instance.pUser.pUserInfo.m_byHunterRank)
						{
							//------------------------------업적 달성------------------------------
							if(CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCompleteAchieve ||
							   CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCompleteRanking ||
							   CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCompleteQuest)
							{
								CAchieveControl cAchieveControl = (CAchieveControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_ACHIEVE_CONTROL);
								//hunter Rank
								{
									string sAchieveId_Rank = cAchieveControl.GetRankingID(stRanking.e_Type.hunterRank, (byte)CSingleton<CClient>.Instance.pUser.pUserInfo.iCharacterIndex, 0);
									if(string.IsNullOrEmpty(sAchieveId_Rank) == false)
									{
										CSingleton<CClient>.Instance.pUser.pUserInfo.m_bProgressRanking = true;
										CSingleton<CClient>.Instance.pUser.pUserInfo.m_bProgressRankingWait = true;
										AndroidManager.Instance.BranodorLoginSdk_CallRegisterLeaderboards(null, sAchieveId_Rank, CSingleton<CClient>.Instance.pUser.pUserInfo.m_byHunterRank);
									}
								}
							}
							//------------------------------업적 달성------------------------------
						}

						stMapInfo mapInfo = cMapControl.GetMapInfo(entersGameReceive.m_iMapIndex);
						int infinityRound = 1;

						// The initial 1 is always overwritten by the stored infinity round, which
						// SetClearMap may just have raised.
						infinityRound = cMapControl.GetInfinityRound();
                        
                        //맥스라운드가 하이라운드보다 크다면 기록 갱신
                        if (m_iPlayHighScore < infinityRound)
						{
                            //이펙트만 보이면 되므로 기록 업데이트는 따로 없습니다

							ActiveUI("new_record02", true, true);
							// Example: 34 stored before the run and 41 now shows the badge and
							// reports 41 to the infinity leaderboard.
							AddImpactUI("new_record02", 0, 0.5f, 1, ImpactTime.UpDown, true, false);

							//------------------------------업적 달성------------------------------
							if(CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCompleteAchieve ||
							   CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCompleteRanking ||
							   CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCompleteQuest)
							{
								CAchieveControl cAchieveControl = (CAchieveControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_ACHIEVE_CONTROL);
								//infinity
								{
									string sAchieveId_Rank = cAchieveControl.GetRankingID(stRanking.e_Type.infinity, (byte)CSingleton<CClient>.Instance.pUser.pUserInfo.iCharacterIndex, 0);
									if(string.IsNullOrEmpty(sAchieveId_Rank) == false)
									{
										CSingleton<CClient>.Instance.pUser.pUserInfo.m_bProgressRanking = true;
										CSingleton<CClient>.Instance.pUser.pUserInfo.m_bProgressRankingWait = true;
										AndroidManager.Instance.BranodorLoginSdk_CallRegisterLeaderboards(null, sAchieveId_Rank, infinityRound);
									}
								}
							}
							//------------------------------업적 달성------------------------------
						}
					}
					break;
				// Adds the character from the reply. The first time, it also sets the cut-scene
				// flag and saves the account.
				case 1:
					{
						CCharacter characterInfo = new CCharacter();
						characterInfo.m_iCharacterIndex = int.Parse(N[i][j]["iCharacterIndex"]);
						characterInfo.m_iExperience = int.Parse(N[i][j]["iExperience"]);
						characterInfo.m_bSelected = byte.Parse(N[i][j]["bSelected"]) == 1;
						characterInfo.m_iSkin = int.Parse(N[i][j]["iSkin"]);

						CSingleton<CClient>.Instance.pUser.pUserInfo.AddCharacter(characterInfo, false);

						//첫 스테이지 시작 컷 돌리기 체크
						if (CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCutPlay == false)
						{
							CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCutPlay = true;
							CSingleton<CFileControl>.Instance.SaveAccount();
						}
					}
					break;
				// The skill row is applied only if the user owns that character. The same owner
				// check guards skins and passives.
				case 2:
					{
						int nCharacterIndex = int.Parse(N[i][j]["iCharacterIndex"]);
						if(CSingleton<CClient>.Instance.pUser.pUserInfo.CheckCharacter(nCharacterIndex))
						{
							CCharacter.cSkillInfo cNewSkill = new CCharacter.cSkillInfo();
							cNewSkill.m_iSkillIndex = int.Parse(N[i][j]["iSkillIndex"]);
							cNewSkill.m_byLevel = byte.Parse(N[i][j]["btSkillLevel"]);
							cNewSkill.m_byKeyIndex = byte.Parse(N[i][j]["btSkillSlot"]);
							cNewSkill.m_bActived = byte.Parse(N[i][j]["bEquipSkill"]) == 1;

							CSingleton<CClient>.Instance.pUser.pUserInfo.SetSkillActive(nCharacterIndex, cNewSkill);
						}
					}
					break;
				// Sets the upgrade level first, then copies the five rune options onto that
				// upgrade. If no upgrade is found the options are dropped.
				case 3:
					{
						int iCharacterIndex = int.Parse(N[i][j]["iCharacterIndex"]);
						int iItemIndex = int.Parse(N[i][j]["iItemIndex"]);
						byte byLv = byte.Parse(N[i][j]["btLevel"]);
						int iOptionIndex1 = int.Parse(N[i][j]["iOptionIndex1"]);
						int iOptionIndex2 = int.Parse(N[i][j]["iOptionIndex2"]);
						int iOptionIndex3 = int.Parse(N[i][j]["iOptionIndex3"]);
						int iOptionIndex4 = int.Parse(N[i][j]["iOptionIndex4"]);
						int iOptionIndex5 = int.Parse(N[i][j]["iOptionIndex5"]);
						CSingleton<CClient>.Instance.pUser.pUserInfo.SetItemUpgrade(iCharacterIndex, iItemIndex, byLv, 0);
						CCharacter.cItemUpgrade cUpStat = CSingleton<CClient>.Instance.pUser.pUserInfo.GetItemUpgrade(iCharacterIndex, iItemIndex);
						if(cUpStat != null)
						{
							cUpStat.SetRuneInfo(1, iOptionIndex1);
							cUpStat.SetRuneInfo(2, iOptionIndex2);
							cUpStat.SetRuneInfo(3, iOptionIndex3);
							cUpStat.SetRuneInfo(4, iOptionIndex4);
							cUpStat.SetRuneInfo(5, iOptionIndex5);
						}
					}
					break;
				case 4:
					{
						int nCharacterIndex = int.Parse(N[i][j]["iCharacterIndex"]);
						if(CSingleton<CClient>.Instance.pUser.pUserInfo.CheckCharacter(nCharacterIndex))
						{
							int nSkinIndex = int.Parse(N[i][j]["iSkinIndex"]);
							CSingleton<CClient>.Instance.pUser.pUserInfo.AddSkin(nCharacterIndex, nSkinIndex);
						}
					}
					break;
				// Every passive row opens its own popup through GetNewPassive.
				case 5:
					{
						int nCharacterIndex = int.Parse(N[i][j]["iCharacterIndex"]);
						if(CSingleton<CClient>.Instance.pUser.pUserInfo.CheckCharacter(nCharacterIndex))
						{
							int nSkillIndex = int.Parse(N[i][j]["iSkillIndex"]);
							CSingleton<CClient>.Instance.pUser.pUserInfo.AddSkillPassive(nCharacterIndex, nSkillIndex);
							bGetUP = true;

							//패시브 스킬 획득창 띄우기
							GetNewPassive(nSkillIndex);
						}
					}
					break;
				// Inventory rows set absolute item counts.
				case 6:
					{
						int iItemIndex = int.Parse(N[i][j]["iItemIndex"]);
						int iCount = int.Parse(N[i][j]["iItemCount"]);
						CSingleton<CClient>.Instance.pUser.pUserInfo.SetItemCount(iItemIndex, iCount);
					}
					break;
				}
			}
		}

		//1이면 맵클리어 성공
		if(iResultCode == 1)
		{
			// Replaces both currencies with the server totals, overriding the local gold added in
			// Start.
			CSingleton<CClient>.Instance.pUser.pUserInfo.iCash = AddCash;
			CSingleton<CClient>.Instance.pUser.pUserInfo.iGold = AddGold;

			stMapInfo mapInfo = cMapControl.GetMapInfo(entersGameReceive.m_iMapIndex);
			//퀘스트 클리어 로그 처리
			CSingleton<CClient>.Instance.pUser.pUserInfo.QuestProcess(CQuestControl.e_Action.characterPlay, 1, entersGameReceive.m_iMapIndex, entersGameReceive.m_iCharacterIndex + 1000, 0, 0);
			CSingleton<CClient>.Instance.pUser.pUserInfo.QuestProcessHuntMonster();
			if(m_bLevelUp == true)
			{
				CSingleton<CClient>.Instance.pUser.pUserInfo.QuestProcess(CQuestControl.e_Action.levelupCharacter, 1, 0, entersGameReceive.m_iCharacterIndex + 1000, 0, 0);
			}
			// Maps flagged as last also log a levelupHunter quest step.
			if(mapInfo.bIsLast == true)
			{
				CSingleton<CClient>.Instance.pUser.pUserInfo.QuestProcess(CQuestControl.e_Action.levelupHunter, 1, 0, 0, 0, 0);
			}

			//인피니티 맵 서버 통신
			WWWForm cForm = new WWWForm();
			// Sent only after a successful clear. The milestone rewards are numbered from 1 in the
			// same order as the slots shown in Start.
			cForm.AddField("cmd", "infinitymap");
			cForm.AddField("userseq", CSingleton<CClient>.Instance.pUser.lUserSeq.ToString());
			cForm.AddField("characterindex", entersGameReceive.m_iCharacterIndex);
			cForm.AddField("mapindex", entersGameReceive.m_iMapIndex);
			cForm.AddField("roundnow", CSingleton<CClient>.Instance.pUser.pUserInfo.m_iGetDropItemCount);
			cForm.AddField("roundmax", entersGameReceive.m_iClearRound);

			for(int k = 0; k < m_lInfiReward.Count; ++k)
			{
				cForm.AddField("dropitem" + (k + 1), m_lInfiReward[k].nIndex);
				cForm.AddField("droptype" + (k + 1), m_lInfiReward[k].itemType);
				cForm.AddField("dropcount" + (k + 1), m_lInfiReward[k].nCount);
			}

			// ResponseInfinityMap handles the reply, after an empty popup like the one for
			// clearmap.
			CSingletonMono<CWebManager>.Instance.StartCoroutine(CSingletonMono<CWebManager>.Instance.Send(CDefine.API_URL, cForm.data, ResponseInfinityMap, false, 20601));

			CSingleton<CGlobalUI>.Instance.NGUIPopupSetEmpty(string.Empty, this);
		}
	}

	//인피니티 맵 서버 통신
	void ResponseInfinityMap(string result)
	{
		// Uses the same section layout as ResponseClearMap. Inventory rows are applied as soon as
		// they are read, whatever the result code; gold and cash only when the code is 1.
		EH_btn_popup_empty();

		var N = JSON.Parse(result);

		stClearMapInfo entersGameReceive = new stClearMapInfo();
		int iResultCode = 0;
		int AddGold = 0;
		int AddCash = 0;

		for(int i = 0; i < N.Count; ++i)
		{
			for(int j = 0; j < N[i].Count; ++j)
			{
				string sSection = N[i][j]["strSection"];
				if(sSection == null)
					continue;

				if(e_ClearMap_infi == null)
				{
					e_ClearMap_infi = new Dictionary<string, int>(3)
					{
						{"RESULT", 0},
						{"USERINFO", 1},
						{"INVENTORY", 2}
					};
				}

				int iE_Section;
				if(!e_ClearMap_infi.TryGetValue(sSection, out iE_Section))
					continue;

				switch(iE_Section)
				{
				case 0:
					iResultCode = int.Parse(N[i][j]["iResultCode"]);
					break;
				case 1:
					AddGold = int.Parse(N[i][j]["iGold"]);
					AddCash = int.Parse(N[i][j]["iCash"]);
					break;
				case 2:
				{
					int iItemIndex = int.Parse(N[i][j]["iItemIndex"]);
					int iCount = int.Parse(N[i][j]["iItemCount"]);
					CSingleton<CClient>.Instance.pUser.pUserInfo.SetItemCount(iItemIndex, iCount);
				}
					break;
				}
			}
		}

		if(iResultCode == 1)
		{
			CSingleton<CClient>.Instance.pUser.pUserInfo.iCash = AddCash;
			CSingleton<CClient>.Instance.pUser.pUserInfo.iGold = AddGold;
		}
	}

	public void EscProcess()
	{
		// An open screenshot popup is closed first. Otherwise the shared escape handling runs.
		if(IsExistPopUIName("popup_ScreenShot(Clone)") == true)
		{
			EH_btn_Close_ScreenShotPanel();
			return;
		}

		ExistProcessEscape();
    }

	void Update()
	{
		// Updates the client first, then the UI, then the bar animation.
		CSingleton<CClient>.Instance.Update();
		UpdateUI();
		UpdateExpBar();

		if(UnityEngine.Input.GetKeyDown(KeyCode.Escape))
		{
			EscProcess();
		}

		//화면 터치 시 연출 빨리 감기
		if(CSingleton<CInput>.Instance.m_bScreenTouch == true)
		{
			// A touch after the bar is armed runs the game at 5× speed once. UpdateExpBar sets the
			// scale back to 1 when its animation ends.
			if(m_fExpUITime != 0 && 
				m_bExitSpeedUp == false)
			{
				m_bExitSpeedUp = true;
				Time.timeScale = 5;
			}
		}

		//레벨업 이미지 이동 처리
		if(m_bLevelUp == true)
		{
			// Starts 1 s after the bar begins. Each frame the speed grows by 0.2, so after n
			// frames the image has moved 0.1·n·(n+1). It stops at x = -232, which also clears
			// m_bLevelUp.
			if(Time.time - m_fExpUITime > 1)
			{
				if(GetUI("lv_image") != null)
				{
					Transform t = GetUI("lv_image").transform;
					Vector3 v = t.localPosition;
					m_fButtonSpeed = m_fButtonSpeed + 0.2f;
					v.x = v.x + m_fButtonSpeed;
					if(v.x > -232)
					{
						v.x = -232;
						m_bLevelUp = false;
					}
					t.localPosition = v;
				}
			}
		}

		//광고보기와 홈 실행 버튼 처리
		if(!m_bMovedBtt && m_bExpSoundStop
			&& m_fEndTime < Time.time
			&& m_bExpBar == false
			)
		{
			// Runs once, after the bar has finished and the 3.2 s delay has passed. It shows and
			// wires the home and retry buttons.
			ActiveUI("Btt_reward_back_home", true, true);
			EditButtonLinkScript("Btt_reward_back_home", this, UIButtonMessage.Trigger.OnClick);
			EditButtonLinkFunction("Btt_reward_back_home", "EH_btn_TryPopupFailYesOrNoMain", UIButtonMessage.Trigger.OnClick);


			ActiveUI("Btt_reward_onemore", true, true);
			EditButtonLinkScript("Btt_reward_onemore", this, UIButtonMessage.Trigger.OnClick);
			EditButtonLinkFunction("Btt_reward_onemore", "EH_btn_TryPopupFailYesOrNoOneMore", UIButtonMessage.Trigger.OnClick);

			CMapControl cMapControl = (CMapControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_MAP_CONTROL);

			//히든 스테이지는 다시하기 비활성화
			stMapInfo mapInfo = cMapControl.GetMapInfo(CSingleton<CClient>.Instance.pGameMode.iMapIndex);
			if(mapInfo.eType == stMapInfo.e_Type.hidden)
			{
				// On hidden maps, retry stays visible only if CheckHiddenMapOpen allows that map.
				ActiveUI("Btt_reward_onemore", CSingleton<CClient>.Instance.pUser.pUserInfo.CheckHiddenMapOpen(mapInfo.iIndex), true);
			}

			m_bMovedBtt = true;

			//광고
			if(cMapControl.CheckStageClearCharacter(10020) && CSingleton<CClient>.Instance.pUser.pUserInfo.LimitAdTime() <= 0)
			{
				COptionControl option = (COptionControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL);
				if(option.CanSelectVideoAds() == true)
				{
					ActiveUI("Btt_movie_ad", true, true);
					EditButtonLinkScript("Btt_movie_ad", this, UIButtonMessage.Trigger.OnClick);
					EditButtonLinkFunction("Btt_movie_ad", "EH_btn_Movie_Ad", UIButtonMessage.Trigger.OnClick);
					SetUIButtonEnabled("Btt_movie_ad", CSingleton<CClient>.Instance.pUser.pUserInfo.LimitAdTime() <= 0, true);

					// Example: hunter rank 5 gives 300 + 500 = 800, shown as "+800".
					int goldFinish = 300 + (CSingleton<CClient>.Instance.pUser.pUserInfo.m_byHunterRank * 100);
					EditUILabelText("Label_movie_ad_gold", "+" + InsertComma(goldFinish.ToString()));
				}
			}

			CTutorialControl tCon = (CTutorialControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_TUTORIAL_CONTROL);
            tCon.DirectCheckTutorialEvent(this.name);

			// While the tutorial panel is open, ad and retry are hidden and joypad input goes only
			// to the home button. Otherwise joypad navigation is set up after 0.1 s.
			if(GetUI("popup_Tutorial_02_1_result_Panel(Clone)"))
			{
				ActiveUI("Btt_movie_ad", false, true);
				ActiveUI("Btt_reward_onemore", false, true);

				CSingletonMono<JoypadManager>.Instance.InputJoyPadOne(JoypadManager.e_TryType.add, "Btt_reward_back_home");
			}
			else
			{
				StartCoroutine(CSingletonMono<JoypadManager>.Instance.InputJoyPadUpdateTry(0.1f, JoypadManager.e_TryType.init, this.name));
			}
		}
	}

	void OnApplicationPause(bool pause)
	{
		base.OnApplicationPause(pause);

		// On resume, any pending review state is cleared. The store case also records the review
		// check and saves.
		if(pause == false)
		{
			//리뷰 처리
			if(m_eReview == CUI.e_Review.store)
			{
				m_eReview = CUI.e_Review.none;
				EH_btn_popup_empty();

				CSingleton<CClient>.Instance.pUser.pUserInfo.m_bReviewCheck = true;
				CSingleton<CFileControl>.Instance.SaveFile(false);
			}
			else if(m_eReview == CUI.e_Review.ad)
			{
				m_eReview = CUI.e_Review.none;
				EH_btn_popup_empty();
			}
		}
	}

	void MovieSuccess(int type)
	{
		EH_btn_popup_empty();

		// Runs only for a video started by EH_btn_Movie_Ad that lasted over 13000 ms. Example: a
		// callback after 10 s does nothing beyond closing the popup.
		TimeSpan difTime = DateTime.Now - m_dtAdMovieStartTime;
		if(m_bAdMovieState == true && difTime.TotalMilliseconds > 13000)
		{
            m_bAdMovieState = false;
            
			CSingleton<CGlobalUI>.Instance.NGUIPopupSetEmpty(string.Empty, this);
			
			WWWForm cForm = new WWWForm();
			cForm.AddField("cmd", "admovie");
			cForm.AddField("userseq", CSingleton<CClient>.Instance.pUser.lUserSeq.ToString());
			cForm.AddField("type", type);

			CSingletonMono<CWebManager>.Instance.StartCoroutine(CSingletonMono<CWebManager>.Instance.Send(CDefine.API_URL, cForm.data, ResponseWatchAdMovie, false, 20100));
		}
	}

	void ResponseWatchAdMovie(string result)
	{
		EH_btn_popup_empty();
		
		var N = JSON.Parse(result);
		// The result code comes from the first row of the first array before any section is read.
		// Sections are applied only on success.
		int iResultCode = int.Parse(N[0][0]["iResultCode"]);

		//UI 업데이트 체크용
		byte byCurrencyType = 0;
		int iCurrencyValue = 0;

		if(iResultCode == 1)
		{
			for(int i = 0; i < N.Count; ++i)
			{
				for(int j = 0; j < N[i].Count; ++j)
				{
					string sSection = N[i][j]["strSection"];
					if(sSection == null)
						continue;

					if(e_MovieReceive == null)
					{
						e_MovieReceive = new Dictionary<string,int>(2)
						{
							{"WATCHMOVIE", 0},
							{"USERINFO", 1}
						};
					}

					int iE_Section;
					if(!e_MovieReceive.TryGetValue(sSection, out iE_Section))
						continue;

					switch(iE_Section)
					{
					case 0:
					{
						// The watch date and ad cooldown come from the server, using server time.
						CSingleton<CClient>.Instance.pUser.pUserInfo.m_dtWatchDate = DateTime.Parse(N[i][j]["dtWatchDate"]);
						DateTime dtNextWatch = DateTime.Parse(N[i][j]["dtNextWatch"]);
						DateTime dtServer = DateTime.Parse(N[i][j]["dtServerDate"]);

						CSingleton<CClient>.Instance.pUser.pUserInfo.InitAdTime(dtNextWatch, dtServer);
					}
						break;
					case 1:
					{
						// Cash and gold are set to server totals. The currency type and amount
						// decide the popup and event below.
						CSingleton<CClient>.Instance.pUser.pUserInfo.iCash = int.Parse(N[i][j]["iCash"]);
						CSingleton<CClient>.Instance.pUser.pUserInfo.iGold = int.Parse(N[i][j]["iGold"]);
						byCurrencyType = byte.Parse(N[i][j]["btType"]);
						iCurrencyValue = int.Parse(N[i][j]["iValue"]);
					}
						break;
					}
				}
			}
			ActiveUI("Btt_movie_ad", false, true);
			EH_btn_popup_empty();
			// Type 1 opens the ruby popup. Its "adpop" suffix keeps it from being created twice
			// while one is open.
			if(byCurrencyType == 1)
			{
				string sSection = "adpop";
				if(GetUI("popup_Adpop_ruby(Clone)" + sSection) == null)
				{
					GameObject ruby = (GameObject)Instantiate(ResourceSwitcher.Load("Prefabs/UI/popup_Adpop_ruby"));
					AddDynamicUI(ruby.transform, "Anchor", sSection);
					EditButtonLinkScript("Btt_popup_Adpop" + sSection, this, UIButtonMessage.Trigger.OnClick);
					EditButtonLinkFunction("Btt_popup_Adpop" + sSection, "RemovePopupUI", UIButtonMessage.Trigger.OnClick);
					
					CLanguageControl cLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
					EditUILabelText("ruby_num" + sSection, InsertComma(iCurrencyValue.ToString()) + " " + cLangControl.GetText(10008566));
					
					AddPopupUI(ruby.name, CChildUI.EChildID.none);
				}
				CSingleton<CClient>.Instance.pUser.pUserInfo.m_bHiddenCutAd = false;
				CSoundControl cSoundControl = (CSoundControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SOUND_CONTROL);
                cSoundControl.Play("fx_Get_item");
			}

            // Records a watch-video event whose label depends on the currency type.
            if(byCurrencyType == 1)
            {
                ValuePotionManager.TrackEvent("ETC", "WatchVideo", "UnityAds", 0d);
            }
            else if(byCurrencyType == 2)
            {
                ValuePotionManager.TrackEvent("ETC", "WatchVideo", "TapjoyVideo", 0d);
            }

            CGlobalUI cGlobal = CSingleton<CGlobalUI>.Instance;
			cGlobal.SetMainUI(this);

			CSingleton<CFileControl>.Instance.SaveFile(false);

			COptionControl option = (COptionControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL);
			// After saving, the next ad is requested.
			option.requestAd();
        }
		else
		{
			CLanguageControl cLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
			// On failure, an OK popup with a localized message is shown.
			CSingleton<CGlobalUI>.Instance.NGUIPopupSetOk(cLangControl.GetText(10006028), null, "RemovePopupUI", this);
		}
	}

	/// <summary>
	/// 광고 시키기
	/// </summary>
	void EH_btn_Movie_Ad()
	{
		COptionControl option = (COptionControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL);
		COptionControl.e_SelectVideoAds select = option.GetSelectVideoAds();

		switch(select)
		{
		case COptionControl.e_SelectVideoAds.none:
		{
			CSystemMessageControl cSysControl = (CSystemMessageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SYSTEM_MESSAGE_CONTROL);
			CLanguageControl cLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
			// With no ad option available, a 5 s system message is shown instead.
			cSysControl.Add(E_SYS_MESSAGE.getItem, 5f, cLangControl.GetText(10010920));
		}
			break;
		case COptionControl.e_SelectVideoAds.unityAds:
		{
			// Records the start time checked by MovieSuccess. Setting m_eReview makes a resume
			// from the video close the empty popup.
			m_bAdMovieState = true;
			m_dtAdMovieStartTime = DateTime.Now;

			CSingleton<CGlobalUI>.Instance.NGUIPopupSetEmpty(string.Empty, this);	
			m_eReview = CUI.e_Review.ad;

			ShowOptions show = new ShowOptions();
			show.pause = false;

			// Finished and Skipped both go to MovieSuccess, where the 13 s check decides the
			// reward. Failed shows the 5 s message.
			show.resultCallback = (result) =>
			{
				if(result == ShowResult.Failed)
				{
					EH_btn_popup_empty();
					CSystemMessageControl cSysControl = (CSystemMessageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SYSTEM_MESSAGE_CONTROL);
					CLanguageControl cLangControl = (CLanguageControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_LANG_CONTROL);
					cSysControl.Add(E_SYS_MESSAGE.getItem, 5f, cLangControl.GetText(10010920));
				}
				else
				{
					MovieSuccess(1);
				}
			};

			Advertisement.Show("rewardedVideoZone", show);

		}
			break;
		}
	}

	protected void EH_btn_TryPopupFailYesOrNoMain()
	{
		EH_btn_GoMain();
	}

	protected void EH_btn_TryPopupFailYesOrNoOneMore()
	{
		OneMore();
	}

	protected void EH_btn_TryPopupFailYesOrNoNext()
	{
		// Index 0, infinity maps, and a next stage in a different zone all just return to main.
		// Otherwise it returns to main and records the next stage in CGlobalUI.
		CMapControl cMapControl = (CMapControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_MAP_CONTROL);
		stMapInfo mapInfo = cMapControl.GetMapInfo(CSingleton<CClient>.Instance.pGameMode.iMapIndex);
		if(mapInfo.iIndex == 0)
		{
			EH_btn_GoMain();
			return;
		}

		// 무한 미로일 경우
		if(mapInfo.eType == stMapInfo.e_Type.infinity)
		{
			EH_btn_GoMain();
			return;
		}

		int iNextStage = cMapControl.GetNextStageIndex(CSingleton<CClient>.Instance.pGameMode.iMapIndex);
		stMapInfo mapInfoNext = cMapControl.GetMapInfo(iNextStage);
		if(mapInfo.usZoneNo != mapInfoNext.usZoneNo)
		{
			EH_btn_GoMain();
			return;
		}

		EH_btn_GoMain();

		CSingleton<CGlobalUI>.Instance.m_bInfiSelect = true;
		CSingleton<CGlobalUI>.Instance.m_iInfiSelectMapIndex = mapInfoNext.iIndex;
	}

	void OneMore()
	{
		CMapControl cMapControl = (CMapControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_MAP_CONTROL);
		stMapInfo mapInfo = cMapControl.GetMapInfo(CSingleton<CClient>.Instance.pGameMode.iMapIndex);
		// Index 0 goes to main. Otherwise it resets the start time and run experience, sets the
		// map type and index, clears the minimap list, and loads the game scene.
		if(mapInfo.iIndex == 0)
		{
			EH_btn_GoMain();
			return;
		}

		CSingleton<CClient>.Instance.pGameMode.m_fTimeStart = Time.time;
		CSingleton<CClient>.Instance.pUser.pUserInfo.ResetExperience();

		CSingleton<CClient>.Instance.pGameMode.SetMapType(mapInfo.eType, false);
		int iMapIndex = mapInfo.iIndex;
		CSingleton<CGlobalUI>.Instance.m_iPrevMapOrder = iMapIndex;
		CSingleton<CClient>.Instance.pGameMode.iMapIndex = iMapIndex;
		CSingleton<CGlobalUI>.Instance.m_listActiveMiniMap.Clear();
		CSingleton<CGlobalUI>.Instance.SetMainUI(this);
		StartCoroutine (LoadScene (CDefine.GAMEINGAME, 0, null));
	}

	void UpdateExpBar()
	{
		// Waits until the bar is armed and its start time has passed. Both levels are recomputed
		// from the stored totals every frame.
		if(m_bExpBar == false)
			return;

		if(Time.time < m_fExpUITime)
			return;

		CUnitControl cUnitControl = (CUnitControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_UNIT_CONTROL);

		//현재 경험치가 몇레벨일때
		short prevHunterLv = cUnitControl.ExpToLevel(m_iExpCurrentLevel);
		//현재 경험치 레벨까지의 총 경험치
		int prevGainExp = cUnitControl.LevelToGainExp(m_iExpCurrentLevel);
		//그 레벨의 경험치
		int prevNeedExp = cUnitControl.LevelNeedExp(prevHunterLv);
		float fCurrentExpPer = CDefine.CalPercent(prevNeedExp, prevGainExp);

		//다음 경험치가 몇레벨일때
		short currHunterLv = cUnitControl.ExpToLevel(m_iNextExpCurrentLevel);
		//다음 경험치 레벨까지의 총 경험치
		int currGainExp = cUnitControl.LevelToGainExp(m_iNextExpCurrentLevel);
		//그 레벨의 경험치
		int currNeedExp = cUnitControl.LevelNeedExp(currHunterLv);
		float fResultExpPer = CDefine.CalPercent(currNeedExp, currGainExp);

		if(m_iCheckLevel == 0)
		{
			// Single-level path. Progress is elapsed time measured against the gained fraction, so
			// a gain from 0.40 to 0.65 of the bar takes about 0.25 s of game time.
			float percent = CDefine.CalPercent(fResultExpPer - fCurrentExpPer, Time.time - m_fExpUITime);

			int iShowExp = (int)((currGainExp - prevGainExp) * percent) + prevGainExp;
			
			float fShowExp = CDefine.CalPercent(prevNeedExp, iShowExp);

			EditUILabelText("txt_exp_num", Mathf.Floor(fShowExp * 1000) * 0.1 + "%");
			
			EditUISpriteFillAmount("uisprite_exp_bar", fShowExp);
			
			if(1 <= percent)
			{
				m_bExpBar = false;
                Time.timeScale = 1.0f;
			}
		}
		else
		{
			// Multi-level path. Elapsed time plus the starting fraction, with the fraction
			// dropped, counts finished levels. Example: starting at 0.6, the first level ends
			// after 0.4 s, and each later level takes 1 s.
			float fTime = CDefine.FloorPoint(Time.time + fCurrentExpPer - m_fExpUITime, 0);

			// m_iShowLevel starts at 0, so the effect first fires when the first level is
			// finished, not at the start.
			int ShowLevel = (int)fTime;
			//레벨 up 표시 한개만 표시를 할수 있게
			if(m_iShowLevel != ShowLevel)
			{
				//레벨 수치 바꿔주기
				EditUILabelText("txt_Lv", "레벨. " + (byte)(prevHunterLv + fTime));
				
				AddImpactUI("txt_Lv", 0, 0.8f);
				ActiveUI("Fx_01", false, true);
				ActiveUI("Fx_01", true, true);

				//복사본 생성
				UnityEngine.Component comLvUp = GetUI("txt_Lv_up");
				if(comLvUp != null)
				{
					// Copies txt_Lv_up with the same parent and local transform so the copy plays
					// in place. It is destroyed 0.8 s later.
					m_goLevelUp = (GameObject)Instantiate(comLvUp.gameObject);
					m_goLevelUp.transform.parent = comLvUp.gameObject.transform.parent;
					m_goLevelUp.transform.localPosition = comLvUp.gameObject.transform.localPosition;
					m_goLevelUp.transform.localRotation = comLvUp.gameObject.transform.localRotation;
					m_goLevelUp.transform.localScale = comLvUp.gameObject.transform.localScale;
					m_goLevelUp.SetActive(true);
					StartCoroutine(DestroyCopytxtLvUp(0.8f));
				}
			}

			//체크 레벨에 도달했을 때
			if(m_iCheckLevel <= (int)fTime)
			{
				// Last, partial level. It fills from empty to the final fraction, sets the next
				// bar to match, and ends the animation at 1.
				float percent = CDefine.CalPercent(fResultExpPer, Time.time + fCurrentExpPer - m_fExpUITime - fTime);

				int iShowExp = (int)(currGainExp * percent);

				float fShowExp = CDefine.CalPercent(currNeedExp, iShowExp);
				EditUILabelText("txt_exp_num", Mathf.Floor(fShowExp * 1000) * 0.1 + "%");
				
				EditUISpriteFillAmount("uisprite_exp_bar", fShowExp);
				EditUISpriteFillAmount("uisprite_next_exp_bar", fResultExpPer);

				if(1 <= percent)
				{
					m_bExpBar = false;
                    Time.timeScale = 1.0f;
				}
			}
			else if((int)fTime == 0)
			{
				// Still in the starting level. It fills the rest of that level from its starting
				// experience.
				float percent = CDefine.CalPercent(1, Time.time + fCurrentExpPer - m_fExpUITime);

				int iShowExp = (int)((prevNeedExp - prevGainExp) * percent) + prevGainExp;

				float fShowExp = CDefine.CalPercent(prevNeedExp, iShowExp);

				EditUILabelText("txt_exp_num", Mathf.Floor(fShowExp * 1000) * 0.1 + "%");
				EditUISpriteFillAmount("uisprite_exp_bar", fShowExp);
			}
			else
			{
				// A level in between. It fills from 0 to 1 in one second using the requirement of
				// the level being passed.
				float percent = CDefine.CalPercent(1, Time.time + fCurrentExpPer - m_fExpUITime - fTime);

				//다음레벨의 경험치 획득 수치를 구해서 대입시킴
				int iNextLevelNeedExp = cUnitControl.LevelNeedExp((byte)(prevHunterLv + fTime));
				int iShowExp = (int)(iNextLevelNeedExp * percent);

				float fShowExp = CDefine.CalPercent(iNextLevelNeedExp, iShowExp);
                
				EditUILabelText("txt_exp_num", Mathf.Floor(fShowExp * 1000) * 0.1 + "%");
				EditUISpriteFillAmount("uisprite_exp_bar", fShowExp);
			}

			m_iShowLevel = ShowLevel;
		}
	}

	/// 이펙트 끝나고 카피본 삭제
	IEnumerator DestroyCopytxtLvUp(float a_fTime)
	{
		// WaitForSeconds follows Time.timeScale, so at 5× speed the copy disappears after about
		// 0.16 s of real time.
		yield return new WaitForSeconds(a_fTime);
		Destroy(m_goLevelUp);
	}

	/// <summary>
	///  패시브 스킬 획득창은 새 스킬 획득 창을 불러오는 방식
	/// </summary>
	void GetNewPassive(int iIndex)
	{
		// Creates the skill popup and shows the passive's icon and name in the ability image.
		GameObject goGetSkill = (GameObject)Instantiate(ResourceSwitcher.Load("Prefabs/FX/skill_get_set"));
		AddDynamicUI(goGetSkill.transform, "Anchor", string.Empty);
		AddPopupUI(goGetSkill.name, CChildUI.EChildID.none);
		
		CSkillControl cSkillControl = (CSkillControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SKILL_CONTROL);
		stSkillPassive passiveInfo = cSkillControl.GetSkillPassive(iIndex);

		ActiveUI("skill_get_image", false, true);
		ActiveUI("skill_point_image", false, true);
		ActiveUI("ability_get_image", true, true);

		EditUISprite("ability_get_image", passiveInfo.strIcon);
		EditUILabelText("txt_skill_get_name", passiveInfo.m_sNameText);

		EditButtonLinkScript("skill_get_bg02", this, UIButtonMessage.Trigger.OnClick);

		//10레벨 마다 히든스킬 선택창을 띄어줌
		if(m_bCrossTenLevel == true)
		{
			EditButtonLinkFunction("skill_get_bg02", "GetNewSkill", UIButtonMessage.Trigger.OnClick);
		}
		else
		{
			EditButtonLinkFunction("skill_get_bg02", "RemovePopupUI", UIButtonMessage.Trigger.OnClick);
		}
	}

	/// 스킬 획득 창 데이타 뿌리기
	/// 스킬포인트, 혹은 캐릭터 히든 스킬 획득 창
	void GetNewSkill()
	{
		// Closes the passive popup first. If the level is below 10, nothing else is shown.
		RemovePopupUI();

		//캐릭터 히든 스킬 획득만
		int _lv = Mathf.FloorToInt(CSingleton<CClient>.Instance.pUser.pUserInfo.GetMainPlayer().m_byLevel / 10);
		if(_lv > 0)
		{
			GameObject goGetSkill = (GameObject)Instantiate(ResourceSwitcher.Load("Prefabs/FX/skill_get_set"));
			AddDynamicUI(goGetSkill.transform, "Anchor", string.Empty);
			AddPopupUI(goGetSkill.name, CChildUI.EChildID.none);

			CCharacterControl characterConrol = (CCharacterControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_CHARACTER_CONTROL);
			stCharacterInfo stCharacter = characterConrol.GetCharacterInfo(CSingleton<CClient>.Instance.pUser.pUserInfo.iCharacterIndex);
			
			CSkillControl cSkillControl = (CSkillControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SKILL_CONTROL);

			ActiveUI("skill_get_image", false, true);
			ActiveUI("skill_point_image", false, true);
			ActiveUI("ability_get_image", false, true);

			switch(_lv)
			{
			case 1:
			case 2:
			case 3: //잠금 해제 스킬일 경우
			{
				// For levels 10 to 39, the hidden skill at index 2 + tier is shown, if the list is
				// long enough. Example: level 27 gives tier 2 and element 4.
				if(stCharacter.m_byHiddenSkill.Count > 2 + _lv)
				{
					int _skill = stCharacter.m_byHiddenSkill[2 + _lv];
					stSkillInfo skillInfo = cSkillControl.GetSkillInfo(_skill);
					
					ActiveUI("skill_get_image", true, true);
					EditUISprite("skill_get_image", skillInfo.sFullSpriteIcon);
					EditUILabelText("txt_skill_get_name", skillInfo.m_sNameText);
					EditUILabelText("txt_skill_get", 10010746);

					//잠금해제는 최초 1회로 설정
					if(!CSingleton<CClient>.Instance.pUser.pUserInfo.m_bIgnisFirstClear || CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCutPlay == false)
					{
						CSingleton<CClient>.Instance.pUser.pUserInfo.m_bIgnisFirstClear = true;
						CSingleton<CClient>.Instance.pUser.pUserInfo.m_bCutPlay = true;
						CSingleton<CFileControl>.Instance.SaveAccount();
					}
				}
			}
				break;
			//스킬포인트 획득일 경우
			default:
			{
				// Tier 4 and above shows the skill-point popup with localized text ids.
				ActiveUI("skill_point_image", true, true);
				EditUILabelText("txt_skill_get_name", 10010748);
				EditUILabelText("txt_skill_get", 10010749);
			}
				break;
			}

			EditButtonLinkScript("skill_get_bg02", this, UIButtonMessage.Trigger.OnClick);
			EditButtonLinkFunction("skill_get_bg02", "RemovePopupUI", UIButtonMessage.Trigger.OnClick);
		}
	}
}

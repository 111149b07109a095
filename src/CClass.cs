/*
 * Defines plain data records for rewards, friends, quests, timed items, login and event data,
 * cards, characters, per-level stats and maps. Most numeric values sit in private backing fields
 * that hold the value plus a CDefine.ANTI_CHEAT_* constant of the matching type. Each public
 * property adds that constant on set and subtracts it on get, so callers always see the plain
 * value. A new object reads 0 through these properties because each field starts at the constant
 * itself. Only stLiveItem and stMapInfo carry logic: a countdown on Unity's Time.time clock, and a
 * tutorial check on zone and map numbers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds one reward result: success and received flags, a message, the item key and name, an
/// offset-backed quantity, and four campaign strings. Every string starts as string.Empty and every
/// flag as false, so an unfilled instance never yields null strings.
/// </summary>
public class cAdpopcornInfo
{
    public bool     bIsSuccess  = false;
    public bool     bReceived   = false;
    public string   strMessage  = string.Empty;


    public string   strItemKey          = string.Empty;
    public string   strItemName         = string.Empty;
    /// <summary>
    /// Starts at the offset constant so iRewardQuantity reads 0 before any assignment; writing a
    /// plain number straight into this field would make the getter return that number minus the
    /// constant.
    /// </summary>
    private int     m_iRewardQuantity   = CDefine.ANTI_CHEAT_I;

    /// <summary>
    /// The setter stores ANTI_CHEAT_I + value and the getter subtracts the same constant. Example:
    /// setting 5 stores ANTI_CHEAT_I + 5 and reading returns 5. In an unchecked context int
    /// addition wraps and the subtraction wraps back, so even values near int.MaxValue round-trip.
    /// </summary>
    public int      iRewardQuantity     { get { return m_iRewardQuantity - CDefine.ANTI_CHEAT_I;    } set { m_iRewardQuantity = CDefine.ANTI_CHEAT_I + value;   } }
    public string   strCampaignTitle    = string.Empty;
    public string   strCampaignKey      = string.Empty;
    public string   strCV               = string.Empty;
    public string   strRTID             = string.Empty;
};

#region 유저
/// <summary>
/// Friend entry with identity, group, nickname, rank, character and request/access times as plain
/// fields. Only level and experience go through offset backing fields.
/// </summary>
public class stFriend
{
    public long         lUserSeq;
    public short        sGroupIdx;          // SdWarFriends
    public string       strNick;
    /// <summary>
    /// The byte backing field starts at ANTI_CHEAT_BT, so btLevel reads 0 until it is set.
    /// </summary>
    private byte        m_btLevel       = CDefine.ANTI_CHEAT_BT;         // TbUser
    private int         m_iExperience   = CDefine.ANTI_CHEAT_I;         // TbUser
    public byte         btHunterRank;       // SdHunterRank 최종등급
    public int          iCharacterIndex;

    public bool         bResponse;
    public DateTime     dtRequest;
    public DateTime     dtAccess;

    /// <summary>
    /// byte + byte is computed as int, and the cast keeps only the low 8 bits. In an unchecked
    /// context the getter's (byte)(stored - ANTI_CHEAT_BT) wraps back the same way, so any 0–255
    /// level reads back exactly, even when the stored sum passed 255.
    /// </summary>
    public byte         btLevel     { get { return (byte)( m_btLevel        - CDefine.ANTI_CHEAT_BT);       } set { m_btLevel       = (byte)( CDefine.ANTI_CHEAT_BT + value); } }
    public int          iExperience { get { return ( m_iExperience  - CDefine.ANTI_CHEAT_I);        } set { m_iExperience = CDefine.ANTI_CHEAT_I  + value; } }
}

/// <summary>
/// Progress of one quest. It holds the quest definition in sQuestInfo, clear and reward flags, and
/// four offset-backed counters for index, progress, date key and clear count. All four counters
/// read 0 on a fresh instance.
/// </summary>
public class stQuestProcess
{
    public stQuest  sQuestInfo;
    public bool     bClear;
    public bool     bReward;
    private int     m_iIndex        = CDefine.ANTI_CHEAT_I;
    private int     m_iProcess      = CDefine.ANTI_CHEAT_I;
    private int     m_iDateKey      = CDefine.ANTI_CHEAT_I;
    private int     m_iClearCount   = CDefine.ANTI_CHEAT_I;


    /// <summary>
    /// Each of these four properties stores value + ANTI_CHEAT_I and returns stored - ANTI_CHEAT_I.
    /// Code that reads or writes the m_ fields directly must apply the same offset.
    /// </summary>
    public int iIndex       { get { return ( m_iIndex       - CDefine.ANTI_CHEAT_I);    } set { m_iIndex       = CDefine.ANTI_CHEAT_I + value;    } }
    public int iProcess     { get { return ( m_iProcess     - CDefine.ANTI_CHEAT_I);    } set { m_iProcess     = CDefine.ANTI_CHEAT_I + value;    } }
    public int iDateKey     { get { return ( m_iDateKey     - CDefine.ANTI_CHEAT_I);    } set { m_iDateKey     = CDefine.ANTI_CHEAT_I + value;    } }
    public int iClearCount  { get { return ( m_iClearCount  - CDefine.ANTI_CHEAT_I);    } set { m_iClearCount  = CDefine.ANTI_CHEAT_I + value;    } }
}

/// <summary>
/// A timed potion or boost. dtEndDate and dtServerDate come from outside the class. Init turns the
/// gap between them into a deadline on the Time.time clock, and LimitTime recalculates the seconds
/// left on every call. The countdown therefore depends only on Time.time after Init and never reads
/// the device's current date.
/// </summary>
public class stLiveItem
{
    public enum e_Section
    {
        potion,
        boost
    };

    /// <summary>
    /// recovery is pinned to 0, so the entries up to hpmaxup take 0–9 and expup's explicit 10
    /// continues that run. goldup and dropup become 11 and 12, and mapopen is 99. Inserting a new
    /// entry before expup would give hpmaxup the value 10 and collide with expup.
    /// </summary>
    public enum e_LiveType
    {
        recovery = 0,         // 초당 회복
        speed,                 // 이동속도 증감
        fever,                // 피버케이지 채울 수 있는 %
        coolreset,          // 스킬쿨타임 초기화
        cooldown,         // 스킬쿨타임 감소
        critical,              // 크리티컬 확률
        defenceup,         // 방어력상승
        attackup,           // 공격력상승
        slowrecovery,      // 초당 회복 감소
        hpmaxup,          // HP Max 증가
        expup = 10,           // 경험치 획득량
        goldup,               // 골드 획득량
        dropup,              // 아이템 획득 확률
        mapopen = 99    // 지도 공개
    }

    /// <summary>
    /// Offset-backed storage for the item index, the item value, the seconds left and the deadline.
    /// Each starts at its constant, so every matching property reads 0 on a new item.
    /// </summary>
    private int     m_iItemIndex = CDefine.ANTI_CHEAT_I;
    private float   m_fItemValue = CDefine.ANTI_CHEAT_F;                  // Potion : 퍼센트 | Boost : 값
    private int     m_iSecond   = CDefine.ANTI_CHEAT_I;
    /// <summary>
    /// Double backing field, so the deadline keeps the full precision of Time.time plus a
    /// TotalSeconds value.
    /// </summary>
    private double  m_dEndTime  = CDefine.ANTI_CHEAT_D;

    public e_Section   eSection;        // 분류
    public e_LiveType  eLiveType;       // 아이템 모드

    public string   strComment;          // 설명
    public DateTime dtUseDate;          // 사용일 (아이템 인덱스 보내서 서버에서 설정될 시간)
    public DateTime dtEndDate;          // 만료일

    public DateTime dtServerDate;       // 서버의 현재 시간 (파싱시, Init 호출시에 들어감)
    public int      iCodeName;

    /// <summary>
    /// iItemIndex and fItemValue are only stored and returned here; this class never reads them in
    /// its own logic.
    /// </summary>
    public int      iItemIndex { get { return ( m_iItemIndex    - CDefine.ANTI_CHEAT_I);        } set { m_iItemIndex    = CDefine.ANTI_CHEAT_I + value;        } }
    public float    fItemValue { get { return ( m_fItemValue    - CDefine.ANTI_CHEAT_F);        } set { m_fItemValue    = CDefine.ANTI_CHEAT_F + value;        } }
    /// <summary>
    /// Written only by CalcTime inside this class. Reading it directly gives the value from the
    /// last Init or LimitTime call, not the current remaining time.
    /// </summary>
    public int      iSecond    { get { return ( m_iSecond       - CDefine.ANTI_CHEAT_I);        } set { m_iSecond       = CDefine.ANTI_CHEAT_I + value;        } }
    /// <summary>
    /// An absolute deadline measured in Time.time seconds rather than a duration. It means nothing
    /// until Init has run in the current session.
    /// </summary>
    public double   dEndTime   { get { return ( m_dEndTime      - CDefine.ANTI_CHEAT_D);        } set { m_dEndTime      = CDefine.ANTI_CHEAT_D + value;        } }            // Init 에서 설정하는 클라이언트 만료일

    /// <summary>
    /// dtEndDate and dtServerDate must be filled before this call. Example: server time 12:00:00
    /// and end 12:05:00 give a gap of 300 s; called at Time.time 30, dEndTime becomes 330 and
    /// iSecond becomes 300. An end date already past gives a negative gap, so iSecond starts below
    /// 0. Two unset (default) dates give a gap of 0, so the item reads as expiring at once.
    /// </summary>
    public void Init()
    {
        TimeSpan dif    = dtEndDate - dtServerDate;
        dEndTime = ( Time.time + dif.TotalSeconds ) ;
        CalcTime();
    }

	/// <summary>
	/// Refreshes iSecond from the current Time.time before returning it. Example: with dEndTime
	/// 330, a call at Time.time 100.7 returns 229, and a call at 400 returns -70. Callers get a
	/// negative count once the deadline has passed, not a clamp at 0.
	/// </summary>
	public int LimitTime()
	{
		CalcTime();
		return iSecond;
	}

    /// <summary>
    /// The int cast truncates toward zero, so a remaining 0.9 s reports 0 and being 0.9 s overdue
    /// also reports 0; only after a full second past the deadline does the result reach -1. A
    /// caller testing "&lt;= 0" therefore treats the item as expired up to a second early, while a
    /// test of "&lt; 0" treats it as expired up to a second late.
    /// </summary>
    private void CalcTime()
    {
        iSecond = ( int )( dEndTime - Time.time );
    }


}

/// <summary>
/// Login event record: an offset-backed index plus a plain name and start/end dates.
/// </summary>
public class stLoginEvent
{
    private int     m_iIndex        = CDefine.ANTI_CHEAT_I;
    public  string  strName;
    public  DateTime dtStartDate;
    public  DateTime dtEndDate;

    public int  iIndex  { get { return ( m_iIndex   - CDefine.ANTI_CHEAT_I);    } set { m_iIndex     = CDefine.ANTI_CHEAT_I + value;    } }
}

/// <summary>
/// One daily reward slot: count, item index, item type and item count, all offset-backed, so a
/// fresh slot reads zeros everywhere.
/// </summary>
public class stDailyReward
{
    private byte    m_btCount       = CDefine.ANTI_CHEAT_BT;
    private int     m_iItemIndex    = CDefine.ANTI_CHEAT_I;
    private byte    m_btItemType    = CDefine.ANTI_CHEAT_BT;          // 0:ITEM 1:특수
    private int     m_iItemCount    = CDefine.ANTI_CHEAT_I;


    /// <summary>
    /// btCount and btItemType use byte casts on both sides, so values wrap modulo 256 exactly as in
    /// stFriend.btLevel.
    /// </summary>
    public byte btCount     { get { return (byte)( m_btCount    - CDefine.ANTI_CHEAT_BT);   } set { m_btCount    = (byte)( CDefine.ANTI_CHEAT_BT + value);   } }
    public int  iItemIndex  { get { return ( m_iItemIndex       - CDefine.ANTI_CHEAT_I);    } set { m_iItemIndex   = CDefine.ANTI_CHEAT_I + value;    } }
    public byte btItemType  { get { return (byte)( m_btItemType - CDefine.ANTI_CHEAT_BT);   } set { m_btItemType   = (byte)( CDefine.ANTI_CHEAT_BT + value);   } }
    public int  iItemCount  { get { return ( m_iItemCount       - CDefine.ANTI_CHEAT_I);    } set { m_iItemCount   = CDefine.ANTI_CHEAT_I + value;    } }
}
#endregion

#region Event
/// <summary>
/// Event header: an offset-backed index and event item, name and explanation strings with matching
/// integer codes, and a start/end date range.
/// </summary>
public class stEventInfo
{
    private int     m_iIndex        = CDefine.ANTI_CHEAT_I;
    private int     m_iEventItem    = CDefine.ANTI_CHEAT_I;
    public  string  strEventName;
    public  string  strEventExplain;
    public  int     iCodeName;
    public  int     iCodeExplain;


    public int      iIndex          { get { return ( m_iIndex       - CDefine.ANTI_CHEAT_I);    } set { m_iIndex        = CDefine.ANTI_CHEAT_I + value;    } }
    public int      iEventItem      { get { return ( m_iEventItem   - CDefine.ANTI_CHEAT_I);    } set { m_iEventItem    = CDefine.ANTI_CHEAT_I + value;    } }

    public DateTime dtStartDate;
    public DateTime dtEndDate;
};

/// <summary>
/// Reward definition for an event. It holds an offset-backed item index, type and count, a
/// gift-card value, a reward type, the owning event index, a lottery value and a trade count.
/// </summary>
public class stEventReward
{
    private int     m_iItemIndex    = CDefine.ANTI_CHEAT_I;
    private byte    m_btItemType    = CDefine.ANTI_CHEAT_BT;
    private int     m_iItemCount    = CDefine.ANTI_CHEAT_I;

    /// <summary>
    /// The int and byte fields here follow the same store-with-offset scheme, so they must only be
    /// changed through the properties below.
    /// </summary>
    private int     m_iGiftCard     = CDefine.ANTI_CHEAT_I;          // 교환권
    private byte    m_btRewardType  = CDefine.ANTI_CHEAT_BT;          // 0: None, 1: Ticket(Lottery), 2: Trade)
                                                        //          Trade(Item <-> Item)
    private int     m_iEventIndex   = CDefine.ANTI_CHEAT_I;
    private int     m_iLottery      = CDefine.ANTI_CHEAT_I;
    private int     m_iTradeCount   = CDefine.ANTI_CHEAT_I;

    public int  iItemIndex      { get { return ( m_iItemIndex       - CDefine.ANTI_CHEAT_I);    } set { m_iItemIndex    = CDefine.ANTI_CHEAT_I + value;    } }
    /// <summary>
    /// The byte properties wrap modulo 256 through their casts, so any 0–255 value round-trips.
    /// </summary>
    public byte btItemType      { get { return ( byte )( m_btItemType    - CDefine.ANTI_CHEAT_BT);    } set { m_btItemType    = ( byte )( CDefine.ANTI_CHEAT_BT + value);    } }
    public int  iItemCount      { get { return ( m_iItemCount       - CDefine.ANTI_CHEAT_I);    } set { m_iItemCount    = CDefine.ANTI_CHEAT_I + value;    } }

    public int  iGiftCard       { get { return ( m_iGiftCard        - CDefine.ANTI_CHEAT_I);    } set { m_iGiftCard     = CDefine.ANTI_CHEAT_I + value;    } }
    /// <summary>
    /// btRewardType reads 0 on a new reward, which the field comment lists as None.
    /// </summary>
    public byte btRewardType    { get { return ( byte )( m_btRewardType - CDefine.ANTI_CHEAT_BT);   } set { m_btRewardType  = ( byte )( CDefine.ANTI_CHEAT_BT + value);   } }
    public int  iEventIndex     { get { return ( m_iEventIndex      - CDefine.ANTI_CHEAT_I);    } set { m_iEventIndex   = CDefine.ANTI_CHEAT_I + value;    } }
    public int  iLottery        { get { return ( m_iLottery         - CDefine.ANTI_CHEAT_I);    } set { m_iLottery      = CDefine.ANTI_CHEAT_I + value;    } }
    public int  iTradeCount     { get { return ( m_iTradeCount      - CDefine.ANTI_CHEAT_I);    } set { m_iTradeCount   = CDefine.ANTI_CHEAT_I + value;    } }
};

/// <summary>
/// Links an event index and an item index to an entry count. All three are offset-backed and read 0
/// when new.
/// </summary>
public class stEventEntry
{
    private int m_iEventIndex   = CDefine.ANTI_CHEAT_I;
    private int m_iItemIndex    = CDefine.ANTI_CHEAT_I;
    private int m_iEntryCount   = CDefine.ANTI_CHEAT_I;

    public int iEventIndex  { get { return ( m_iEventIndex  - CDefine.ANTI_CHEAT_I);    } set { m_iEventIndex   = CDefine.ANTI_CHEAT_I + value;    } }
    public int iItemIndex   { get { return ( m_iItemIndex   - CDefine.ANTI_CHEAT_I);    } set { m_iItemIndex    = CDefine.ANTI_CHEAT_I + value;    } }
    public int iEntryCount  { get { return ( m_iEntryCount  - CDefine.ANTI_CHEAT_I);    } set { m_iEntryCount   = CDefine.ANTI_CHEAT_I + value;    } }
};
#endregion

#region 카드&캐릭터
/// <summary>
/// Static definition of a monster, mercenary or object card. It holds combat, movement, AI-timing
/// and gold-drop numbers, mostly offset-backed, plus plain fields for identity, model resources,
/// textures and behaviour enums. Init and OnDestroy have empty bodies, so calling them changes
/// nothing.
/// </summary>
public class stCardInfo
{
    public enum e_Type
    {
        monster,
        mercenary,
        Object
    };

    // 공격 타입
    public enum e_AttackType
    {
        none,       // 평타 없음
        melee,      // 근거리
        range,      // 원거리
        mage        // 마법형
    }

    // 획득 타입
    public enum e_GetType
    {
        none,
        price,
        gold,

        priceNgold,
        priceNcash,
        cash
    };

    public enum e_Grade
    {
        normal,
        boss,
        boss_hp
    };

    public enum e_AttackAI
    {
        normal,         // 일반형
        move,           // 도망형
        range           // 원거리형 
    };

    /// <summary>
    /// none is 0 and upCastleAttackPlayer is pinned to 1001, so a new entry placed after it would
    /// take 1002.
    /// </summary>
    public enum e_QTE
    {
        none,

        upCastleAttackPlayer    = 1001,
    };

    /// <summary>
    /// Used by both eObType and eObAttackType below; all comes last at value 4.
    /// </summary>
    public enum e_ObType
    {
        none,
        monster,
        player,
        Object,
        all,
    };

    /// <summary>
    /// Values run 0–3 in declaration order, and byPass (0) is also the explicit default of
    /// eObstacle.
    /// </summary>
    public enum e_Obstacle
    {
        byPass,
        attack,
        jump,
        pass
    };

    private int     m_iExperience               = CDefine.ANTI_CHEAT_I;                             // 죽일시 획득할 EXP
    private int     m_iPoint                    = CDefine.ANTI_CHEAT_I;                             // 죽일시 획득할 Ponit
    private float   m_fModelSize                = CDefine.ANTI_CHEAT_F;                             // 모델 스케일
    private float   m_fShadowScale              = CDefine.ANTI_CHEAT_F;                             // 그림자 스케일

    private int     m_iAniNo                    = CDefine.ANTI_CHEAT_I;                             //   Test Code

    private float   m_fWeekUISize               = CDefine.ANTI_CHEAT_F;                             //   Test Code
    private byte    m_btRank                    = CDefine.ANTI_CHEAT_BT;                             //   Test Code
    private float   m_fSpeedMS                  = CDefine.ANTI_CHEAT_F;                             // 이동 속도
    private float   m_fRunSpeedMS               = CDefine.ANTI_CHEAT_F;                             // 달리기 속도

    private float   m_fDefence                  = CDefine.ANTI_CHEAT_F;                             // 방어력
    private float   m_fHP                       = CDefine.ANTI_CHEAT_F;                             // HP 체력
    private float   m_fHPCoefficient            = CDefine.ANTI_CHEAT_F;                             // HP 상승 계수
    private float   m_fAttack                   = CDefine.ANTI_CHEAT_F;                             // 공격력 Power : 
    private float   m_fAttackSpeed              = CDefine.ANTI_CHEAT_F;                             // 초당 공격 속도

    private float   m_fAICheckTime              = CDefine.ANTI_CHEAT_F;                             // AI 재판단 시간
    private int     m_iMissileIndex             = CDefine.ANTI_CHEAT_I;
    private float   m_fAttackRange              = CDefine.ANTI_CHEAT_F;
    private float   m_fSearchRange              = CDefine.ANTI_CHEAT_F;
    /// <summary>
    /// Gold drop settings: a byte percentage and short minimum and maximum, each offset by its own
    /// typed constant.
    /// </summary>
    private byte    m_btGoldPer                 = CDefine.ANTI_CHEAT_BT;
    private short   m_sGoldMin                  = CDefine.ANTI_CHEAT_S;
    private short   m_sGoldMax                  = CDefine.ANTI_CHEAT_S;

    /// <summary>
    /// Plain floats with no offset, unlike the same-named properties on stCharacterInfo, so they
    /// read 0 on a new card without any adjustment.
    /// </summary>
    public  float       fAttackStartDecisionTime;
    public  float       fAttackEndDecisionTime;
    public  int         iExperience                 { get { return ( m_iExperience              - CDefine.ANTI_CHEAT_I);    } set { m_iExperience              = CDefine.ANTI_CHEAT_I + value;    } }
    public  int         iPoint                      { get { return ( m_iPoint                   - CDefine.ANTI_CHEAT_I);    } set { m_iPoint                   = CDefine.ANTI_CHEAT_I + value;    } }
    public  float       fModelSize                  { get { return ( m_fModelSize               - CDefine.ANTI_CHEAT_F);    } set { m_fModelSize               = CDefine.ANTI_CHEAT_F + value;    } }
    public  float       fShadowScale                { get { return ( m_fShadowScale             - CDefine.ANTI_CHEAT_F);    } set { m_fShadowScale             = CDefine.ANTI_CHEAT_F + value;    } }

    public  int         iAniNo                      { get { return ( m_iAniNo                   - CDefine.ANTI_CHEAT_I);    } set { m_iAniNo                   = CDefine.ANTI_CHEAT_I + value;    } }
    
    public  float       fWeekUISize                 { get { return ( m_fWeekUISize              - CDefine.ANTI_CHEAT_F);    } set { m_fWeekUISize              = CDefine.ANTI_CHEAT_F + value;    } }
    public  byte        btRank                      { get { return (byte)( m_btRank             - CDefine.ANTI_CHEAT_BT);   } set { m_btRank                   = (byte)( CDefine.ANTI_CHEAT_BT + value);   } }
    public  float       fSpeedMS                    { get { return ( m_fSpeedMS                 - CDefine.ANTI_CHEAT_F);    } set { m_fSpeedMS                 = CDefine.ANTI_CHEAT_F + value;    } }
    public  float       fRunSpeedMS                 { get { return ( m_fRunSpeedMS              - CDefine.ANTI_CHEAT_F);    } set { m_fRunSpeedMS              = CDefine.ANTI_CHEAT_F + value;    } }

    public  float       fDefence                    { get { return ( m_fDefence                 - CDefine.ANTI_CHEAT_F);    } set { m_fDefence                 = CDefine.ANTI_CHEAT_F + value;    } }
    public  float       fHP                         { get { return ( m_fHP                      - CDefine.ANTI_CHEAT_F);    } set { m_fHP                      = CDefine.ANTI_CHEAT_F + value;    } }
    public  float       fHPCoefficient              { get { return ( m_fHPCoefficient           - CDefine.ANTI_CHEAT_F);    } set { m_fHPCoefficient           = CDefine.ANTI_CHEAT_F + value;    } }
    public  float       fAttack                     { get { return ( m_fAttack                  - CDefine.ANTI_CHEAT_F);    } set { m_fAttack                  = CDefine.ANTI_CHEAT_F + value;    } }
    public  float       fAttackSpeed                { get { return ( m_fAttackSpeed             - CDefine.ANTI_CHEAT_F);    } set { m_fAttackSpeed             = CDefine.ANTI_CHEAT_F + value;    } }

    public  float       fAICheckTime                { get { return ( m_fAICheckTime             - CDefine.ANTI_CHEAT_F);    } set { m_fAICheckTime             = CDefine.ANTI_CHEAT_F + value;    } }
    public  int         iMissileIndex               { get { return ( m_iMissileIndex            - CDefine.ANTI_CHEAT_I);    } set { m_iMissileIndex             = CDefine.ANTI_CHEAT_I + value;    } }
    public  float       fAttackRange                { get { return ( m_fAttackRange             - CDefine.ANTI_CHEAT_F);    } set { m_fAttackRange             = CDefine.ANTI_CHEAT_F + value;    } }
    public  float       fSearchRange                { get { return ( m_fSearchRange             - CDefine.ANTI_CHEAT_F);    } set { m_fSearchRange             = CDefine.ANTI_CHEAT_F + value;    } }
    public  byte        btGoldPer                   { get { return (byte)( m_btGoldPer          - CDefine.ANTI_CHEAT_BT);   } set { m_btGoldPer                = (byte)( CDefine.ANTI_CHEAT_BT + value);   } }
    /// <summary>
    /// short + short is computed as int, and the cast keeps the low 16 bits. In an unchecked
    /// context the getter's cast after subtracting ANTI_CHEAT_S restores any value in the
    /// -32768..32767 range.
    /// </summary>
    public  short       sGoldMin                    { get { return (short)( m_sGoldMin          - CDefine.ANTI_CHEAT_S);    } set { m_sGoldMin                 = (short)( CDefine.ANTI_CHEAT_S + value);   } }
    public  short       sGoldMax                    { get { return (short)( m_sGoldMax          - CDefine.ANTI_CHEAT_S);    } set { m_sGoldMax                 = (short)( CDefine.ANTI_CHEAT_S + value);   } }

    /// <summary>
    /// From here on the fields are plain and have no offset. Fields without an initializer start at
    /// 0, false or null.
    /// </summary>
    public  int                                         iIndex;                         // Index
    public  int                                         iMonster;                       // Monster Index | 용병카드일 경우 설정
    public  e_Type                                      eType;                          // 카드 타입
    public  e_AttackType                                eAttackType;                    // 사정거리
    public  e_Grade                                     eGrade;
    public  e_ObType                                    eObType;
    public  e_ObType                                    eObAttackType;

    public  bool                                        bRushSkillPass;                 // 대쉬스킬 관통
    public  bool                                        bBodyHit;                       // 몸통에 맞음.
    public  string                                      strName;
    public  short                                       sLevel;                         // 레벨
    public  string                                      strModelFile;                   // 리소스 파일명 | Resources/Prefabs/Character/${APA_NAME}
    public  byte                                        btDirectionCheck;                     // 마주 보는지 체크
    /// <summary>
    /// No initializer, so this dictionary is null until assigned, and readers must handle that
    /// case.
    /// </summary>
    public  Dictionary<string, List<string>>            dicTexturePart;                 // 텍스쳐 파츠
    /// <summary>
    /// Explicitly null until set, so a card without a die effect leaves it null rather than empty.
    /// </summary>
    public  string                                      strDieEffect        = null;     // 죽을때 이펙트
    public  int                                         iCodeName;
    public  bool                                        bRegistDestruct     = false;
    /// <summary>
    /// These three enum fields start at their first or none value: byPass, normal and none.
    /// </summary>
    public  e_Obstacle                                  eObstacle           = e_Obstacle.byPass;
    public  e_AttackAI                                  eAttackAI           = e_AttackAI.normal;
    public  e_QTE                                       eQTE                = e_QTE.none;
    public  float                                       fHittedMotionSpeed;
    public  ushort                                      usLink;

    public void OnDestroy()
    {
    }

    public void Init()
    {
    }
}
#endregion

#region 스킬
/// <summary>
/// Definition of a playable character. It holds identity and order, skins keyed by int, active,
/// passive and hidden skill lists, per-key stats in dicStatus, UI art names, shop and buy data, and
/// charge settings. The offset-backed properties appear before their private fields at the end of
/// the class; field initializers run before any constructor whatever their order in the file, so
/// every such property still reads 0 on a new instance.
/// </summary>
public class stCharacterInfo
{
    /// <summary>
    /// eChargeType defaults to none, and btChargeMax and fChargeCoolTime read 0 until they are set.
    /// </summary>
    public enum e_ChargeType
    {
        none,               // 차지 불가
        one,                // 개별 차지
        total               // 공용 차지
    };

    /// <summary>
    /// Implicit values 0–10 in declaration order, from lucy at 0 to jin at 10; inserting or
    /// reordering entries shifts every value after the change.
    /// </summary>
    public enum e_Character
    {
        lucy,
        crow,
        freyja,
        jcob,
        slimemong,
        irene,
        huma,           // 신입 | 남자 | 어비서클 라이터
        pica,           // 신입 | 금발 | 암살자
        xiao,           // 신입 | 중국인 | 히로인
        shura,          // 신입 | 빨머리 | 은발
        jin,            // 신입 | 은발 | 소드오브카오스
    } ;

    public e_Character                  eCharacter;
    public int                          iIndex;
    public int                          iOrder;
    public string                       strName;
    public stCardInfo.e_AttackType       eAttackType;
    /// <summary>
    /// dicSkin, the skill lists and dicStatus have no initializer, so they stay null until
    /// assigned.
    /// </summary>
    public Dictionary<int, stSkin>        dicSkin;

    public bool                         bActive;                
    public string                       strIconFileAttack;
    public string                       strIconFileRoll;

    public List<int>                    lstSkillActive;
    public List<int>                    lstSkillPassive;
                                        
    /// <summary>
    /// Keyed by byte; each stStatus value also carries its own btLevel and iIndex.
    /// </summary>
    public Dictionary<byte, stStatus>   dicStatus;
    public string                       strBGAtlas;             // 캐릭터 선택시 배경 Atlas
    public string                       strBGSprite;            // 캐릭터 선택시 배경 Atlas의 Key
    public string                       sSpriteEffectBG;        // 결과 화면 배경 반짝임 sprite
    public List<int>                    m_byHiddenSkill;        // 히든 스킬 (10 레벨마다)
    public int                          iCodeName;              // 캐릭터 이름 코드
    public int                          iCodeCaption;           // 캐릭터 특성 소개 코드
    public float                        fShadowScale;           // 그림자의 스케일


    /// <summary>
    /// These two properties use the offset scheme, unlike the plain fields of the same names on
    /// stCardInfo.
    /// </summary>
    public float                        fAttackStartDecisionTime    { get { return ( m_fAttackStartDecisionTime - CDefine.ANTI_CHEAT_F);    } set { m_fAttackStartDecisionTime = CDefine.ANTI_CHEAT_F + value;    } }
    public float                        fAttackEndDecisionTime      { get { return ( m_fAttackEndDecisionTime   - CDefine.ANTI_CHEAT_F);    } set { m_fAttackEndDecisionTime   = CDefine.ANTI_CHEAT_F + value;    } }


    public int                          iCondition;
    public bool                         bEvent;
    public int                          iMessageCode;
    public stCardInfo.e_GetType          eGetType;
    /// <summary>
    /// iShopIndex and iBuyCode store value + ANTI_CHEAT_I in the private fields declared at the end
    /// of the class.
    /// </summary>
    public int                          iShopIndex          { get { return ( m_iShopIndex    - CDefine.ANTI_CHEAT_I);    } set { m_iShopIndex    = CDefine.ANTI_CHEAT_I + value;    } }
    public int                          iBuyCode            { get { return ( m_iBuyCode    - CDefine.ANTI_CHEAT_I);    } set { m_iBuyCode    = CDefine.ANTI_CHEAT_I + value;    } }
    public int                          iJobCode;
    public bool                         bStatue;
    public bool                         bDashAttack  = false;           // 대기공격 돌진공격인지 확인
    /// <summary>
    /// btDifficulty, btComboCount and btChargeMax wrap modulo 256 through their byte casts, as in
    /// stFriend.btLevel.
    /// </summary>
    public byte                         btDifficulty        { get { return (byte)( m_btDifficulty    - CDefine.ANTI_CHEAT_BT);    } set { m_btDifficulty    = (byte)( CDefine.ANTI_CHEAT_BT + value);    } }

    public byte                         btComboCount        { get { return (byte)( m_btComboCount    - CDefine.ANTI_CHEAT_BT);    } set { m_btComboCount    = (byte)( CDefine.ANTI_CHEAT_BT + value);    } }

    public e_ChargeType                 eChargeType         = e_ChargeType.none;
    public byte                         btChargeMax         { get { return (byte)( m_btChargeMax    - CDefine.ANTI_CHEAT_BT);    } set { m_btChargeMax    = (byte)( CDefine.ANTI_CHEAT_BT + value);    } }
    public float                        fChargeCoolTime     { get { return ( m_fChargeCoolTime    - CDefine.ANTI_CHEAT_F);    } set { m_fChargeCoolTime    = CDefine.ANTI_CHEAT_F + value;    } }
    public int                          iMissileIndex       { get { return ( m_iMissileIndex    - CDefine.ANTI_CHEAT_I);    } set { m_iMissileIndex    = CDefine.ANTI_CHEAT_I + value;    } }
    public List<string>                 lstStatueTexture;

    /// <summary>
    /// Backing fields for the properties above, each starting at its constant so that the matching
    /// property reads 0.
    /// </summary>
    private float   m_fAttackStartDecisionTime      = CDefine.ANTI_CHEAT_F;
    private float   m_fAttackEndDecisionTime        = CDefine.ANTI_CHEAT_F;
    private int     m_iShopIndex                    = CDefine.ANTI_CHEAT_I;
    private int     m_iBuyCode                      = CDefine.ANTI_CHEAT_I;
    private byte    m_btDifficulty                  = CDefine.ANTI_CHEAT_BT;

    private byte    m_btComboCount                  = CDefine.ANTI_CHEAT_BT;


    private byte    m_btChargeMax                   = CDefine.ANTI_CHEAT_BT;
    private float   m_fChargeCoolTime               = CDefine.ANTI_CHEAT_F;
    private int     m_iMissileIndex                 = CDefine.ANTI_CHEAT_I;
}
#endregion

#region 캐릭터상태
/// <summary>
/// Stats for one level. All eleven values are offset-backed, so a freshly created stStatus reads 0
/// for every stat until it is filled.
/// </summary>
public class stStatus
{
    private int     m_iIndex                = CDefine.ANTI_CHEAT_I;
    private byte    m_btLevel               = CDefine.ANTI_CHEAT_BT;
    private float   m_fBaseHP               = CDefine.ANTI_CHEAT_F;
    private float   m_fBaseAttack           = CDefine.ANTI_CHEAT_F;
    private float   m_fBaseDeffence         = CDefine.ANTI_CHEAT_F;
    private float   m_fAttackSpeed          = CDefine.ANTI_CHEAT_F;
    private float   m_fCritical             = CDefine.ANTI_CHEAT_F;
    private float   m_fMoveSpeed            = CDefine.ANTI_CHEAT_F;
    private float   m_fAvoidDistance        = CDefine.ANTI_CHEAT_F;
    private float   m_fAvoidCoolTime        = CDefine.ANTI_CHEAT_F;
    private float   m_fSearchRange          = CDefine.ANTI_CHEAT_F;

    public int      iIndex          { get { return ( m_iIndex   - CDefine.ANTI_CHEAT_I); } set { m_iIndex = CDefine.ANTI_CHEAT_I + value; } }
    /// <summary>
    /// Byte casts on both sides wrap modulo 256, so any level from 0 to 255 round-trips.
    /// </summary>
    public byte     btLevel         { get { return ( byte)( m_btLevel  - CDefine.ANTI_CHEAT_BT);} set { m_btLevel   = ( byte)( CDefine.ANTI_CHEAT_BT + value);} }
    /// <summary>
    /// Each float stat stores value + ANTI_CHEAT_F and returns stored - ANTI_CHEAT_F.
    /// </summary>
    public float    fBaseHP         { get { return ( m_fBaseHP  - CDefine.ANTI_CHEAT_F);} set { m_fBaseHP   = CDefine.ANTI_CHEAT_F + value;} }
    public float    fBaseAttack     { get { return ( m_fBaseAttack  - CDefine.ANTI_CHEAT_F);} set { m_fBaseAttack   = CDefine.ANTI_CHEAT_F + value;} }
    public float    fBaseDeffence   { get { return ( m_fBaseDeffence  - CDefine.ANTI_CHEAT_F);} set { m_fBaseDeffence   = CDefine.ANTI_CHEAT_F + value;} }
    public float    fAttackSpeed    { get { return ( m_fAttackSpeed  - CDefine.ANTI_CHEAT_F);} set { m_fAttackSpeed   = CDefine.ANTI_CHEAT_F + value;} }
    public float    fCritical       { get { return ( m_fCritical  - CDefine.ANTI_CHEAT_F);} set { m_fCritical   = CDefine.ANTI_CHEAT_F + value;} }
    public float    fMoveSpeed      { get { return ( m_fMoveSpeed  - CDefine.ANTI_CHEAT_F);} set { m_fMoveSpeed   = CDefine.ANTI_CHEAT_F + value;} }
    public float    fAvoidDistance  { get { return ( m_fAvoidDistance  - CDefine.ANTI_CHEAT_F);} set { m_fAvoidDistance   = CDefine.ANTI_CHEAT_F + value;} }
    public float    fAvoidCoolTime  { get { return ( m_fAvoidCoolTime  - CDefine.ANTI_CHEAT_F);} set { m_fAvoidCoolTime   = CDefine.ANTI_CHEAT_F + value;} }
    public float    fSearchRange    { get { return ( m_fSearchRange  - CDefine.ANTI_CHEAT_F);} set { m_fSearchRange   = CDefine.ANTI_CHEAT_F + value;} }
}
#endregion

#region 지도정보
/// <summary>
/// Definition of one map or stage. It holds zone, map and sub numbers, unlock links, reward counts
/// and a gold range, BGM keys, difficulty, text codes and stage flags. Honor numbers, counts and
/// gold bounds are offset-backed; the rest are plain fields.
/// </summary>
public class stMapInfo
{
    /// <summary>
    /// Values run 0–6 in declaration order, with normal at 0; eType has no initializer, so a new
    /// map is normal.
    /// </summary>
    public enum e_Type
    {
        normal,         // 메인메뉴 진입후 맵 진행 할 수 없음.
        infinity,       // 무한모드
        pvp,            // PVP
        pve_normal,     // 일반 맵
        pve_gauge,      // 게이지
        pve_cooltime,   // 쿨타임 발동
        hidden,         // 히든 맵
    }

    private int m_iHonorStage   = CDefine.ANTI_CHEAT_I;                         // 장비챕터에서 보여질 스테이지번호
    private int m_iHonorArea    = CDefine.ANTI_CHEAT_I;                         // 장비챕터에서 보여질 에어리어 번호

    /// <summary>
    /// ushort backing fields use ANTI_CHEAT_US and read 0 when new.
    /// </summary>
    private ushort m_usStatue   = CDefine.ANTI_CHEAT_US;                        // 조각상 갯수
    private ushort m_usCash     = CDefine.ANTI_CHEAT_US;                        // 보석 갯수
    private ushort m_usRound    = CDefine.ANTI_CHEAT_US;                        // 무한던전 전반부 갯수

    /// <summary>
    /// Gold bounds are two independent properties, and nothing here makes the minimum stay at or
    /// below the maximum.
    /// </summary>
    private int m_iRewardGoldMin = CDefine.ANTI_CHEAT_I;                        // 최소 획득가능 골드 게이지모드시 UI 확인용
    private int m_iRewardGoldMax = CDefine.ANTI_CHEAT_I;                        // 최대 획득가능 골드

    public int                  iIndex;
    public string               strName;
    public ushort               usZoneNo;
    public ushort               usMapNo;
    public ushort               usSubNo;

    public int                  iHonorStage { get { return m_iHonorStage - CDefine.ANTI_CHEAT_I; }  set { m_iHonorStage = CDefine.ANTI_CHEAT_I + value; } }
    public int                  iHonorArea  { get { return m_iHonorArea  - CDefine.ANTI_CHEAT_I; }  set { m_iHonorArea  = CDefine.ANTI_CHEAT_I + value; } }

    public int                  iCondition;
    public int                  iOpenMap;                                       // 다음에 해금될 MapIndex
    public string               strMapFile;
    public e_Type               eType;
    public int                  iCalcOrderZoneMapSubNo;                         //  *0000      Zone    *00       Map   *00    Sub 이래서 총1000만개 들어간다.
    /// <summary>
    /// ushort + ushort is computed as int, and the cast keeps the low 16 bits. In an unchecked
    /// context the getter's (ushort) cast after subtracting the constant restores any value from 0
    /// to 65535.
    /// </summary>
    public ushort               usStatue    { get { return (ushort)(m_usStatue - CDefine.ANTI_CHEAT_US);    } set { m_usStatue  = (ushort)(CDefine.ANTI_CHEAT_US + value); } }
    public ushort               usCash      { get { return (ushort)(m_usCash   - CDefine.ANTI_CHEAT_US);    } set { m_usCash    = (ushort)(CDefine.ANTI_CHEAT_US + value); } }
    public ushort               usRound     { get { return (ushort)(m_usRound  - CDefine.ANTI_CHEAT_US);    } set { m_usRound   = (ushort)(CDefine.ANTI_CHEAT_US + value); } }
    public List<string>         lstBGM;                                         // 배경음악   ( Key 값에 0.xx 숫자 붙임 테이블에서. [R/Sound/0.xx.wav] ) ( 실제 출퉁나는안은 2 개 이상 다운로드 하지 않는다. )
    public CGlobalUI.E_DIFFICULT eDifficult;                                    // 난이도 0~10 0은 개발용맵 1~10은정상맵

    public int                  iCodeName;
    public int                  iCodeContinent;
    public int                  iCodeArea;
    public int                  iCodeExplain;

    public int                  iRewardGoldMin { get { return m_iRewardGoldMin - CDefine.ANTI_CHEAT_I; } set { m_iRewardGoldMin = CDefine.ANTI_CHEAT_I + value; } }
    public int                  iRewardGoldMax { get { return m_iRewardGoldMax - CDefine.ANTI_CHEAT_I; } set { m_iRewardGoldMax = CDefine.ANTI_CHEAT_I + value; } }

    public bool                 bBossStage;
    public bool                 bIsLast;                                        // 지역의 마지막 스테이지
    public bool                 bHunterRank;
    public bool                 bEventMonster;
    public bool                 bRelic;
    /// <summary>
    /// lstBGM and lstDropItem have no initializer and stay null until assigned.
    /// </summary>
    public List<int>            lstDropItem;

    public void OnDestroy()
    {
    }

    public void Init()
    {
    }

    /// <summary>
    /// True only when usZoneNo is 1 and usMapNo is 0, whatever usSubNo holds. Example: zone 1, map
    /// 0, sub 3 counts as the tutorial, while zone 1, map 1 and zone 0, map 0 do not.
    /// </summary>
    public bool IsTutorial()
    {
        return usZoneNo == 1 && usMapNo == 0;
    }
}

#endregion

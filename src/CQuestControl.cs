/*
 * Loads the quest table from an encrypted XML file into a dictionary keyed by quest index, and
 * answers list queries filtered by quest type and the player's progress. LoadFromFile reads and
 * decrypts the file, through WWW or straight from disk depending on platform and resource mode,
 * then hands the parsed root to LoadQuestTable. The list methods combine the table with the user's
 * clear and reward records and with lstQuestDaily. That list must be filled by the caller before
 * daily queries return anything. ResetSpecialQuest removes special quests, which SetQuestInfo can
 * add at runtime.
 */
using UnityEngine;
using System.Xml.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class CQuestControl : CControl
{
    /// <summary>
    /// Values are cast from a byte in the table, so their order must match the numbers in the file;
    /// none is 0.
    /// </summary>
    public enum e_Action
    {
        none = 0,       //없음
        gachaGold, 		//  가챠 - 골드로 뽑기  (3)
        gachaCash,		//  가챠 - 캐쉬로 뽑기  (1)
        missionClear,	//  미션 클리어  (1)
        areaClear,		//  지역 클리어  (1)
        composeCore,	//  조합 - 보석으로만 가능  (2)
        levelupWeapon,	//  무기 레벨업  (1)
        levelupArmor,	//  갑옷 레벨업  (1)
        levelupGlove,	//  장갑 레벨업  (1)
        levelupShoes,	//  신발 레벨업  (1)
        levelupAccessory,// 악세서리 레벨업  (1)
        getItem,		//  아이템 획득  (1) (스킬 북(소모품))
        useItem,		//  아이템 사용  (1)
        buyItem,		//  아이템 구매  (1)
        friendInvite,	//  친구 - 초대  (1)
        friendCount,	//  친구 - 생성  (3)
        huntMonster,	//  사냥 - 몬스터 (2)
        levelupCharacter,// 캐릭터 레벨업  (1)
        levelupHunter,	//  헌터 레벨업  (1)
        characterPlay,	//  캐릭터 - 플레이 (2)
        huntBoss,		//  사냥 - 보스 (1)
        hitCount,		//  전투 - 타격횟수(1)
        gachaAll,       //  모든 가챠  (2)
        skillCount,     //  스킬 사용  (1)
        evadeCount,     //  슬라이딩 회피  (1)
        levelupEquip,   //  장비 레벨업  (1)
    }

    /// <summary>
    /// The table's type attribute is cast to this enum by number, so all is 0, main 1, daily 2,
    /// special 3 and achievement 4. The list methods treat all as a query value meaning any type.
    /// </summary>
    public enum e_QuestType
    {
        all,
        main,
        daily,
        special,
        achievement,
    }

    /// <summary>
    /// Indexes of the quests that count as today's dailies; filled from outside through
    /// lstQuestDaily and read by CheckQuestDaily.
    /// </summary>
    List<int>                   m_lstQuestDaily = new List<int>();
    /// <summary>
    /// Every known quest, keyed by its index; the first entry for an index wins, both when loading
    /// and in SetQuestInfo.
    /// </summary>
    Dictionary<int, stQuest>    m_dicQuest = new Dictionary<int, stQuest>();

	static Dictionary<string, int>				s_dicTableIndexA;
	static Dictionary<string, int>				s_dicTableIndexB;

    public CQuestControl(EControlID eControlID, float fUpdateTime)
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
    /// Returns at once when the control is already marked complete. Otherwise the file is read
    /// through WWW on Android in download mode and on Metro players, and straight from disk
    /// elsewhere. Both paths decrypt with a key built from a fixed string plus the file name
    /// without extension, which is D2_quests_table here.
    /// </summary>
    public override IEnumerator LoadFromFile()
    {
        if (GetLoadFromFileComplete())
            yield break;

        TryLoadFromFile();

		
		string strFilePath = ResourceSwitcher.STREAMING_ASSETS_PATH + "D2_quests_table.lkt";

        //파일 이름만 가지고 온다.
        string strFile = Path.GetFileNameWithoutExtension(strFilePath);

        XElement Xmldoc = null;
        if ((Application.platform == RuntimePlatform.Android && ResourceSwitcher.eResourceMode == ResourceSwitcher.E_ResourceMode.download) ||
			Application.platform == RuntimePlatform.MetroPlayerX86 ||
			Application.platform == RuntimePlatform.MetroPlayerX64 ||
			Application.platform == RuntimePlatform.MetroPlayerARM)
        {
            using (WWW wwwUrl = new WWW(strFilePath))
            {
                yield return wwwUrl;

                // A load error is logged and nothing is parsed; the load still completes below.
                if (wwwUrl.error != null)
                {
                    CDefine.DebugLog("error : " + wwwUrl.error.ToString());
                }
                else
                {
                    Stream decodeStream = new MemoryStream(CEncryptor.DecryptByteToByte(wwwUrl.bytes, "XOR_KEY_PLACEHOLDER" + Path.GetFileName(strFile)));
                    System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(decodeStream);

                    Xmldoc = XElement.Load(xmlReader);
                }
            }
        }
        else
        {
			Stream decodeStream = new MemoryStream(CEncryptor.DecryptFileToByte(strFilePath, "XOR_KEY_PLACEHOLDER" + Path.GetFileName(strFile)));
            System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(decodeStream);
           
            Xmldoc = XElement.Load(xmlReader);
        }

        // Xmldoc stays null when the request failed, so the table is skipped and the control is
        // still marked complete with no table quests added.
        if (Xmldoc != null)
        {
			LoadQuestTable(Xmldoc);
        }

        LoadFromFileComplete();
    }
    
    /// <summary>
    /// Walks the root's children and reads only the main, daily and achievement sections, ignoring
    /// other element names. Each child of those sections becomes one quest built from its
    /// attributes.
    /// </summary>
    void LoadQuestTable(XElement Xmldoc)
    {
        var NodeList = Xmldoc.Elements();
        foreach (var node in NodeList)
        {
            switch (node.Name.ToString())
            {
                case "quests_main":
                case "quests_daily":
                case "quests_achievement":
			{
				var aEnmNode = node.Elements();
				foreach (var enm in aEnmNode)
                        {
					stQuest pstQuest = new stQuest();
					var enmAttributeList = enm.Attributes();
					// Attributes are matched by name; unknown names and empty values are skipped,
					// so the field keeps its default. Numbers go through int.Parse and byte.Parse,
					// which throw on non-numeric or out-of-range text, such as 300 for a byte
					// field.
					foreach (var enmAtt in enmAttributeList)
					{
						if( string.IsNullOrEmpty( enmAtt.Value ) )
						{
							continue;
						}
						
						switch(enmAtt.Name.ToString())
						{
							case "인덱스": 		pstQuest.iIndex = int.Parse(enmAtt.Value); break;
							case "선행": 		pstQuest.iConditionIndex = int.Parse(enmAtt.Value); break;
							case "name": 		pstQuest.strName = enmAtt.Value; break;
							case "explain1": 		pstQuest.strExplain1 = enmAtt.Value; break;
							case "explain2": 		pstQuest.strExplain2 = enmAtt.Value; break;
							case "name_code": 		pstQuest.iCodeName = int.Parse(enmAtt.Value); break;
							case "explain_code1": 		pstQuest.iCodeExplain1 = int.Parse(enmAtt.Value); break;
							case "explain_code2": 		pstQuest.iCodeExplain2 = int.Parse(enmAtt.Value); break;
							case "IconFile": 		pstQuest.strIcon = enmAtt.Value; break;
							case "횟수제한": 		pstQuest.btLoops = byte.Parse(enmAtt.Value); break;
							// Quest type and action come from these attributes, not from the
							// section name, so a row in the daily section may hold any type.
							case "타입": 		pstQuest.eQuestType = (e_QuestType)byte.Parse(enmAtt.Value); break;
							case "구분": 		pstQuest.eAction = (e_Action)byte.Parse(enmAtt.Value); break;
							case "지역조건": 		pstQuest.iConditionArea = int.Parse(enmAtt.Value); break;
							case "조건횟수": 		pstQuest.iConditionCount = int.Parse(enmAtt.Value); break;
							case "조건1": 		pstQuest.iConditionClear1 = int.Parse(enmAtt.Value); break;
							case "조건2": 		pstQuest.iConditionClear2 = int.Parse(enmAtt.Value); break;
                            case "조건3":        pstQuest.iConditionClear3 = int.Parse(enmAtt.Value); break;
                            case "조건4":        pstQuest.iConditionClear4 = int.Parse(enmAtt.Value); break;
                            case "조건5":        pstQuest.iConditionClear5 = int.Parse(enmAtt.Value); break;
                            case "조건6":        pstQuest.iConditionClear6 = int.Parse(enmAtt.Value); break;
                            case "조건7":        pstQuest.iConditionClear7 = int.Parse(enmAtt.Value); break;

							case "보상아이템인덱스": 		pstQuest.iRewardIndex = int.Parse(enmAtt.Value); break;
							case "보상아이템타입": 		pstQuest.btRewardType = byte.Parse(enmAtt.Value); break;
							case "보상아이템갯수": 		pstQuest.iRewardCount =int.Parse(enmAtt.Value); break;
						}
					}
					pstQuest.bConditionDate = false;
					// A row whose index repeats an earlier one is dropped, and the earlier row is
					// kept.
					if(!m_dicQuest.ContainsKey(pstQuest.iIndex))
						m_dicQuest.Add(pstQuest.iIndex, pstQuest);
				}
                	}
                	break;
            
            }
        }
		// The parsed tree is emptied once copied; setting the parameter to null only affects this
		// local variable.
		Xmldoc.RemoveAll();
		Xmldoc = null;
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Returns quests of the given type (or any type for all) that the player can currently work
    /// on. A quest is left out in three cases. The first is when its prerequisite index is above 0
    /// and not cleared, except for achievements, which show regardless. The second is when its
    /// reward was taken and it is main or achievement. The third applies to daily queries only:
    /// when it is not in today's list. For example, a main quest with an uncleared prerequisite of
    /// 12 is skipped, while a rewarded daily quest stays.
    /// </summary>
    public List<stQuest> GetListQuest(byte btQuestType)
    {
        e_QuestType eQuestType = (e_QuestType)btQuestType;
        List<stQuest> lstQuest = new List<stQuest>();
        
        foreach (int key in m_dicQuest.Keys)
        {
            if(m_dicQuest[key].eQuestType == eQuestType || eQuestType == e_QuestType.all)
            {
                if (m_dicQuest[key].iConditionIndex > 0 && 
                    (!CSingleton<CClient>.Instance.pUser.pUserInfo.QuestCheckClear(m_dicQuest[key].iConditionIndex)) &&
                    m_dicQuest[key].eQuestType != e_QuestType.achievement)
                {
                    continue;
                }

                if (CSingleton<CClient>.Instance.pUser.pUserInfo.QuestCheckReward(key))
                {
                    if(m_dicQuest[key].eQuestType == e_QuestType.main || m_dicQuest[key].eQuestType == e_QuestType.achievement)
                    {
                        continue;
                    }
                }

                // Daily membership is tested only for a daily query; an all query returns daily
                // quests whether or not they are in today's list.
                if (eQuestType == e_QuestType.daily && !CheckQuestDaily(m_dicQuest[key].iIndex))
                {
                    continue;
                }

                lstQuest.Add(m_dicQuest[key]);
            }            
        }

        return lstQuest;
    }


    /// <summary>
    /// Filters the same way as GetListQuest with two differences: the prerequisite check also hides
    /// achievements, and a rewarded daily quest is hidden too. So an achievement with an uncleared
    /// prerequisite appears in GetListQuest but not here.
    /// </summary>
    public List<stQuest> GetListQuestDisplay(byte btQuestType)
    {
        e_QuestType eQuestType = (e_QuestType)btQuestType;
        List<stQuest> lstQuest = new List<stQuest>();

        foreach (int key in m_dicQuest.Keys)
        {
            if (m_dicQuest[key].eQuestType == eQuestType || eQuestType == e_QuestType.all)
            {
                if (m_dicQuest[key].iConditionIndex > 0 &&
                    (!CSingleton<CClient>.Instance.pUser.pUserInfo.QuestCheckClear(m_dicQuest[key].iConditionIndex))
                    )
                {
                    continue;
                }

                if (CSingleton<CClient>.Instance.pUser.pUserInfo.QuestCheckReward(key))
                {
                    if (m_dicQuest[key].eQuestType == e_QuestType.main || 
                        m_dicQuest[key].eQuestType == e_QuestType.achievement ||
                        m_dicQuest[key].eQuestType == e_QuestType.daily)
                    {
                        continue;
                    }
                }

                if (eQuestType == e_QuestType.daily && !CheckQuestDaily(m_dicQuest[key].iIndex))
                {
                    continue;
                }

                lstQuest.Add(m_dicQuest[key]);
            }
        }
        
        return lstQuest;
    }

    /// <summary>
    /// Adds a quest only if its index is new; an existing entry is left as it is, not replaced.
    /// </summary>
    public void SetQuestInfo(stQuest sQuest)
    {
        if (!m_dicQuest.ContainsKey(sQuest.iIndex))
        {
            m_dicQuest.Add(sQuest.iIndex, sQuest);
        }
    }

    /// <summary>
    /// An unknown index returns a new default stQuest instead of throwing.
    /// </summary>
    public stQuest GetQuestInfo(int iQuestIndex)
    {
        if (m_dicQuest.ContainsKey(iQuestIndex))
        {
            return m_dicQuest[iQuestIndex];
        }
        return new stQuest();
    }

    /// <summary>
    /// A linear scan over today's list; with an empty list every index gives false, so daily
    /// queries return nothing.
    /// </summary>
    public bool CheckQuestDaily(int iQuestIndex)
    {
        bool bFound = false;
        for (int i = 0; i < lstQuestDaily.Count; ++i)
        {
            if (lstQuestDaily[i] == iQuestIndex)
            {
                bFound = true;
                break;
            }
        }

        return bFound;
    }

    /// <summary>
    /// 스페셜 리셋
    /// </summary>
    public void ResetSpecialQuest()
    {
        // Keys are gathered first and removed afterwards because removing from a Dictionary while
        // enumerating its Keys throws InvalidOperationException.
        List<int> specialList = new List<int>();
        foreach (int key in m_dicQuest.Keys)
        {
            if(m_dicQuest[key].eQuestType == e_QuestType.special)
            {
                specialList.Add(key);
            }
        }

        if (specialList.Count > 0)
        {
            for (int i = 0; i < specialList.Count; ++i)
            {
                m_dicQuest.Remove(specialList[i]);
            }
        }
    }

    #region Get
    /// <summary>
    /// The setter replaces the list object, and CheckQuestDaily reads through this property, so a
    /// new list takes effect on the next query.
    /// </summary>
    public List<int> lstQuestDaily
    {
        get { return m_lstQuestDaily; }
        set { m_lstQuestDaily = value; }
    }
    #endregion
}

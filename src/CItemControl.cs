/*
 * Loads an encrypted XML item table once and keeps each of its sections in lookup dictionaries
 * that the rest of the game queries for drops, equipment, runes, materials, etc items, relics,
 * upgrade costs and infinity-mode rewards. LoadFromFile is a coroutine that decrypts the table
 * file and parses it into an XElement. On some platforms the file is fetched through WWW; on the
 * others it is read from disk. It then hands the tree to LoadItemTable, which sends each top-level
 * section to its own parser and fills the matching dictionary. The query methods afterwards read
 * only those dictionaries, so they give empty results until the load has run. Random drops are
 * chosen by adding up per-mille weights against a roll, and boss drops by five weighted draws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

/// <summary>
/// 아이템 저장 컨트롤.
/// </summary>
public class CItemControl : CControl
{
    // 드랍보스테이블 : 인덱스, 데이터 
    private Dictionary<int, stDropBoss> m_dicDropBoss = new Dictionary<int, stDropBoss>();
    // 무한 모드 라운드 보상
    private Dictionary<int, stInfinityReward> m_dicInfiReward = new Dictionary<int, stInfinityReward>();

    // 드랍아이템테이블 : 인덱스, 데이터 
    private Dictionary<int, stDropItem> m_dicDropItem = new Dictionary<int, stDropItem>();

    // 유물아이템 테이블 : 인덱스, DIC<등급, 데이터>
    private Dictionary<int, Dictionary<byte,stRelic>> m_dicRelicItem = new Dictionary<int, Dictionary<byte, stRelic>>();

    // 포션 테이블 : 인덱스, 데이터
    private Dictionary<int, stPotion> m_dicPotion = new Dictionary<int, stPotion>();

    // 장비 테이블 : 인덱스, 데이터
    private Dictionary<int, stRuneInfo> m_dicRuneInfo = new Dictionary<int, stRuneInfo>();

    // 재료 테이블 : 인덱스, 데이터
    private Dictionary<int, stMaterialInfo> m_dicMaterialInfo = new Dictionary<int, stMaterialInfo>();

    // 기타 테이블 : 인덱스, 데이터
    private Dictionary<int, stEtcInfo> m_dicEtcInfo = new Dictionary<int, stEtcInfo>();

    // 강화재료 테이블 : 인덱스, DIC<레벨, 데이터>
    private Dictionary<int, Dictionary<byte,stUpgradeMaterial>> m_dicUpgradeMaterial = new Dictionary<int, Dictionary<byte,stUpgradeMaterial>>();

    // 장비 강화 골드 테이블 : 아이템부위,레벨 골드
    private Dictionary<CItem.e_ItemPart, List<ANTI_INT>> m_dicEquipGold = new Dictionary<CItem.e_ItemPart,List<ANTI_INT>>();

    // 장비 강화 루비 테이블 : 아이템부위,레벨 루비
    private Dictionary<CItem.e_ItemPart, List<ANTI_INT>> m_dicEquipRuby = new Dictionary<CItem.e_ItemPart,List<ANTI_INT>>();

    // 장비 테이블 : 인덱스, 데이터 
    private Dictionary<int, stEquipInfo> m_dicEquipInfo = new Dictionary<int, stEquipInfo>();

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="eControlID">e control identifier.</param>
    /// <param name="fUpdateTime">f update time.</param>
    public CItemControl(CControl.EControlID eControlID, float fUpdateTime)
        : base(eControlID, fUpdateTime)
    {
        // Every part gets an empty gold list up front, so the equip_gold parser can index
        // m_dicEquipGold by part without checking first. List position n - 1 holds the gold cost
        // for level n.
        m_dicEquipGold.Add(CItem.e_ItemPart.weapon, new List<ANTI_INT>());
        m_dicEquipGold.Add(CItem.e_ItemPart.armor, new List<ANTI_INT>());
        m_dicEquipGold.Add(CItem.e_ItemPart.glove, new List<ANTI_INT>());
        m_dicEquipGold.Add(CItem.e_ItemPart.shoes, new List<ANTI_INT>());
        m_dicEquipGold.Add(CItem.e_ItemPart.necklace, new List<ANTI_INT>());

        // The ruby lists cover the same five parts as the gold lists. The *_R columns of each
        // equip_gold row append to them.
        m_dicEquipRuby.Add(CItem.e_ItemPart.weapon, new List<ANTI_INT>());
        m_dicEquipRuby.Add(CItem.e_ItemPart.armor, new List<ANTI_INT>());
        m_dicEquipRuby.Add(CItem.e_ItemPart.glove, new List<ANTI_INT>());
        m_dicEquipRuby.Add(CItem.e_ItemPart.shoes, new List<ANTI_INT>());
        m_dicEquipRuby.Add(CItem.e_ItemPart.necklace, new List<ANTI_INT>());
    }

    /// <summary>
    /// 소멸자
    /// </summary>
    public override void OnDestroy()
    {
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
    }

    /// <summary>
    /// 파일 읽기
    /// </summary>
    /// <returns>The from file.</returns>
    public override IEnumerator LoadFromFile()
    {
        // Returns at once when the base class already reports the load as finished, so a repeated
        // call does not parse the table a second time.
        if (GetLoadFromFileComplete())
            yield break;

        TryLoadFromFile();

        // The table sits under the streaming assets path. strFile is the bare name without its
        // extension and is used only to build the decryption key.
        string strFilePath = ResourceSwitcher.STREAMING_ASSETS_PATH + "domong_dropitem_table.lkt";
        string strFile = System.IO.Path.GetFileNameWithoutExtension(strFilePath);


        // Null here means nothing was parsed, which the check before LoadItemTable relies on.
        XElement Xmldoc = null;

        // On Android in LOCAL resource mode, and on the three Windows Store player platforms, the
        // file is fetched through WWW and the coroutine yields until the request ends. On Android,
        // streaming assets are packed inside the application package, so they cannot be opened as
        // a plain file. All other platforms decrypt straight from the file path without yielding.
        if ((Application.platform == RuntimePlatform.Android && ResourceSwitcher.eResourceMode == ResourceSwitcher.E_ResourceMode.LOCAL) ||
            Application.platform == RuntimePlatform.WSAPlayerX86 ||
            Application.platform == RuntimePlatform.WSAPlayerX64 ||
			Application.platform == RuntimePlatform.WSAPlayerARM)
        {
            using (WWW wwwUrl = new WWW(strFilePath))
            {
                // Yielding the WWW object suspends the coroutine until the download has finished
                // or failed.
                yield return wwwUrl;   

                // An error is logged here and nothing is parsed; the load still completes below.
                if (wwwUrl.error != null)
                {
                    CDefine.DebugLog("error : " + wwwUrl.error.ToString());
                }    
                else
                {
                    // The downloaded bytes are decrypted in memory with a key made of a fixed
                    // prefix plus the extension-less file name. Renaming the file therefore
                    // changes the key, and the file must be encrypted with the matching name.
                    Stream stream = new MemoryStream(CEncryptor.DecryptByteToByte(wwwUrl.bytes, "TABLE_KEY_PLACEHOLDER" + Path.GetFileName(strFile)));

                    XmlReader xmlReader = XmlReader.Create(stream);
                    // The root element returned here is what LoadItemTable walks. Its direct
                    // children are the table sections.
                    Xmldoc = XElement.Load(xmlReader);
                }
            }
        }
        else
        {
            // This branch uses the same key as the WWW branch and finishes within the first step
            // of the coroutine, because nothing in it yields.
            Stream stream = new MemoryStream(CEncryptor.DecryptFileToByte(strFilePath, "TABLE_KEY_PLACEHOLDER" + Path.GetFileName(strFile)));
            XmlReader xmlReader = XmlReader.Create(stream);
            Xmldoc = XElement.Load(xmlReader);
        }

        // Xmldoc stays null only after a failed WWW request. In that case no table is filled, and
        // every lookup below returns empty records, empty lists or null.
        if (Xmldoc != null)
        {
            LoadItemTable(Xmldoc);
        }

        // Reached after a successful parse and after a logged download failure alike. An exception
        // thrown by decryption or parsing ends the coroutine before this line is reached.
        LoadFromFileComplete();
    }

    /// <summary>
    /// 아이템 테이블 불러오기 ( xml )
    /// </summary>
    private void LoadItemTable(XElement Xmldoc)
    {
        // Each direct child of the root is a section, and its element name picks the parser below;
        // a section with any other name is skipped. Each child of a section is one row, and its
        // attributes hold that row's columns.
        IEnumerable<XElement> elements = Xmldoc.Elements();

        foreach (XElement element in elements)
        {
            switch (element.Name.ToString())
            {
                case "dropitem":
                    IEnumerable<XElement> dropitemElements = element.Elements();

                    foreach (XElement dropitemElement in dropitemElements)
                    {
                        // A fresh record is made for each row, so values from one row never carry
                        // over into the next.
                        stDropItem kDropItem = new stDropItem();
                        IEnumerable<XAttribute> dropitemAttributes = dropitemElement.Attributes();

                        foreach (XAttribute dropitemAttribute in dropitemAttributes)
                        {
                            // In every section, empty attribute values are skipped and the field
                            // keeps the value the record was constructed with. A non-empty value
                            // that fails int, byte, short or float parsing throws and stops the
                            // whole load.
                            if (string.IsNullOrEmpty(dropitemAttribute.Value))
                                continue;

                            switch (dropitemAttribute.Name.ToString())
                            {
                                case "인덱스":
                                    kDropItem.iIndex = int.Parse(dropitemAttribute.Value);
                                    break;
                                case "몬스터인덱스":
                                    kDropItem.iMonsterIndex = int.Parse(dropitemAttribute.Value);
                                    break;
                                case "몬스터등급":
                                    // The minimum monster grade for this row. CheckDropItem and
                                    // GetRandDropItem treat 0 as matching every grade.
                                    kDropItem.btGrade = byte.Parse(dropitemAttribute.Value);
                                    break;
                                case "드랍조건":
                                    // The byte is cast straight to the enum, so an undefined
                                    // number is stored without any error.
                                    kDropItem.eCondition = (stDropItem.e_DropCondition)(byte.Parse(dropitemAttribute.Value));
                                    break;
                                case "기능":
                                    kDropItem.eType = (stDropItem.e_ItemType)int.Parse(dropitemAttribute.Value);
                                    break;
                                case "모델No":
                                    kDropItem.strModel = dropitemAttribute.Value.ToString();
                                    break;
                                case "모델Size":
                                    kDropItem.fModelSize = float.Parse(dropitemAttribute.Value);
                                    break;
                                case "shadowScale":
                                    kDropItem.fShadowSize = float.Parse(dropitemAttribute.Value);
                                    break;
                                case "장비번호":
                                    // 장비번호 links a drop to an equipment index. GetRandDropItems
                                    // looks it up in m_dicEquipInfo when the drop is an upgrade.
                                    kDropItem.iItemIndex = int.Parse(dropitemAttribute.Value);
                                    break;
                                case "피버타임":
                                    kDropItem.fFeverTime = float.Parse(dropitemAttribute.Value);
                                    break;
                                case "회복량":
                                    kDropItem.fRecoverHp = float.Parse(dropitemAttribute.Value);
                                    break;
                                case "회복시간":
                                    kDropItem.fRecoverTime = float.Parse(dropitemAttribute.Value);
                                    break;
                                case "확률":
                                    // Table percentages become per-mille integers to match the 0
                                    // to 999 roll in GetRandDropItem. For example, 12.5 becomes
                                    // FloorToInt(125) = 125, while 0.05 becomes 0, so any chance
                                    // below 0.1 percent can never be picked.
                                    float fPercent = float.Parse(dropitemAttribute.Value);
                                    kDropItem.iPercent = Mathf.FloorToInt(fPercent * 10);
                                    break;
                            }
                        }

                        // Rows are keyed by their 인덱스 value. A later row whose index is already
                        // present is dropped without notice, so the first occurrence in the file
                        // wins.
                        if (!m_dicDropItem.ContainsKey(kDropItem.iIndex))
                        {
                            m_dicDropItem.Add(kDropItem.iIndex, kDropItem);
                        }
                    }
                    break;

                case "relic":
                    IEnumerable<XElement> relicElements = element.Elements();

                    foreach (XElement relicElement in relicElements)
                    {
                        stRelic kRelic = new stRelic();
                        IEnumerable<XAttribute> relicAttributes = relicElement.Attributes();

                        foreach (XAttribute relicAttribute in relicAttributes)
                        {
                            if (string.IsNullOrEmpty(relicAttribute.Value))
                                continue;

                            switch (relicAttribute.Name.ToString())
                            {
                                // Unlike the dropitem section, this section names its key column
                                // index and its rank column 등급.
                                case "index":
                                    kRelic.iIndex = int.Parse(relicAttribute.Value);
                                    break;
                                case "등급":
                                    kRelic.btRank = byte.Parse(relicAttribute.Value);
                                    break;
                                case "itemname":
                                    kRelic.strItem = relicAttribute.Value;
                                    break;
                                case "타입":
                                    kRelic.eType = (CItem.e_OptionType)(byte.Parse(relicAttribute.Value));
                                    break;
                                case "value1":
                                    kRelic.fValue = float.Parse(relicAttribute.Value);
                                    break;
                                case "iconFile":
                                    kRelic.strIcon = relicAttribute.Value.ToString();
                                    break;
                                case "namecode":
                                    kRelic.iCodeName = int.Parse(relicAttribute.Value);
                                    break;
                                case "stroption":
                                    kRelic.strOption = relicAttribute.Value.ToString();
                                    break;
                                case "optioncode":
                                    kRelic.iCodeOption = int.Parse(relicAttribute.Value);
                                    break;
                            }
                        }

                        // Relics are grouped first by index and then by rank, so one relic index
                        // can hold one record per 등급. The inner dictionary is created on the first
                        // row for an index, and a repeated (index, rank) pair keeps the first row.
                        if (!m_dicRelicItem.ContainsKey(kRelic.iIndex))
                        {
                            m_dicRelicItem.Add(kRelic.iIndex, new Dictionary<byte,stRelic>());
                        }

                        if( !m_dicRelicItem[kRelic.iIndex].ContainsKey(kRelic.btRank) )
                        {
                            m_dicRelicItem[kRelic.iIndex].Add(kRelic.btRank, kRelic);
                        }

                    }
                    break;

                case "rune":
                    IEnumerable<XElement> runeElements = element.Elements();

                    foreach (XElement runeElement in runeElements)
                    {
                        // Rune rows fill m_dicRuneInfo by index, keeping the first row per index.
                        // part, grade and type are bytes cast to their enums without a range
                        // check.
                        stRuneInfo kInfo = new stRuneInfo();
                        IEnumerable<XAttribute> attributes = runeElement.Attributes();

                        foreach (XAttribute attribute in attributes)
                        {
                            if (string.IsNullOrEmpty(attribute.Value))
                                continue;

                            switch (attribute.Name.ToString())
                            {
                                case "index":
                                    kInfo.iIndex = int.Parse(attribute.Value);
                                    break;
                                case "name":
                                    kInfo.strName = attribute.Value;
                                    break;
                                case "name_code":
                                    kInfo.iCodeName = int.Parse(attribute.Value);
                                    break;
                                case "part":
                                    kInfo.ePart = (CItem.e_ItemPart)(byte.Parse(attribute.Value));
                                    break;
                                case "grade":
                                    kInfo.eGrade = (CItem.e_Grade)(byte.Parse(attribute.Value));
                                    break;
                                case "type":
                                    kInfo.eType = (CItem.e_OptionType)(byte.Parse(attribute.Value));
                                    break;
                                case "value":
                                    kInfo.fValue = float.Parse(attribute.Value);
                                    break;
                                case "icon":
                                    kInfo.strIcon = attribute.Value;
                                    break;
                                case "sell_price":
                                    kInfo.iSellPrice = int.Parse(attribute.Value);
                                    break;
                                case "option":
                                    kInfo.strOption = attribute.Value;
                                    break;
                                case "option_code":
                                    kInfo.iCodeOption = int.Parse(attribute.Value);
                                    break;
                                case "explain":
                                    kInfo.strExplain = attribute.Value;
                                    break;
                                case "explain_code":
                                    kInfo.iCodeExplain = int.Parse(attribute.Value);
                                    break;
                            }
                        }

                        if (!m_dicRuneInfo.ContainsKey(kInfo.iIndex))
                        {
                            m_dicRuneInfo.Add(kInfo.iIndex, kInfo);
                        }
                    }
                    break;

                case "material":
                    IEnumerable<XElement> MaterialElements = element.Elements();

                    foreach (XElement MaterialElement in MaterialElements)
                    {
                        // Material, etc and rune rows share the columns name, name_code, icon,
                        // sell_price, option, option_code, explain and explain_code. GetItemType
                        // tells these three tables apart only by which dictionary holds an index.
                        stMaterialInfo kMaterialInfo = new stMaterialInfo();
                        IEnumerable<XAttribute> Attributes = MaterialElement.Attributes();

                        foreach (XAttribute attribute in Attributes)
                        {
                            if (string.IsNullOrEmpty(attribute.Value))
                                continue;

                            switch (attribute.Name.ToString())
                            {
                                case "index":
                                    kMaterialInfo.iIndex = int.Parse(attribute.Value);
                                    break;
                                case "name":
                                    kMaterialInfo.strName = attribute.Value.ToString();
                                    break;
                                case "name_code":
                                    kMaterialInfo.iCodeName = int.Parse(attribute.Value);
                                    break;
                                case "icon":
                                    kMaterialInfo.strIcon = attribute.Value.ToString();
                                    break;
                                case "sell_price":
                                    kMaterialInfo.iSellPrice = int.Parse(attribute.Value);
                                    break;
                                case "option":
                                    kMaterialInfo.strOption = attribute.Value;
                                    break;
                                case "option_code":
                                    kMaterialInfo.iCodeOption = int.Parse(attribute.Value);
                                    break;
                                case "explain":
                                    kMaterialInfo.strExplain = attribute.Value;
                                    break;
                                case "explain_code":
                                    kMaterialInfo.iCodeExplain = int.Parse(attribute.Value);
                                    break;
                            }
                        }

                        if (!m_dicMaterialInfo.ContainsKey(kMaterialInfo.iIndex))
                        {
                            m_dicMaterialInfo.Add(kMaterialInfo.iIndex, kMaterialInfo);
                        }
                    }
                    break;

                case "etc":
                    IEnumerable<XElement> etcElements = element.Elements();

                    foreach (XElement etcElement in etcElements)
                    {
                        // Besides the shared columns, etc rows carry subtype, function_type,
                        // function_value and function_time. function_type stays a raw byte, while
                        // subtype is cast to stEtcInfo.e_SubType.
                        stEtcInfo kEtcInfo = new stEtcInfo();
                        IEnumerable<XAttribute> attributes = etcElement.Attributes();

                        foreach (XAttribute attribute in attributes)
                        {
                            if (string.IsNullOrEmpty(attribute.Value))
                                continue;

                            switch (attribute.Name.ToString())
                            {
                                case "index":
                                    kEtcInfo.iIndex = int.Parse(attribute.Value);
                                    break;
                                case "name":
                                    kEtcInfo.strName = attribute.Value.ToString();
                                    break;
                                case "name_code":
                                    kEtcInfo.iCodeName = int.Parse(attribute.Value);
                                    break;
                                case "icon":
                                    kEtcInfo.strIcon = attribute.Value.ToString();
                                    break;
                                case "sell_price":
                                    kEtcInfo.iSellPrice = int.Parse(attribute.Value);
                                    break;
                                case "option":
                                    kEtcInfo.strOption = attribute.Value;
                                    break;
                                case "option_code":
                                    kEtcInfo.iCodeOption = int.Parse(attribute.Value);
                                    break;
                                case "explain":
                                    kEtcInfo.strExplain = attribute.Value;
                                    break;
                                case "explain_code":
                                    kEtcInfo.iCodeExplain = int.Parse(attribute.Value);
                                    break;
                                case "subtype":
                                    kEtcInfo.eSubType = (stEtcInfo.e_SubType)(byte.Parse(attribute.Value));
                                    break;
                                case "function_type":
                                    kEtcInfo.btEtcType = byte.Parse(attribute.Value);
                                    break;
                                case "function_value":
                                    kEtcInfo.fEtcValue = float.Parse(attribute.Value);
                                    break;
                                case "function_time":
                                    kEtcInfo.iEtcTime = int.Parse(attribute.Value);
                                    break;
                            }
                        }

                        if (!m_dicEtcInfo.ContainsKey(kEtcInfo.iIndex))
                        {
                            m_dicEtcInfo.Add(kEtcInfo.iIndex, kEtcInfo);
                        }
                    }
                    break;

                case "equip":
                    IEnumerable<XElement> equipElements = element.Elements();

                    foreach (XElement equipElement in equipElements)
                    {
                        stEquipInfo kInfo = new stEquipInfo();
                        IEnumerable<XAttribute> attributes = equipElement.Attributes();

                        foreach (XAttribute attribute in attributes)
                        {
                            if (string.IsNullOrEmpty(attribute.Value))
                                continue;

                            switch (attribute.Name.ToString())
                            {
                                case "index":
                                    kInfo.iIndex = int.Parse(attribute.Value);
                                    break;
                                case "character":
                                    kInfo.iCharacter = int.Parse(attribute.Value);
                                    break;
                                case "parts":
                                    kInfo.eItemPart = (CItem.e_ItemPart)(byte.Parse(attribute.Value));
                                    break;
                                case "name":
                                    kInfo.strName = attribute.Value.ToString();
                                    break;
                                case "caption":
                                    kInfo.strCaption = attribute.Value.ToString();
                                    break;
                                case "icon":
                                    kInfo.strIcon = attribute.Value.ToString();
                                    break;
                                case "option":
                                    kInfo.strOption = attribute.Value.ToString();
                                    break;
                                case "maxlevel":
                                    // maxlevel is compared in GetRandDropItems with the player's
                                    // current level of the matching equipment, to decide whether
                                    // an upgrade drop is replaced.
                                    kInfo.sMaxLevel = short.Parse(attribute.Value);
                                    break;
                                case "효과1":
                                    kInfo.fValue1 = float.Parse(attribute.Value);
                                    break;
                                case "효과2":
                                    kInfo.fValue2 = float.Parse(attribute.Value);
                                    break;
                                case "name_code":
                                    kInfo.iCodeName = int.Parse(attribute.Value);
                                    break;
                                case "caption_code":
                                    kInfo.iCodeCaption = int.Parse(attribute.Value);
                                    break;
                                case "option_code":
                                    kInfo.iCodeOption = int.Parse(attribute.Value);
                                    break;
                                case "equipname_code":
                                    kInfo.iCodeEquipName = int.Parse(attribute.Value);
                                    break;
                            }
                        }

                        // Rows whose parsed index is 0 are left out. A record with iIndex 0 can
                        // then only be the empty result of GetEquipInfo, which GetRandDropItems
                        // uses as its not-found test.
                        if (kInfo.iIndex == 0)
                        {

                        }
                        else if (!m_dicEquipInfo.ContainsKey(kInfo.iIndex))
                        {
                            m_dicEquipInfo.Add(kInfo.iIndex, kInfo);
                        }
                    }
                    break;

                case "equip_gold":
                    // Each row adds one level. Every non-empty column appends its cost to that
                    // part's gold or ruby list, so the n-th row supplies level n. If a row leaves
                    // a column empty, that part's later costs each shift down one level.
                    IEnumerable<XElement> equipgoldElements = element.Elements();

                    foreach (XElement equipgoldElement in equipgoldElements)
                    {
                        IEnumerable<XAttribute> attributes = equipgoldElement.Attributes();

                        foreach (XAttribute attribute in attributes)
                        {
                            if (string.IsNullOrEmpty(attribute.Value))
                                continue;

                            switch (attribute.Name.ToString())
                            {
                                case "weapon":
                                    m_dicEquipGold[CItem.e_ItemPart.weapon].Add(new ANTI_INT(int.Parse(attribute.Value)));
                                    break;
                                case "armor":
                                    m_dicEquipGold[CItem.e_ItemPart.armor].Add(new ANTI_INT(int.Parse(attribute.Value)));
                                    break;
                                case "glove":
                                    m_dicEquipGold[CItem.e_ItemPart.glove].Add(new ANTI_INT(int.Parse(attribute.Value)));
                                    break;
                                case "shoes":
                                    m_dicEquipGold[CItem.e_ItemPart.shoes].Add(new ANTI_INT(int.Parse(attribute.Value)));
                                    break;
                                case "amulet":
                                    // The amulet columns feed the necklace part, in both the gold
                                    // and the ruby lists.
                                    m_dicEquipGold[CItem.e_ItemPart.necklace].Add(new ANTI_INT(int.Parse(attribute.Value)));
                                    break;
                                case "weapon_R":
                                    m_dicEquipRuby[CItem.e_ItemPart.weapon].Add(new ANTI_INT(int.Parse(attribute.Value)));
                                    break;
                                case "armor_R":
                                    m_dicEquipRuby[CItem.e_ItemPart.armor].Add(new ANTI_INT(int.Parse(attribute.Value)));
                                    break;
                                case "glove_R":
                                    m_dicEquipRuby[CItem.e_ItemPart.glove].Add(new ANTI_INT(int.Parse(attribute.Value)));
                                    break;
                                case "shoes_R":
                                    m_dicEquipRuby[CItem.e_ItemPart.shoes].Add(new ANTI_INT(int.Parse(attribute.Value)));
                                    break;
                                case "amulet_R":
                                    m_dicEquipRuby[CItem.e_ItemPart.necklace].Add(new ANTI_INT(int.Parse(attribute.Value)));
                                    break;
                            }
                        }
                    }
                    break;

                case "equip_material":
                    IEnumerable<XElement> upgradeMaterialElements = element.Elements();

                    foreach (XElement upgradeMaterialElement in upgradeMaterialElements)
                    {
                        stUpgradeMaterial kInfo = new stUpgradeMaterial();
                        IEnumerable<XAttribute> attributes = upgradeMaterialElement.Attributes();

                        foreach (XAttribute attribute in attributes)
                        {
                            if (string.IsNullOrEmpty(attribute.Value))
                                continue;

                            // Only index and level go through this switch. The numbered 재료 and 개수
                            // columns match no case here and are read separately below.
                            switch (attribute.Name.ToString())
                            {
                                case "index":
                                    kInfo.iIndex = int.Parse(attribute.Value);
                                    break;
                                case "level":
                                    kInfo.btLevel = byte.Parse(attribute.Value);
                                    break;
                            }
                        }

                        // Reads 재료1, 재료2 and so on, stopping at the first missing number. For
                        // example, with 재료1 and 재료2 present but no 재료3, lstMaterial gets two
                        // entries and a later 재료4 is ignored. When 재료1 is absent, the list is not
                        // assigned here at all.
                        byte btIndex = 1;
                        string strAttribute = "재료" + btIndex;

                        if(upgradeMaterialElement.Attribute(strAttribute) != null)
                        {
                            kInfo.lstMaterial = new List<ANTI_INT>();

                            while(upgradeMaterialElement.Attribute(strAttribute) != null)
                            {
                                kInfo.lstMaterial.Add(new ANTI_INT(int.Parse(upgradeMaterialElement.Attribute(strAttribute).Value)));
                                strAttribute = "재료" + ++btIndex;
                            }
                        }

                        // Counts are read the same way, from 개수1 upward. The two lists are built
                        // independently and relate to each other only by position.
                        btIndex = 1;
                        strAttribute = "개수" + btIndex;

                        if(upgradeMaterialElement.Attribute(strAttribute) != null)
                        {
                            kInfo.lstNeedCount = new List<ANTI_SHORT>();

                            while(upgradeMaterialElement.Attribute(strAttribute) != null)
                            {
                                kInfo.lstNeedCount.Add(new ANTI_SHORT(short.Parse(upgradeMaterialElement.Attribute(strAttribute).Value)));
                                strAttribute = "개수" + ++btIndex;
                            }
                        }

                        // Grouped like relics: first by index, then by level, keeping the first
                        // row for each (index, level) pair.
                        if (!m_dicUpgradeMaterial.ContainsKey(kInfo.iIndex))
                        {
                            m_dicUpgradeMaterial.Add(kInfo.iIndex, new Dictionary<byte, stUpgradeMaterial>());
                        }

                        if( !m_dicUpgradeMaterial[kInfo.iIndex].ContainsKey(kInfo.btLevel) )
                        {
                            m_dicUpgradeMaterial[kInfo.iIndex].Add(kInfo.btLevel, kInfo);
                        }
                    }
                    break;

                case "Boss_drop":
                    IEnumerable<XElement> bossdropElements = element.Elements();

                    foreach (XElement bossdropElement in bossdropElements)
                    {
                        // Boss rows are keyed by 몬스터인덱스 and hold up to three drop item indexes
                        // with their chances.
                        stDropBoss kDropBoss = new stDropBoss();
                        IEnumerable<XAttribute> rewardAttributes = bossdropElement.Attributes();

                        foreach (XAttribute rewardAttribute in rewardAttributes)
                        {
                            if (string.IsNullOrEmpty(rewardAttribute.Value))
                                continue;

                            switch (rewardAttribute.Name.ToString())
                            {
                                case "몬스터인덱스":
                                    kDropBoss.iIndex = int.Parse(rewardAttribute.Value);
                                    break;
							    case "드롭01인덱스":
								    // A slot left empty in the table keeps the record's
								    // constructed value. GetListBossDrop later skips any slot
								    // whose index or chance is not positive.
								    kDropBoss.iDropItem1 = int.Parse (rewardAttribute.Value);
								    break;
							    case "드롭02인덱스":
								    kDropBoss.iDropItem2 = int.Parse (rewardAttribute.Value);
								    break;
							    case "드롭03인덱스":
								    kDropBoss.iDropItem3 = int.Parse (rewardAttribute.Value);
								    break;
							    case "드롭01확률":
								    // Chances become per-mille the same way as the dropitem 확률
								    // column, so 35 becomes 350.
								    kDropBoss.iDropPercent1 = Mathf.FloorToInt(float.Parse(rewardAttribute.Value) * 10.0f);
								    break;
							    case "드롭02확률":
								    kDropBoss.iDropPercent2 = Mathf.FloorToInt(float.Parse(rewardAttribute.Value) * 10.0f);
								    break;
							    case "드롭03확률":
								    kDropBoss.iDropPercent3 = Mathf.FloorToInt(float.Parse(rewardAttribute.Value) * 10.0f);
								    break;
                            }
                        }
                        

                        if (!m_dicDropBoss.ContainsKey(kDropBoss.iIndex))
                        {
                            m_dicDropBoss.Add(kDropBoss.iIndex, kDropBoss);
                        }
                    }
                    break;

                case "infinity_reward":
                    foreach (XElement rewardElement in element.Elements())
                    {
                        stInfinityReward kReward = new stInfinityReward();
                        // Unlike the other sections, round, item and count are required. If one is
                        // missing, Attribute returns null and reading Value throws.
                        kReward.nRound = int.Parse(rewardElement.Attribute("round").Value);
                        kReward.nIndex = int.Parse(rewardElement.Attribute("item").Value);
                        kReward.nCount = int.Parse(rewardElement.Attribute("count").Value);
                        // GetItemType reads the rune, material and etc dictionaries as filled so
                        // far. The result is right only when those sections come before
                        // infinity_reward in the file; otherwise the item gets type 99.
                        kReward.itemType = GetItemType(kReward.nIndex);

                        // One reward per round; a repeated round keeps its first row.
                        if (!m_dicInfiReward.ContainsKey(kReward.nRound))
                        {
                            m_dicInfiReward.Add(kReward.nRound, kReward);
                        }
                    }
                    break;

            }
        }

        // Every row has already been copied into the dictionaries, so the nodes of the parsed tree
        // are dropped.
        Xmldoc.RemoveAll();
        Xmldoc = null;
    }



    /// <summary>
    /// 월드가 업데이트될때 호출
    /// </summary>
    public override void Update()
    {
    }

    /// <summary>
    /// Checks the drop item.
    /// </summary>
    /// <returns><c>true</c>, if drop item was checked, <c>false</c> otherwise.</returns>
    /// <param name="iIndex">I index.</param>
    /// <param name="btGrade">Bt grade.</param>
    /// <param name="eCondition">E condition.</param>
    public bool CheckDropItem(int iIndex, byte btGrade, stDropItem.e_DropCondition eCondition)
    {
        // Answers whether at least one drop row could apply. A row applies when its monster index
        // is 0 (any monster) or equals iIndex, its condition equals eCondition, and its grade is 0
        // or at most btGrade. For example, a grade 2 row matches monsters of grade 2 or higher but
        // not grade 1. This check ignores iEventIndex and the percentages, so a true result does
        // not promise that a roll returns an item.
        bool bIsDrop = false;

        foreach (int iKey in m_dicDropItem.Keys)
        {
            if (m_dicDropItem[iKey].iMonsterIndex == 0 || m_dicDropItem[iKey].iMonsterIndex == iIndex)
            {
                if (m_dicDropItem[iKey].eCondition == eCondition)
                {
                    if (m_dicDropItem[iKey].btGrade == 0 || m_dicDropItem[iKey].btGrade <= btGrade)
                    {
                        bIsDrop = true;
                        break;
                    }
                }
            }
        }
        return bIsDrop;
    }
    /// <summary>
    /// 랜덤한 아이템을 드랍한다.
    /// </summary>
    /// <returns>The rand drop item.</returns>
    /// <param name="iIndex">I index.</param>
    /// <param name="btGrade">Bt grade.</param>
    /// <param name="eCondition">E condition.</param>
    public stDropItem GetRandDropItem(int iIndex, byte btGrade, stDropItem.e_DropCondition eCondition, int iEventIndex = 0 )
    {
        // Rows that pass the same filters as CheckDropItem and belong to the requested event group
        // add their weight in dictionary enumeration order. The first row that pushes the running
        // total above the roll wins. For example, weights 125 and 300 with a roll of 200 give
        // totals of 125 and then 425, so the second row is returned. A roll of 500 is above the
        // 425 total and gives the empty record.
        int iPercent = Random.Range(0, 1000);
        int iTotalPercent = 0;

        foreach(int iKey in m_dicDropItem.Keys)
        {
			if(m_dicDropItem[iKey].iMonsterIndex == 0 || m_dicDropItem[iKey].iMonsterIndex == iIndex)
            {
                if(m_dicDropItem[iKey].eCondition == eCondition)
                {
					if( m_dicDropItem[iKey].btGrade == 0 || m_dicDropItem[iKey].btGrade <= btGrade )
                    {
                        // 해당 이벤트그룹에서만 랜덤을 한다.
                        if (m_dicDropItem[iKey].iEventIndex == iEventIndex)
                        {
                            // %를 더하고 랜덤 값보다 크면 리턴한다.
                            iTotalPercent += m_dicDropItem[iKey].iPercent;

                            // The comparison is strictly greater. With a first weight of 125,
                            // rolls 0 to 124 pick that row, which is exactly 125 of the 1000
                            // outcomes.
                            if (iTotalPercent > iPercent)
                            {
                                return m_dicDropItem[iKey];
                            }
                        }
                    }
                }
            }
        }

        // 없으면 빈 정보
        return new stDropItem();
    }

    /// <summary>
    /// 랜덤한 아이템 리스트로 드랍한다.
    /// </summary>
    /// <returns>The rand drop items.</returns>
    /// <param name="iIndex">I index.</param>
    /// <param name="btGrade">Bt grade.</param>
    /// <param name="eCondition">E condition.</param>
    public List<stDropItem> GetRandDropItems(int iIndex, byte btGrade, stDropItem.e_DropCondition eCondition)
    {
        List<stDropItem> lstDropItems = new List<stDropItem>();

        // The main roll always uses event group 0, the default argument of GetRandDropItem.
        stDropItem mainItem = GetRandDropItem(iIndex, btGrade, eCondition);

        // An upgrade drop is replaced when the player's own equipment for the same slot is already
        // at its maximum level.
        if (mainItem.eType == stDropItem.e_ItemType.upgrade)
        {
            stEquipInfo kEquipInfo = GetEquipInfo(mainItem.iItemIndex);

            if(kEquipInfo.iIndex != 0)
            {
                // The last two digits of the dropped equipment index pick the slot, and the
                // current character index plus one gives the hundreds. For example, slot 5 for
                // character index 2 becomes (2 + 1) * 100 + 5 = 305.
                int iNakIndex = kEquipInfo.iIndex % 100;
                int iJangbiIndex = (CSingleton<CClient>.Instance.pUser.pUserInfo.iCharacterIndex + 1) * 100 + iNakIndex;
                stEquipInfo kEquipInfoJangbi = GetEquipInfo(iJangbiIndex);
                byte btJangbiLevel = CSingleton<CClient>.Instance.pUser.pUserInfo.GetEquipLevel(iJangbiIndex);

                // Once the level reaches sMaxLevel, the drop becomes the first gold row for
                // monster 200014 and the first fever row for any other monster. If no row of that
                // type exists, it becomes an empty record.
                if(kEquipInfoJangbi.sMaxLevel <= btJangbiLevel)
                {
                    // 레벨이 맥스인 경우 대체 
                    if(iIndex == 200014)
                        mainItem = GetTypeItem(stDropItem.e_ItemType.gold);
                    else
                        mainItem = GetTypeItem(stDropItem.e_ItemType.fever);
                }
            }
        }

        // The main item is added even when the roll found nothing, so the list holds at least one
        // entry, which may be an empty record.
        lstDropItems.Add(mainItem);

        // 우연히 티켓과 금이벤트 아이템 드랍이면 이벤트아이템을 하나 더 뽑으면 안된다.
        if( iIndex == 200002 || iIndex == 200014 )
            return lstDropItems;
        
        // For indexes other than 200002 and 200014, a positive event index in the player's event
        // info adds a second roll limited to that event group. That roll may also return an empty
        // record.
        stEventInfo kEventInfo = CSingleton<CClient>.Instance.pUser.pUserInfo.GetEventInfo();
        
        // 인덱스가 있으면 이벤드 드랍 추가 체크
        if( kEventInfo.iIndex > 0 )
        {
            lstDropItems.Add(GetRandDropItem(iIndex, btGrade, eCondition, kEventInfo.iIndex));
        }

        return lstDropItems;
    }

    /// <summary>
    /// 해당 타입의 드랍정보를 리턴한다.
    /// </summary>
    /// <returns>The type item.</returns>
    /// <param name="eType">E type.</param>
    public stDropItem GetTypeItem(stDropItem.e_ItemType eType)
    {
        // A linear scan that returns the first row of the given type in dictionary enumeration
        // order, whatever its monster, condition, grade or event group. It returns the empty
        // record when nothing matches.
        foreach (int iKey in m_dicDropItem.Keys)
        {
            if (m_dicDropItem[iKey].eType == eType)
            {
                return m_dicDropItem[iKey];
            }
        }

        return new stDropItem();
    }

    /// <summary>
    /// 포션 정보를 리턴한다.
    /// </summary>
    /// <returns>The potion info.</returns>
    /// <param name="iIndex">I index.</param>
    public stPotion GetPotionInfo(int iIndex)
    {
        // A missing index gives a newly constructed empty record instead of throwing, the same
        // pattern the other Get*Info lookups follow.
        if (m_dicPotion.ContainsKey(iIndex))
            return m_dicPotion[iIndex];

        return new stPotion();
    }

    /// <summary>
    /// 유물 정보를 리턴한다.
    /// </summary>
    public Dictionary<int, Dictionary<byte, stRelic>> dicRelicItem
    {
        // Returns the live nested dictionary rather than a copy, so any change a caller makes
        // alters the loaded relic table.
        get { return m_dicRelicItem; }
    }

    public Dictionary<int, stDropItem> dicDropItem
    {
        get { return m_dicDropItem; }
        // The setter swaps out the whole drop table. Later rolls, GetTypeItem, CheckDropItem and
        // RemoveEventDropItem all work on whichever dictionary was assigned last.
        set { m_dicDropItem = value; }
    }

    /// <summary>
    /// 룬 정보를 리턴한다.
    /// </summary>
    /// <returns>The rune info.</returns>
    /// <param name="iIndex">I index.</param>
    public stRuneInfo GetRuneInfo(int iIndex)
    {
        if (m_dicRuneInfo.ContainsKey(iIndex))
            return m_dicRuneInfo[iIndex];

        return new stRuneInfo();
    }

    /// <summary>
    /// 장비 정보를 리턴한다.
    /// </summary>
    /// <returns>The equip info.</returns>
    /// <param name="iIndex">I index.</param>
    public stEquipInfo GetEquipInfo(int iIndex)
    {
        // GetRandDropItems relies on this fallback: an iIndex of 0 in the result means the index
        // was not loaded.
        if (m_dicEquipInfo.ContainsKey(iIndex))
            return m_dicEquipInfo[iIndex];

        return new stEquipInfo();
    }

    /// <summary>
    /// Gets the equip info.
    /// </summary>
    /// <returns>The equip info.</returns>
    /// <param name="iCharacterIndex">I character index.</param>
    /// <param name="ePart">E part.</param>
    public stEquipInfo GetEquipInfo(int iCharacterIndex, CItem.e_ItemPart ePart)
    {
        // A linear scan for the first equipment row of a character and part. If two rows share
        // both, which one is returned depends on dictionary enumeration order.
        foreach( int iKey in m_dicEquipInfo.Keys)
        {
            if (m_dicEquipInfo[iKey].iCharacter == iCharacterIndex && m_dicEquipInfo[iKey].eItemPart == ePart)
            {
                return m_dicEquipInfo[iKey];
            }

        }

        return new stEquipInfo();
    }

    /// <summary>
    /// Dics the equip info.
    /// </summary>
    /// <returns>The equip info.</returns>
    public Dictionary<int, stEquipInfo> dicEquipInfo
    {
        // Returns the live dictionary, so callers can read every loaded equipment row and their
        // changes affect lookups here.
        get { return m_dicEquipInfo; }
    }

    /// <summary>
    /// 재료 정보를 리턴한다.
    /// </summary>
    /// <returns>The material info.</returns>
    /// <param name="iIndex">I index.</param>
    public stMaterialInfo GetMaterialInfo(int iIndex)
    {
        if (m_dicMaterialInfo.ContainsKey(iIndex))
            return m_dicMaterialInfo[iIndex];

        return new stMaterialInfo();
    }

    /// <summary>
    /// 기타 정보를 리턴한다.
    /// </summary>
    /// <returns>The etc info.</returns>
    /// <param name="iIndex">I index.</param>
    public stEtcInfo GetEtcInfo(int iIndex)
    {
        if (m_dicEtcInfo.ContainsKey(iIndex))
            return m_dicEtcInfo[iIndex];

        return new stEtcInfo();
    }

    /// <summary>
    /// 아이템 종류를 리턴한다.
    /// </summary>
    /// <returns>The item type.</returns>
    /// <param name="iIndex">I index.</param>
    public byte GetItemType(int iIndex)
    {
        // Checks the rune table, then material, then etc, so an index present in more than one
        // table reports the first match. 99 means none of the three holds it, and it is also the
        // type stored for such items in infinity rewards.
        if (m_dicRuneInfo.ContainsKey(iIndex))
            return (byte)E_SystemItemInfoType.item_rune;

        if (m_dicMaterialInfo.ContainsKey(iIndex))
            return (byte)E_SystemItemInfoType.item_material;

        if (m_dicEtcInfo.ContainsKey(iIndex))
            return (byte)E_SystemItemInfoType.item_etc;

        return 99;
    }

    /// <summary>
    /// 장비 업글 골드
    /// </summary>
    /// <returns>The equip gold.</returns>
    /// <param name="ePart">E part.</param>
    /// <param name="iLevel">I level.</param>
    public int GetEquipGold(CItem.e_ItemPart ePart, int iLevel)
    {
        // Level n maps to list position n - 1, so level 1 reads the value from the first
        // equip_gold row. Level 0, negative levels and levels past the list length return 0, as
        // does any part other than the five created in the constructor.
        if(m_dicEquipGold.ContainsKey(ePart))
        {
            if( 0 < iLevel && iLevel <= m_dicEquipGold[ePart].Count )
            {
                return m_dicEquipGold[ePart][iLevel - 1].value;
            }
        }

        return 0;
    }

    /// <summary>
    /// 장비 업글 루비
    /// </summary>
    /// <returns>The equip ruby.</returns>
    /// <param name="ePart">E part.</param>
    /// <param name="iLevel">I level.</param>
    public int GetEquipRuby(CItem.e_ItemPart ePart, int iLevel)
    {
        // Uses the same level mapping as GetEquipGold, over the costs from the *_R columns.
        if(m_dicEquipRuby.ContainsKey(ePart))
        {
            if( 0 < iLevel && iLevel <= m_dicEquipRuby[ePart].Count )
            {
                return m_dicEquipRuby[ePart][iLevel - 1].value;
            }
        }

        return 0;
    }

    /// <summary>
    /// 해당 인덱스의 강화 재료 레벨 데이터를 리턴한다.
    /// </summary>
    /// <returns>The upgrade material.</returns>
    /// <param name="iIndex">I index.</param>
    public Dictionary<byte,stUpgradeMaterial> GetDicUpgradeMaterial( int iIndex )
    {
        // Returns the live per-level dictionary, or null when the index has no rows, so callers
        // must check for null before reading levels.
        if (m_dicUpgradeMaterial.ContainsKey(iIndex))
            return m_dicUpgradeMaterial[iIndex];

        return null;
    }

    /// <summary>
    /// 강화 재료 정보를 리턴한다.
    /// </summary>
    /// <returns>The upgrade material.</returns>
    /// <param name="iIndex">I index.</param>
    public stUpgradeMaterial GetUpgradeMaterial(int iIndex, byte btLevel)
    {
        // Needs both the index and the exact level. If either is missing, the result is a newly
        // constructed empty record.
        if( m_dicUpgradeMaterial.ContainsKey(iIndex) )
        {
            if (m_dicUpgradeMaterial[iIndex].ContainsKey(btLevel))
                return m_dicUpgradeMaterial[iIndex][btLevel];
        }

        return new stUpgradeMaterial();
    }

    /// <summary>
    /// 도감 보상을 받았을시 이벤트 드랍을 삭제한다.
    /// </summary>
    public void RemoveEventDropItem()
    {
        // Keys are collected first and removed afterwards, because removing from a Dictionary
        // while enumerating its Keys throws InvalidOperationException. Every row with a positive
        // event index is removed, whatever its group, so later event rolls in GetRandDropItems
        // find nothing and add an empty record.
        List<int> lstIndex = new List<int>();

        foreach( int iKey in m_dicDropItem.Keys )
        {
            if (m_dicDropItem[iKey].iEventIndex > 0)
                lstIndex.Add(iKey);
        }

        if( lstIndex.Count > 0 )
        {
            for( int i = 0; i < lstIndex.Count; i++)
            {
                m_dicDropItem.Remove(lstIndex[i]);
            }
        }
    }

    /// <summary>
    /// 무한 모드 라운드 보상: an empty one (nRound 0) when the round has none.
    /// </summary>
    public stInfinityReward GetInfiReward(int iRound)
    {
        if (m_dicInfiReward.ContainsKey(iRound))
            return m_dicInfiReward[iRound];

        return new stInfinityReward();
    }

    /// <summary>
    /// 보스 종류에 따른 드랍 리스트를 리턴한다.
    /// </summary>
    /// <returns>The list boss drop.</returns>
    /// <param name="iIndex">I index.</param>
    public List<stDropItem> GetListBossDrop(int iIndex)
    {
        // Returns an empty list when the boss index has no row in m_dicDropBoss.
        List<stDropItem> lstDrop = new List<stDropItem>();

        if (m_dicDropBoss.ContainsKey(iIndex))
        {
            // Only slots with a positive item index and a positive per-mille chance take part.
            // They are keyed by item index and weighted by chance.
            Dictionary<int, int> dicBossDrop = new Dictionary<int, int>();

            // 0이 아니면 넣어주고 
            if (m_dicDropBoss[iIndex].iDropItem1 > 0 && m_dicDropBoss[iIndex].iDropPercent1 > 0f)
            {
                dicBossDrop.Add(m_dicDropBoss[iIndex].iDropItem1, m_dicDropBoss[iIndex].iDropPercent1);
            }

            if (m_dicDropBoss[iIndex].iDropItem2 > 0 && m_dicDropBoss[iIndex].iDropPercent2 > 0f)
            {
                dicBossDrop.Add(m_dicDropBoss[iIndex].iDropItem2, m_dicDropBoss[iIndex].iDropPercent2);
            }

            if (m_dicDropBoss[iIndex].iDropItem3 > 0 && m_dicDropBoss[iIndex].iDropPercent3 > 0f)
            {
                dicBossDrop.Add(m_dicDropBoss[iIndex].iDropItem3, m_dicDropBoss[iIndex].iDropPercent3);
            }

            // 5번 뽑는다.
            int iLastPercent = 0;

            // Five separate draws. Each draw walks the slots, adding up chances, and takes the
            // first slot whose running total exceeds the draw. The result can hold zero to five
            // entries and may repeat an item.
            for(byte i = 0; i < 5;++i)
            {
                int iTotalPercent = 0;

                // Each draw asks the random table helper for a value between 1 and 1000 and passes
                // it the previous draw, starting from 0.
                iLastPercent = CSingleton<CRandomTable>.Instance.GetRandomNoneRepeat2(1, 1000, iLastPercent);

                foreach( int iKey in dicBossDrop.Keys )
                {
                    iTotalPercent += dicBossDrop[iKey];

                    // For example, slots with chances 100 and 200 give running totals of 100 and
                    // 300. A draw of 150 picks the second slot, while a draw of 700 picks no slot
                    // and adds nothing.
                    if( iTotalPercent > iLastPercent)
                    {
                        stDropItem kDrop = new stDropItem();

                        // The drop is built here rather than read from m_dicDropItem. The index,
                        // monster index and item index all carry the boss-table item index, and
                        // the drop is fixed as an etc item on the die condition.
                        kDrop.iIndex = iKey;
                        kDrop.iMonsterIndex = iKey;
                        kDrop.btGrade = 1;
                        kDrop.eCondition = stDropItem.e_DropCondition.die;
                        kDrop.eType = stDropItem.e_ItemType.etc;
                        // iPercent holds the running total at the moment of the pick, not the
                        // slot's own chance; picking the second slot in the example above stores
                        // 300.
                        kDrop.iPercent = iTotalPercent;
                        // Every boss drop uses the same model prefab path and a size of 1 for both
                        // the model and its shadow, whatever the item.
                        kDrop.strModel = "Prefabs/Object/obj_ItemMine";
                        kDrop.fModelSize = 1.0f;
                        kDrop.fShadowSize = 1.0f;
                        kDrop.iItemIndex = iKey;

                        lstDrop.Add(kDrop);

                        break;
                    }
                }       
            }
        }

        return lstDrop;
    }
}

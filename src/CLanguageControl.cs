/*
 * Loads an encrypted XML language table once, decrypts it, and fills two lookups: language code
 * string to language enum, and, per language, text id to display string. LoadFromFile is a
 * coroutine that reads the file either through WWW or straight from disk, depending on platform
 * and resource mode. It hands the parsed root to LoadLanguageTable and then marks the load
 * complete. SetDefaultLang picks the current language that GetText reads from, and records whether
 * the change crossed into or out of Thai for CheckFontSwitch.
 */
using System.Xml;
using System.IO;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Collections;			/// <- IEnumerator에 사용

using UnityEngine;

using Ionic.Zlib;
using Ionic.Zip;

public class CLanguageControl : CControl
{
    /// <summary>
    /// Recomputed on every SetDefaultLang call; true only when that call moved between Thai and any
    /// other language.
    /// </summary>
    private bool m_bSwitch = false;

    //! 언어 테이블
    private Dictionary<string, COptionControl.E_LANG> m_dicLangCode = new Dictionary<string, COptionControl.E_LANG>();
    /// <summary>
    /// Filled only by LoadLanguageTable; the first block parsed for a language is the one kept.
    /// </summary>
    private Dictionary<COptionControl.E_LANG, Dictionary<int, string>> m_dicText = new Dictionary<COptionControl.E_LANG, Dictionary<int, string>>();

    //! 현재 언어
    private COptionControl.E_LANG m_eLang = COptionControl.E_LANG.LANG_KOR;
    /// <summary>
    /// Set only by SetDefaultLang and returned by GetLanguageString; it is never checked against
    /// the loaded code table.
    /// </summary>
    private string m_strLanguageCode = "ko";

    //! 생성자
    public CLanguageControl(EControlID eControlID, float fUpdateTime)
        : base(eControlID, fUpdateTime)
    {
    }

    //! 소멸자
    public override void OnDestroy()
    {
    }
    
    public override void Init()
    {
    }

    //! 화일로부터 로드하기
    public override IEnumerator LoadFromFile()
    {
        // 이미 로드 완료한 경우
        if (GetLoadFromFileComplete())
        {
            // Leaves without calling LoadFromFileComplete again, so a second call does no file
            // work.
            yield break;
        }

        TryLoadFromFile();
        
        // The prefix is joined with no separator, so STREAMING_ASSETS_PATH must already end with
        // one.
        string strFilePath = ResourceSwitcher.STREAMING_ASSETS_PATH + "language_table.lkt";
        // For this path strFile is "language_table", and the decryption key in both branches is
        // built from it.
        string strFile = System.IO.Path.GetFileNameWithoutExtension(strFilePath);

        // Stays null when the WWW read reports an error, which skips parsing below.
        XElement Xmldoc = null;

		// && binds tighter than ||, so this branch runs for Android in LOCAL mode, or for any of
		// the three Windows Store players regardless of mode.
		if (Application.platform == RuntimePlatform.Android && ResourceSwitcher.eResourceMode == ResourceSwitcher.E_ResourceMode.LOCAL ||                         // 안드로이드이고 로컬인 경우
			(Application.platform == RuntimePlatform.WSAPlayerX86 || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerARM))	// 윈도우 스토어 앱인 경우
        {
			using (WWW wwwUrl = new WWW(strFilePath))
			{	
				// Suspends the coroutine until the request finishes; error and bytes are read only
				// after that.
				yield return wwwUrl;
				// An error is logged and nothing is parsed; the load still completes below.
				if (wwwUrl.error != null)
				{
					CDefine.DebugLog("error : " + wwwUrl.error.ToString());
				}
				else
				{
					// The key is "calmetro" plus the file name without its extension. Renaming the file
					// changes the key.
					Stream fs = new MemoryStream(CEncryptor.DecryptByteToByte(wwwUrl.bytes, "calmetro" + Path.GetFileName(strFile)));
					XmlReader reader = XmlReader.Create(fs);
					// Loads the root element; LoadLanguageTable walks only its direct children.
					Xmldoc = XElement.Load(reader);
				}
			}		
        }
        else
        {
			// Reads and decrypts synchronously with no yield; an exception from decryption or XML
			// parsing ends the coroutine before LoadFromFileComplete is reached.
			Stream fs = new MemoryStream(CEncryptor.DecryptFileToByte(strFilePath, "calmetro" + Path.GetFileName(strFile)));
			XmlReader reader = XmlReader.Create(fs);
			Xmldoc = XElement.Load(reader);
        }

        if (Xmldoc != null)
        {
            LoadLanguageTable(Xmldoc);
        }

        // Reached even when nothing was parsed, so a failed WWW read is not retried by a later
        // call.
        LoadFromFileComplete();
    }

    /// <summary>
    /// Treats a root child named "code" as the list of language codes and any other child as one
    /// language's text block, whose rows carry "code" and "text" attributes.
    /// </summary>
    private void LoadLanguageTable(XElement Xmldoc)
    {
        IEnumerable<XElement> elements = Xmldoc.Elements();
        foreach (XElement e in elements)
        {
            switch (e.Name.ToString())
            {
                case "code":
                    // Declared outside the row loop, so a row that lacks an attribute reuses the
                    // previous row's value: no "language" attribute on the first row gives
                    // LANG_ENG, and on later rows the prior row's language.
                    string strLang = string.Empty;
                    COptionControl.E_LANG eLang = COptionControl.E_LANG.LANG_ENG;

                    IEnumerable<XElement> childCode = e.Elements(); // child Element () 을 입력하면 하위 Element들을 선택함! -> XElement 이터레이터
                    foreach (var ce in childCode)
                    {
                        IEnumerable<XAttribute> cAttributes = ce.Attributes(); // 이터레이터 Element에서 모든 Attribute를 출력
                        foreach (var a in cAttributes)
                        {
                            switch (a.Name.ToString()) // @ col attribute의 종류를 받게 됨.
                            {
                                case "code":
                                    strLang = a.Value.ToString();
                                    break;

                                case "language":
                                    // byte.Parse throws on a non-numeric value or one outside 0 to
                                    // 255; the number is cast to the enum without a range check.
                                    eLang = (COptionControl.E_LANG)byte.Parse(a.Value);
                                    break;
                            }
                        }
                        // A duplicate code string keeps its first language.
                        if (!m_dicLangCode.ContainsKey(strLang))
                        {
                            m_dicLangCode.Add(strLang, eLang);
                        }
                    }
                    break;

                default:
                    // Like the code rows, these carry over between rows; a row with no "code"
                    // attribute reuses the previous id and is then dropped as a duplicate.
                    int iCode = 0;
                    string strText = string.Empty;
                    COptionControl.E_LANG eLanguage = COptionControl.E_LANG.LANG_ENG;
                    Dictionary<int, string> dicText = new Dictionary<int, string>();

                    // Any element name not in this list keeps LANG_ENG, so an unknown block is
                    // stored as English when no English block came first.
                    if (e.Name.ToString() == "eng")
                        eLanguage = COptionControl.E_LANG.LANG_ENG;
                    else if (e.Name.ToString() == "kor")
                        eLanguage = COptionControl.E_LANG.LANG_KOR;
                    else if (e.Name.ToString() == "jap")
                        eLanguage = COptionControl.E_LANG.LANG_JAP;
                    else if (e.Name.ToString() == "chi")
                        eLanguage = COptionControl.E_LANG.LANG_CHI;
                    else if (e.Name.ToString() == "tha")
                        eLanguage = COptionControl.E_LANG.LANG_THA;
                    else if (e.Name.ToString() == "fra")
                        eLanguage = COptionControl.E_LANG.LANG_FRA;
                    else if (e.Name.ToString() == "rus")
                        eLanguage = COptionControl.E_LANG.LANG_RUS;
                    else if (e.Name.ToString() == "ger")
                        eLanguage = COptionControl.E_LANG.LANG_GER;
                    else if (e.Name.ToString() == "indo")
                        eLanguage = COptionControl.E_LANG.LANG_IND;

                    IEnumerable<XElement> childTable = e.Elements(); // child Element () 을 입력하면 하위 Element들을 선택함! -> XElement 이터레이터
                    foreach (var ct in childTable)
                    {
                        IEnumerable<XAttribute> cAttributes = ct.Attributes(); // 이터레이터 Element에서 모든 Attribute를 출력
                        foreach (var a in cAttributes)
                        {
                            switch (a.Name.ToString()) // @ col attribute의 종류를 받게 됨.
                            {
                                case "code":
                                    // int.Parse throws on a non-numeric id, which aborts the whole
                                    // table load.
                                    iCode = int.Parse(a.Value);
                                    break;

                                case "text":
                                    strText = a.Value.ToString();
                                    break;
                            }
                        }
                        // A repeated id within one block keeps its first text.
                        if (!dicText.ContainsKey(iCode))
                        {
                            //!-----------------------------------------------
                            //! 말줄임 처리
                            //!-----------------------------------------------
                            for (int j = 0; j < strText.Length; j++)
                            {
                                // 한자이고 다음문자가 ' '이 아니면
                                if (IsHanJa(strText[j]) && (j + 1) < strText.Length && strText[j + 1] != ' ')
                                {
                                    // Example: "漢字" becomes "漢 字"; j++ steps past the inserted
                                    // space, and the last character never gets one because j + 1
                                    // must stay below the length.
                                    strText = strText.Insert(j + 1, " ");
                                    j++;
                                }
                            }
                            //!-----------------------------------------------

                            dicText.Add(iCode, strText);
                        }
                    }
                    // A second block for the same language is parsed but discarded entirely.
                    if (!m_dicText.ContainsKey(eLanguage))
                    {
                        m_dicText.Add(eLanguage, dicText);
                    }
                    break;
            }
        }

        // Empties the parsed tree once its data has been copied into the dictionaries.
        Xmldoc.RemoveAll();
        Xmldoc = null;
    }

    /// <summary>
    /// Tests one UTF-16 unit against 0x3400–0x4DB5, 0x4E00–0x9FFF and 0xF900–0xFAFF; the last two
    /// checks fall inside the first two, and characters outside the BMP never match.
    /// </summary>
    private bool IsHanJa(char c)
    {
        if ((0x3400 <= c && c <= 0x4DB5) ||		// CJK Extension A
            (0x4E00 <= c && c <= 0x9FFF) ||		// CJK Unified Ideographs
            (0xF900 <= c && c <= 0xFAFF) ||		// CJK Compatibility Ideographs
            (0x3400 <= c && c <= 0x3DBF) ||
            (0x4E00 <= c && c <= 0x9FAF))
        {
            return true;
        }
        return false;
    }

    //! 매프레임 처리
    public override void Update()
    {
    }

    public void SetDefaultLang(COptionControl.E_LANG eLang, string strCode)
    {
		// True when exactly one of the old and new languages is Thai: KOR to THA gives true, THA
		// to ENG gives true, THA to THA gives false.
		m_bSwitch = (eLang == COptionControl.E_LANG.LANG_THA && m_eLang != COptionControl.E_LANG.LANG_THA) || (eLang != COptionControl.E_LANG.LANG_THA && m_eLang == COptionControl.E_LANG.LANG_THA);
		m_eLang = eLang;
        // Stored as given, even if it does not map to eLang in the code table.
        m_strLanguageCode = strCode;
    }

    // 화면 언어 -> 코드 언어
    public string GetLanguageCode(COptionControl.E_LANG _eLang)
    {
        // Returns the first matching key in dictionary enumeration order; if several codes map to
        // one language, which one comes back is not fixed.
        foreach (var strCode in m_dicLangCode.Keys)
        {
            if (m_dicLangCode[strCode] == _eLang)
            {
                return strCode;
            }
        }
        // Also the result before the table is loaded.
        return "ko";
    }

    //! 언어 가져오기
    public COptionControl.E_LANG GetDefaultLang()
    {
        return m_eLang;
    }

    //! 텍스트 얻기
    public string GetText(int iCode)
    {
        // Yields an empty string when the current language has no block or the id is absent,
        // including before loading.
        if (m_dicText.ContainsKey(m_eLang) && m_dicText[m_eLang].ContainsKey(iCode))
        {
            return m_dicText[m_eLang][iCode];
        }
        return string.Empty;
    }

    public COptionControl.E_LANG GetLanguageCode(string strCode)
    {
        if (m_dicLangCode.ContainsKey(strCode))
        {
            return m_dicLangCode[strCode];
        }
        // Unknown codes fall back to English, while the reverse lookup above falls back to "ko".
        return COptionControl.E_LANG.LANG_ENG;
    }

    public bool CheckFontSwitch()
    {
		// Reading does not reset the flag; only the next SetDefaultLang changes it.
		return m_bSwitch;
    }

    public string GetLanguageString()
    {
        // Starts as "ko" until SetDefaultLang is called.
        return m_strLanguageCode;
    }
}

using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Linq;

/// <summary>
/// Base of the client's controls. CClient creates each control under its id, runs Init and the
/// LoadFromFile coroutine, and calls Update every fUpdateTime seconds.
/// </summary>
public class CControl
{
    public enum EControlID
    {
        CI_MAP_CONTROL = 0,
        CI_LANG_CONTROL,
        CI_OPTION_CONTROL,
        CI_ITEM_CONTROL,
        CI_QUEST_CONTROL,
        CI_SOUND_CONTROL,
        CI_SHOP_CONTROL,
        CI_TUTORIAL_CONTROL,
        CI_USER_CONTROL,
        CI_CARD_CONTROL,
        CI_CHARACTER_CONTROL,
        CI_EVENT_CONTROL,
        CI_SKILL_CONTROL,
        CI_UNIT_CONTROL,
        CI_ACHIEVE_CONTROL,
        CI_SYSTEM_MESSAGE_CONTROL,
    }

    EControlID m_eControlID;
    float m_fUpdateTime;
    bool m_bTryLoadFromFile = false;
    bool m_bLoadFromFileComplete = false;

    public CControl(EControlID eControlID, float fUpdateTime)
    {
        m_eControlID = eControlID;
        m_fUpdateTime = fUpdateTime;
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void Init()
    {
    }

    public virtual IEnumerator LoadFromFile()
    {
        TryLoadFromFile();
        LoadFromFileComplete();
        yield break;
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Decrypts and parses a shipped table; its key is "calmetro" and the file name without its
    /// extension.
    /// </summary>
    public static XElement LoadTable(string strFileName)
    {
        string strFilePath = ResourceSwitcher.STREAMING_ASSETS_PATH + strFileName;
        Stream fs = new MemoryStream(CEncryptor.DecryptFileToByte(strFilePath, "calmetro" + Path.GetFileNameWithoutExtension(strFilePath)));
        return XElement.Load(XmlReader.Create(fs));
    }

    protected void TryLoadFromFile()
    {
        m_bTryLoadFromFile = true;
    }

    protected void LoadFromFileComplete()
    {
        m_bLoadFromFileComplete = true;
    }

    public bool GetLoadFromFileComplete()
    {
        return m_bLoadFromFileComplete;
    }

    public EControlID eControlID
    {
        get { return m_eControlID; }
    }

    public float fUpdateTime
    {
        get { return m_fUpdateTime; }
    }

    /// <summary>
    /// The screen that runs now, as the last CGlobalUI.SetMainUI call gave it.
    /// </summary>
    public CUI pUI
    {
        get { return CSingleton<CGlobalUI>.Instance.pMainUI; }
    }
}

/*
 * Stores the login state and the option settings in account.txt as key=value lines, and gold and
 * cash in save.txt, both under ResourceSwitcher.RESOURCE_PATH. SaveAccount writes this object's
 * fields, the user info's alarm flag and the option control's settings. LoadAccount parses them
 * back into the same places, so both sides must keep the same keys and value formats. The options
 * are included only when CClient already holds the option control.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The account file under RESOURCE_PATH: the login and the options, one "key=value" a line; and
/// the user's save file with gold and cash.
/// </summary>
public class CFileControl
{
    public enum e_LoginType
    {
        none = 0,
        guest,
        google,
        facebook,
        dornelor,
    }

    public e_LoginType eLoginType = e_LoginType.none;
    public string strUserID = string.Empty;
    public string strZptAccessKey = string.Empty;
    public bool m_bNewAccount = false;
    public bool bExistSaveData = false;

    /// <summary>
    /// The file name is appended to RESOURCE_PATH directly, with no separator added.
    /// </summary>
    public static string strAccountPath
    {
        get { return ResourceSwitcher.RESOURCE_PATH + "account.txt"; }
    }

    public static string strSavePath
    {
        get { return ResourceSwitcher.RESOURCE_PATH + "save.txt"; }
    }

    public void SaveAccount()
    {
        COptionControl pOption = (COptionControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL);
        CUserInfo pUserInfo = CSingleton<CClient>.Instance.pUser.pUserInfo;
        List<string> lstLine = new List<string>();
        // Enums are written by member name and bools as True or False, the forms that Enum.Parse
        // and bool.Parse read back.
        lstLine.Add("login=" + eLoginType);
        lstLine.Add("userid=" + strUserID);
        lstLine.Add("accesskey=" + strZptAccessKey);
        lstLine.Add("newaccount=" + m_bNewAccount);
        lstLine.Add("alarmevent=" + pUserInfo.bOnAlarmEvent);
        // Without the option control the option keys are left out; LoadAccount checks for sound to
        // tell whether they are there.
        if (pOption != null)
        {
            lstLine.Add("sound=" + pOption.eSound);
            lstLine.Add("fx=" + pOption.eFx);
            lstLine.Add("graphic=" + pOption.eGraphic);
            lstLine.Add("alarm=" + pOption.eAlaram);
            lstLine.Add("control=" + pOption.eControl);
            lstLine.Add("vibrate=" + pOption.eVibrate);
            lstLine.Add("lang=" + pOption.eLang);
            lstLine.Add("langcode=" + pOption.strLanguageCode);
            lstLine.Add("videoads=" + pOption.eSelectVideoAds);
        }
        // Replaces the whole file on every call.
        File.WriteAllLines(strAccountPath, lstLine);
    }

    /// <summary>
    /// Reads the account file back into this object and the options; false when there is none.
    /// </summary>
    public bool LoadAccount()
    {
        if (!File.Exists(strAccountPath)) { return false; }

        Dictionary<string, string> dicValue = new Dictionary<string, string>();
        foreach (string strLine in File.ReadAllLines(strAccountPath))
        {
            int iPos = strLine.IndexOf('=');
            // Splits at the first '=', so a value may itself hold '='. A line without '=', or one
            // starting with it, is skipped, and a repeated key keeps its last value.
            if (iPos > 0) { dicValue[strLine.Substring(0, iPos)] = strLine.Substring(iPos + 1); }
        }

        // These five keys must be present, because the dictionary indexer throws when one is
        // missing; the Parse calls throw on text they cannot read.
        eLoginType = (e_LoginType)Enum.Parse(typeof(e_LoginType), dicValue["login"]);
        strUserID = dicValue["userid"];
        strZptAccessKey = dicValue["accesskey"];
        m_bNewAccount = bool.Parse(dicValue["newaccount"]);
        CSingleton<CClient>.Instance.pUser.pUserInfo.bOnAlarmEvent = bool.Parse(dicValue["alarmevent"]);

        COptionControl pOption = (COptionControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL);
        // Once sound is present, every other option key must be present too.
        if (pOption != null && dicValue.ContainsKey("sound"))
        {
            pOption.eSound = (COptionControl.E_SOUND)Enum.Parse(typeof(COptionControl.E_SOUND), dicValue["sound"]);
            pOption.eFx = (COptionControl.E_FX)Enum.Parse(typeof(COptionControl.E_FX), dicValue["fx"]);
            pOption.eGraphic = (COptionControl.E_GRAPHIC)Enum.Parse(typeof(COptionControl.E_GRAPHIC), dicValue["graphic"]);
            pOption.eAlaram = (COptionControl.E_ALARM)Enum.Parse(typeof(COptionControl.E_ALARM), dicValue["alarm"]);
            pOption.eControl = (COptionControl.E_CONTROL)Enum.Parse(typeof(COptionControl.E_CONTROL), dicValue["control"]);
            pOption.eVibrate = (COptionControl.E_VIBRATE)Enum.Parse(typeof(COptionControl.E_VIBRATE), dicValue["vibrate"]);
            pOption.eLang = (COptionControl.E_LANG)Enum.Parse(typeof(COptionControl.E_LANG), dicValue["lang"]);
            pOption.strLanguageCode = dicValue["langcode"];
            pOption.eSelectVideoAds = (COptionControl.e_SelectVideoAds)Enum.Parse(typeof(COptionControl.e_SelectVideoAds), dicValue["videoads"]);
        }
        return true;
    }

    /// <summary>
    /// Writes the user's gold and cash; bSaveAccount writes the account file too.
    /// </summary>
    public void SaveFile(bool bSaveAccount, bool bLog = false)
    {
        CUserInfo pUserInfo = CSingleton<CClient>.Instance.pUser.pUserInfo;
        // Only gold and cash are written, replacing the file.
        File.WriteAllLines(strSavePath, new string[] { "gold=" + pUserInfo.iGold, "cash=" + pUserInfo.iCash });
        bExistSaveData = true;
        if (bSaveAccount) { SaveAccount(); }
        if (bLog) { CDefine.DebugLog("save : " + strSavePath); }
    }
}

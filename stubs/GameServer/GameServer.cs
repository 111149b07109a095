// Stand-in for the game's HTTP server: answers game.php / account.php / api.php by the form's cmd,
// popup.php (banner list) and the banner images, from per-user records kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer
{
    public const int iLinkReward = 1000;
    public static readonly string[] aBannerFile = { "banner 1.png", "banner 2.png" };
    // A 4x2 RGBA PNG (signature, IHDR, zlib IDAT, IEND with their CRCs).
    public static readonly byte[] aPng = Convert.FromHexString("89504E470D0A1A0A0000000D49484452000000040000000208060000007FA87D63"
        + "000000204944415478DA63606038F1DF06882B80780B10333054000580B80288B70031001E5D12E9E4401EE70000000049454E44AE426082");

    public readonly Dictionary<long, UserRecord> dicUser = new Dictionary<long, UserRecord>();
    public readonly Dictionary<string, long> dicLink = new Dictionary<string, long>();            // member id -> userseq
    public readonly Dictionary<string, int> dicImageDownload = new Dictionary<string, int>();    // "/image/banner 1.png" -> count
    public TimeSpan tsAdCooldown = TimeSpan.FromMinutes(5);
    public Action<string> pLog;
    public string strUrl { get; }

    readonly object m_pSync = new object();
    HttpListener m_pListener;

    public GameServer(int iPort)
    {
        if (iPort == 0)
        {
            TcpListener pFree = new TcpListener(IPAddress.Loopback, 0);
            pFree.Start();
            iPort = ((IPEndPoint)pFree.LocalEndpoint).Port;
            pFree.Stop();
        }
        strUrl = "http://127.0.0.1:" + iPort + "/";
    }

    public void Start()
    {
        m_pListener = new HttpListener();
        m_pListener.Prefixes.Add(strUrl);
        m_pListener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext pContext;
                try { pContext = m_pListener.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(pContext));
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        m_pListener?.Close();
    }

    public UserRecord GetUser(long lUserSeq)
    {
        lock (m_pSync)
        {
            if (!dicUser.TryGetValue(lUserSeq, out UserRecord pUser)) { dicUser[lUserSeq] = pUser = new UserRecord { lUserSeq = lUserSeq }; }
            return pUser;
        }
    }

    void Serve(HttpListenerContext pContext)
    {
        string strPath = Uri.UnescapeDataString(pContext.Request.Url.AbsolutePath), strLine;
        int iStatus = 200;
        byte[] aBody;
        try
        {
            if (strPath.StartsWith("/image/"))
            {
                bool bKnown = aBannerFile.Contains(strPath.Substring(7));
                if (bKnown) { lock (m_pSync) { dicImageDownload[strPath] = dicImageDownload.GetValueOrDefault(strPath) + 1; } }
                iStatus = bKnown ? 200 : 404;
                aBody = bKnown ? aPng : new byte[0];
                strLine = "GET " + strPath + " -> " + iStatus;
            }
            else
            {
                Dictionary<string, string> dicForm = ReadForm(pContext.Request);
                string strJson = strPath.EndsWith("/popup.php") ? Popup(dicForm.GetValueOrDefault("lang")) : Answer(dicForm);
                if (strJson == null) { iStatus = 404; strJson = "unknown cmd"; }
                aBody = Encoding.UTF8.GetBytes(strJson);
                strLine = (dicForm.GetValueOrDefault("cmd") ?? pContext.Request.Url.PathAndQuery) + " -> " + strJson;
            }
        }
        catch (Exception ex)
        {
            iStatus = 500;
            aBody = Encoding.UTF8.GetBytes(ex.Message);
            strLine = strPath + " -> 500 " + ex.Message;
        }
        pLog?.Invoke(strLine);
        try
        {
            pContext.Response.StatusCode = iStatus;
            pContext.Response.ContentType = strPath.StartsWith("/image/") ? "image/png" : "application/json; charset=utf-8";
            pContext.Response.OutputStream.Write(aBody, 0, aBody.Length);
            pContext.Response.Close();
        }
        catch (Exception) { }
    }

    // Query string and url-encoded body fields together.
    static Dictionary<string, string> ReadForm(HttpListenerRequest pRequest)
    {
        string strText = pRequest.Url.Query.TrimStart('?');
        if (pRequest.HasEntityBody)
        {
            using (StreamReader pReader = new StreamReader(pRequest.InputStream)) { strText += "&" + pReader.ReadToEnd(); }
        }
        Dictionary<string, string> dicForm = new Dictionary<string, string>();
        foreach (string strField in strText.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] aPair = strField.Split('=', 2);
            dicForm[WebUtility.UrlDecode(aPair[0])] = aPair.Length > 1 ? WebUtility.UrlDecode(aPair[1]) : "";
        }
        return dicForm;
    }

    static bool TryGetInt(Dictionary<string, string> dicForm, string strKey, out int iValue)
    {
        return int.TryParse(dicForm.GetValueOrDefault(strKey), out iValue);
    }

    // The field as a number, 0 when missing or not a number.
    static int GetInt(Dictionary<string, string> dicForm, string strKey)
    {
        TryGetInt(dicForm, strKey, out int iValue);
        return iValue;
    }

    // A JSON object from name, value, name, value, ...
    static Dictionary<string, object> MakeRow(params object[] aNameValue)
    {
        Dictionary<string, object> dicRow = new Dictionary<string, object>();
        for (int i = 0; i < aNameValue.Length; i += 2) { dicRow[(string)aNameValue[i]] = aNameValue[i + 1]; }
        return dicRow;
    }

    // The answers are arrays of sections, each an array of objects: [[{...}],[{...},{...}]].
    static string ToJson(params object[][] aSection)
    {
        return JsonSerializer.Serialize(aSection);
    }

    static string Fail(int iCode)
    {
        return ToJson(new[] { MakeRow("strSection", "RESULT", "iResultCode", iCode) });
    }

    string Answer(Dictionary<string, string> dicForm)
    {
        bool bUserSeq = long.TryParse(dicForm.GetValueOrDefault("userseq"), out long lUserSeq);
        string strId = dicForm.GetValueOrDefault("id");
        lock (m_pSync)
        {
            UserRecord pUser = bUserSeq ? GetUser(lUserSeq) : null;
            int iCharacter = 0, iMap = 0, iCode = 1;
            bool bMap = bUserSeq && TryGetInt(dicForm, "characterindex", out iCharacter) && TryGetInt(dicForm, "mapindex", out iMap);
            switch (dicForm.GetValueOrDefault("cmd"))
            {
            case "joinzpt":
                if (!bUserSeq || string.IsNullOrEmpty(strId)) { iCode = 2; }
                else if (pUser.iRefuseCode != 0) { iCode = pUser.iRefuseCode; }
                else if ((dicLink.TryGetValue(strId, out long lOther) && lOther != lUserSeq) || (pUser.strJoinId != null && pUser.strJoinId != strId)) { iCode = 9; }
                else { dicLink[strId] = lUserSeq; pUser.strJoinId = strId; }
                return ToJson(new[] { MakeRow("iResultCode", iCode) });
            case "gamezpt":
                if (!bUserSeq || string.IsNullOrEmpty(strId) || dicLink.GetValueOrDefault(strId, -1) != lUserSeq) { iCode = 2; }
                else if (pUser.bLinkRewarded) { iCode = 3; }
                else { pUser.bLinkRewarded = true; pUser.iGold += iLinkReward; }
                return ToJson(new[] { MakeRow("iResultCode", iCode, "iGold", pUser?.iGold ?? 0) });
            case "tapjoy":
            {
                if (!bUserSeq || !TryGetInt(dicForm, "balance", out int iGot) || iGot <= 0) { iCode = 2; iGot = 0; }
                else if (pUser.iRefuseCode != 0) { iCode = pUser.iRefuseCode; iGot = 0; }
                if (iCode == 1) { pUser.iCash += iGot; }
                return ToJson(new[] { MakeRow("iResultCode", iCode, "iGetCash", iGot, "iCash", pUser?.iCash ?? 0) });
            }
            case "clearmap":
            {
                if (!bMap) { return Fail(2); }
                if (pUser.iRefuseCode != 0) { return Fail(pUser.iRefuseCode); }
                ClearRecord pClear = GetClearRecord(pUser, iCharacter, iMap);
                int iScore = GetInt(dicForm, "score");
                long lTime = long.TryParse(dicForm.GetValueOrDefault("cleartime"), out long lParsed) ? lParsed : long.MaxValue;
                if (dicForm.GetValueOrDefault("clearmap") == "1" || lTime < long.MaxValue)
                {
                    pClear.bCleared = true;
                    pClear.iClearCount++;
                    pClear.lClearTime = Math.Min(pClear.lClearTime, lTime);
                }
                if (iScore >= pClear.iHighestScore) { pClear.iHighestScore = iScore; pClear.iHighestRank = GetInt(dicForm, "rank"); }
                pClear.iMaxRound = Math.Max(pClear.iMaxRound, GetInt(dicForm, "maxround"));
                pUser.iGold += GetInt(dicForm, "gold");
                pUser.dicCharacterExp[iCharacter] = pUser.dicCharacterExp.GetValueOrDefault(iCharacter) + GetInt(dicForm, "experience");
                pUser.iHunterRank = Math.Max(pUser.iHunterRank, GetInt(dicForm, "hunterrank"));
                List<KeyValuePair<int, int>> lstDrop = AddDrops(pUser, dicForm, 7);
                Dictionary<string, object> dicResult = MakeRow("strSection", "RESULT", "iResultCode", 1, "btHunterRank", pUser.iHunterRank, "iResultGold", pUser.iGold,
                    "iResultCash", pUser.iCash, "iCharacterIndex", iCharacter, "iMapIndex", iMap, "iClearCount", pClear.iClearCount,
                    "iHighestScore", pClear.iHighestScore, "btHighestRank", pClear.iHighestRank, "iMaxRound", pClear.iMaxRound,
                    "lClearTime", pClear.lClearTime, "bClearMap", pClear.bCleared ? 1 : 0);
                for (int i = 1; i <= 5; i++)
                {
                    dicResult["iDropItem" + i] = i <= lstDrop.Count ? lstDrop[i - 1].Key : 0;
                    dicResult["btDropCount" + i] = i <= lstDrop.Count ? lstDrop[i - 1].Value : 0;
                }
                Dictionary<string, object> dicCharacter = MakeRow("strSection", "CHARACTER", "iCharacterIndex", iCharacter, "iExperience", pUser.dicCharacterExp[iCharacter], "bSelected", 1, "iSkin", 0);
                object[] aSkill = pUser.dicSkill.Where(p => p.Key.iCharacter == iCharacter).Select(p => (object)MakeRow("strSection", "SKILL", "iCharacterIndex", iCharacter,
                    "iSkillIndex", p.Key.iSkill, "btSkillLevel", p.Value.iLevel, "btSkillSlot", p.Value.iSlot, "bEquipSkill", p.Value.bEquipped ? 1 : 0)).ToArray();
                return ToJson(new[] { dicResult }, new[] { dicCharacter }, aSkill, MakeInventory(pUser, lstDrop));
            }
            case "infinitymap":
            {
                if (!bMap) { return Fail(2); }
                ClearRecord pClear = GetClearRecord(pUser, iCharacter, iMap);
                pClear.iInfinityRound = Math.Max(pClear.iInfinityRound, Math.Max(GetInt(dicForm, "roundmax"), GetInt(dicForm, "roundnow")));
                List<KeyValuePair<int, int>> lstDrop = AddDrops(pUser, dicForm, 10);
                return ToJson(new[] { MakeRow("strSection", "RESULT", "iResultCode", 1) },
                    new[] { MakeRow("strSection", "USERINFO", "iGold", pUser.iGold, "iCash", pUser.iCash) }, MakeInventory(pUser, lstDrop));
            }
            case "admovie":
            {
                DateTime dtNow = DateTime.Now;
                if (!bUserSeq || !TryGetInt(dicForm, "type", out int iType)) { return Fail(2); }
                if (dtNow < pUser.dtNextAdWatch) { return Fail(3); }
                int iValue = 300 + 100 * pUser.iHunterRank;
                pUser.iGold += iValue;
                pUser.iAdWatchCount++;
                pUser.dtNextAdWatch = dtNow + tsAdCooldown;
                const string strFormat = "yyyy-MM-dd HH:mm:ss";
                return ToJson(new[] { MakeRow("strSection", "RESULT", "iResultCode", 1) },
                    new[] { MakeRow("strSection", "WATCHMOVIE", "dtWatchDate", dtNow.ToString(strFormat), "dtNextWatch", pUser.dtNextAdWatch.ToString(strFormat), "dtServerDate", dtNow.ToString(strFormat)) },
                    new[] { MakeRow("strSection", "USERINFO", "iCash", pUser.iCash, "iGold", pUser.iGold, "btType", iType, "iValue", iValue) });
            }
            default:
                return null;
            }
        }
    }

    static ClearRecord GetClearRecord(UserRecord pUser, int iCharacter, int iMap)
    {
        if (!pUser.dicClear.TryGetValue((iCharacter, iMap), out ClearRecord pClear)) { pUser.dicClear[(iCharacter, iMap)] = pClear = new ClearRecord(); }
        return pClear;
    }

    // dropitemK / dropcountK for K = 1..iMax (up to the first missing one), added to the items.
    static List<KeyValuePair<int, int>> AddDrops(UserRecord pUser, Dictionary<string, string> dicForm, int iMax)
    {
        List<KeyValuePair<int, int>> lstDrop = new List<KeyValuePair<int, int>>();
        for (int i = 1; i <= iMax && TryGetInt(dicForm, "dropitem" + i, out int iItem); i++)
        {
            int iCount = GetInt(dicForm, "dropcount" + i);
            if (iItem == 0 || iCount <= 0) { continue; }
            pUser.dicItem[iItem] = pUser.dicItem.GetValueOrDefault(iItem) + iCount;
            lstDrop.Add(new KeyValuePair<int, int>(iItem, iCount));
        }
        return lstDrop;
    }

    static object[] MakeInventory(UserRecord pUser, List<KeyValuePair<int, int>> lstDrop)
    {
        return lstDrop.Select(p => p.Key).Distinct().Select(iItem => (object)MakeRow("strSection", "INVENTORY", "iItemIndex", iItem, "iItemCount", pUser.dicItem[iItem])).ToArray();
    }

    string Popup(string strLang)
    {
        if (strLang != "ko" && strLang != "en") { return ToJson(new object[0]); }
        return ToJson(aBannerFile.Select((strFile, i) => (object)MakeRow("Sequence", (i + 1).ToString(), "strLanguage", strLang,
            "strTitle", strLang + "_banner_" + (i + 1), "strUrl", strUrl + "image/" + strFile, "btIsDelete", "0",
            "dtRegistDate", "2024-01-0" + (i + 1) + " 00:00:00", "btType", "0", "btTypeCode", "0")).ToArray());
    }
}

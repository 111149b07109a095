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
    public const int LinkReward = 1000;
    public static readonly string[] BannerFiles = { "banner 1.png", "banner 2.png" };
    // A 4x2 RGBA PNG (signature, IHDR, zlib IDAT, IEND with their CRCs).
    public static readonly byte[] Png = Convert.FromHexString("89504E470D0A1A0A0000000D49484452000000040000000208060000007FA87D63"
        + "000000204944415478DA63606038F1DF06882B80780B10333054000580B80288B70031001E5D12E9E4401EE70000000049454E44AE426082");

    public readonly Dictionary<long, UserRecord> Users = new Dictionary<long, UserRecord>();
    public readonly Dictionary<string, long> Links = new Dictionary<string, long>();      // member id -> userseq
    public readonly Dictionary<string, int> ImageDownloads = new Dictionary<string, int>(); // "/image/banner 1.png" -> count
    public TimeSpan AdCooldown = TimeSpan.FromMinutes(5);
    public Action<string> Log;
    public string Url { get; }

    readonly object sync = new object();
    HttpListener listener;

    public GameServer(int port)
    {
        if (port == 0) { var t = new TcpListener(IPAddress.Loopback, 0); t.Start(); port = ((IPEndPoint)t.LocalEndpoint).Port; t.Stop(); }
        Url = "http://127.0.0.1:" + port + "/";
    }

    public void Start()
    {
        listener = new HttpListener();
        listener.Prefixes.Add(Url);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(c));
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop() { listener?.Close(); }

    public UserRecord User(long seq)
    {
        lock (sync)
        {
            if (!Users.TryGetValue(seq, out UserRecord u)) Users[seq] = u = new UserRecord { UserSeq = seq };
            return u;
        }
    }

    void Serve(HttpListenerContext c)
    {
        string path = Uri.UnescapeDataString(c.Request.Url.AbsolutePath), line;
        int status = 200;
        byte[] body;
        try
        {
            if (path.StartsWith("/image/"))
            {
                bool known = BannerFiles.Contains(path.Substring(7));
                if (known) lock (sync) ImageDownloads[path] = ImageDownloads.GetValueOrDefault(path) + 1;
                status = known ? 200 : 404;
                body = known ? Png : new byte[0];
                line = "GET " + path + " -> " + status;
            }
            else
            {
                var f = ReadForm(c.Request);
                string json = path.EndsWith("/popup.php") ? Popup(f.GetValueOrDefault("lang")) : Answer(f);
                if (json == null) { status = 404; json = "unknown cmd"; }
                body = Encoding.UTF8.GetBytes(json);
                line = (f.GetValueOrDefault("cmd") ?? c.Request.Url.PathAndQuery) + " -> " + json;
            }
        }
        catch (Exception e) { status = 500; body = Encoding.UTF8.GetBytes(e.Message); line = path + " -> 500 " + e.Message; }
        Log?.Invoke(line);
        try
        {
            c.Response.StatusCode = status;
            c.Response.ContentType = path.StartsWith("/image/") ? "image/png" : "application/json; charset=utf-8";
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }
        catch (Exception) { }
    }

    // Query string and url-encoded body fields together.
    static Dictionary<string, string> ReadForm(HttpListenerRequest r)
    {
        string text = r.Url.Query.TrimStart('?');
        if (r.HasEntityBody) using (var s = new StreamReader(r.InputStream)) text += "&" + s.ReadToEnd();
        var f = new Dictionary<string, string>();
        foreach (string kv in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] p = kv.Split('=', 2);
            f[WebUtility.UrlDecode(p[0])] = p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "";
        }
        return f;
    }

    static bool Int(Dictionary<string, string> f, string k, out int v) { return int.TryParse(f.GetValueOrDefault(k), out v); }
    static int Int0(Dictionary<string, string> f, string k) { Int(f, k, out int v); return v; }

    static Dictionary<string, object> O(params object[] kv)
    {
        var o = new Dictionary<string, object>();
        for (int i = 0; i < kv.Length; i += 2) o[(string)kv[i]] = kv[i + 1];
        return o;
    }

    // The answers are arrays of sections, each an array of objects: [[{...}],[{...},{...}]].
    static string J(params object[][] sections) { return JsonSerializer.Serialize(sections); }
    static string Fail(int code) { return J(new[] { O("strSection", "RESULT", "iResultCode", code) }); }

    string Answer(Dictionary<string, string> f)
    {
        bool okSeq = long.TryParse(f.GetValueOrDefault("userseq"), out long seq);
        string id = f.GetValueOrDefault("id");
        lock (sync)
        {
            UserRecord u = okSeq ? User(seq) : null;
            int ch = 0, map = 0, code = 1;
            bool okMap = okSeq && Int(f, "characterindex", out ch) && Int(f, "mapindex", out map);
            switch (f.GetValueOrDefault("cmd"))
            {
            case "joinzpt":
                if (!okSeq || string.IsNullOrEmpty(id)) code = 2;
                else if (u.RefuseCode != 0) code = u.RefuseCode;
                else if ((Links.TryGetValue(id, out long other) && other != seq) || (u.JoinId != null && u.JoinId != id)) code = 9;
                else { Links[id] = seq; u.JoinId = id; }
                return J(new[] { O("iResultCode", code) });
            case "gamezpt":
                if (!okSeq || string.IsNullOrEmpty(id) || Links.GetValueOrDefault(id, -1) != seq) code = 2;
                else if (u.LinkRewarded) code = 3;
                else { u.LinkRewarded = true; u.Gold += LinkReward; }
                return J(new[] { O("iResultCode", code, "iGold", u?.Gold ?? 0) });
            case "tapjoy":
            {
                if (!okSeq || !Int(f, "balance", out int got) || got <= 0) { code = 2; got = 0; }
                else if (u.RefuseCode != 0) { code = u.RefuseCode; got = 0; }
                if (code == 1) u.Cash += got;
                return J(new[] { O("iResultCode", code, "iGetCash", got, "iCash", u?.Cash ?? 0) });
            }
            case "clearmap":
            {
                if (!okMap) return Fail(2);
                if (u.RefuseCode != 0) return Fail(u.RefuseCode);
                ClearRecord r = Clear(u, ch, map);
                int score = Int0(f, "score");
                long time = long.TryParse(f.GetValueOrDefault("cleartime"), out long t) ? t : long.MaxValue;
                if (f.GetValueOrDefault("clearmap") == "1" || time < long.MaxValue) { r.Cleared = true; r.ClearCount++; r.ClearTime = Math.Min(r.ClearTime, time); }
                if (score >= r.HighestScore) { r.HighestScore = score; r.HighestRank = Int0(f, "rank"); }
                r.MaxRound = Math.Max(r.MaxRound, Int0(f, "maxround"));
                u.Gold += Int0(f, "gold");
                u.CharacterExp[ch] = u.CharacterExp.GetValueOrDefault(ch) + Int0(f, "experience");
                u.HunterRank = Math.Max(u.HunterRank, Int0(f, "hunterrank"));
                var drops = Drops(u, f, 7);
                var res = O("strSection", "RESULT", "iResultCode", 1, "btHunterRank", u.HunterRank, "iResultGold", u.Gold,
                    "iResultCash", u.Cash, "iCharacterIndex", ch, "iMapIndex", map, "iClearCount", r.ClearCount,
                    "iHighestScore", r.HighestScore, "btHighestRank", r.HighestRank, "iMaxRound", r.MaxRound,
                    "lClearTime", r.ClearTime, "bClearMap", r.Cleared ? 1 : 0);
                for (int k = 1; k <= 5; k++)
                {
                    res["iDropItem" + k] = k <= drops.Count ? drops[k - 1].Key : 0;
                    res["btDropCount" + k] = k <= drops.Count ? drops[k - 1].Value : 0;
                }
                var chr = O("strSection", "CHARACTER", "iCharacterIndex", ch, "iExperience", u.CharacterExp[ch], "bSelected", 1, "iSkin", 0);
                var skills = u.Skills.Where(s => s.Key.Character == ch).Select(s => (object)O("strSection", "SKILL", "iCharacterIndex", ch, "iSkillIndex", s.Key.Skill,
                    "btSkillLevel", s.Value.Level, "btSkillSlot", s.Value.Slot, "bEquipSkill", s.Value.Equipped ? 1 : 0)).ToArray();
                return J(new[] { res }, new[] { chr }, skills, Inventory(u, drops));
            }
            case "infinitymap":
            {
                if (!okMap) return Fail(2);
                ClearRecord r = Clear(u, ch, map);
                r.InfinityRound = Math.Max(r.InfinityRound, Math.Max(Int0(f, "roundmax"), Int0(f, "roundnow")));
                var drops = Drops(u, f, 10);
                return J(new[] { O("strSection", "RESULT", "iResultCode", 1) },
                    new[] { O("strSection", "USERINFO", "iGold", u.Gold, "iCash", u.Cash) }, Inventory(u, drops));
            }
            case "admovie":
            {
                DateTime now = DateTime.Now;
                if (!okSeq || !Int(f, "type", out int type)) return Fail(2);
                if (now < u.NextAdWatch) return Fail(3);
                int value = 300 + 100 * u.HunterRank;
                u.Gold += value;
                u.AdWatchCount++;
                u.NextAdWatch = now + AdCooldown;
                const string fmt = "yyyy-MM-dd HH:mm:ss";
                return J(new[] { O("strSection", "RESULT", "iResultCode", 1) },
                    new[] { O("strSection", "WATCHMOVIE", "dtWatchDate", now.ToString(fmt), "dtNextWatch", u.NextAdWatch.ToString(fmt), "dtServerDate", now.ToString(fmt)) },
                    new[] { O("strSection", "USERINFO", "iCash", u.Cash, "iGold", u.Gold, "btType", type, "iValue", value) });
            }
            default:
                return null;
            }
        }
    }

    static ClearRecord Clear(UserRecord u, int ch, int map)
    {
        if (!u.Clears.TryGetValue((ch, map), out ClearRecord r)) u.Clears[(ch, map)] = r = new ClearRecord();
        return r;
    }

    // dropitemK / dropcountK for K = 1..max (up to the first missing one), added to the items.
    static List<KeyValuePair<int, int>> Drops(UserRecord u, Dictionary<string, string> f, int max)
    {
        var drops = new List<KeyValuePair<int, int>>();
        for (int k = 1; k <= max && Int(f, "dropitem" + k, out int item); k++)
        {
            int n = Int0(f, "dropcount" + k);
            if (item == 0 || n <= 0) continue;
            u.Items[item] = u.Items.GetValueOrDefault(item) + n;
            drops.Add(new KeyValuePair<int, int>(item, n));
        }
        return drops;
    }

    static object[] Inventory(UserRecord u, List<KeyValuePair<int, int>> drops)
    {
        return drops.Select(d => d.Key).Distinct().Select(i => (object)O("strSection", "INVENTORY", "iItemIndex", i, "iItemCount", u.Items[i])).ToArray();
    }

    string Popup(string lang)
    {
        if (lang != "ko" && lang != "en") return J(new object[0]);
        return J(BannerFiles.Select((file, i) => (object)O("Sequence", (i + 1).ToString(), "strLanguage", lang,
            "strTitle", lang + "_banner_" + (i + 1), "strUrl", Url + "image/" + file, "btIsDelete", "0",
            "dtRegistDate", "2024-01-0" + (i + 1) + " 00:00:00", "btType", "0", "btTypeCode", "0")).ToArray());
    }
}

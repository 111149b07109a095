using UnityEngine;

/// <summary>
/// Game-wide constants and helpers.
/// </summary>
public class CDefine
{
    // Offsets added to values kept in memory, so the raw fields never hold the plain numbers.
    public const byte ANTI_CHEAT_BT = 37;
    public const short ANTI_CHEAT_S = 1733;
    public const ushort ANTI_CHEAT_US = 2741;
    public const int ANTI_CHEAT_I = 1375291;
    public const float ANTI_CHEAT_F = 317.0f;
    public const double ANTI_CHEAT_D = 91735.0;

    public const string APP_PACKAGE_NAME = "com.game.actionrpg";

    public const string strSceneMain = "Main";
    public const string strSceneStatue = "Statue";
    public const string strSceneCharacter = "Character";

    /// <summary>
    /// The game servers' base address: GAME_SERVER_URL when set.
    /// </summary>
    public static string SERVER_URL
    {
        get
        {
            string strUrl = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            return string.IsNullOrEmpty(strUrl) ? "https://game-server.example/" : strUrl.TrimEnd('/') + "/";
        }
    }

    public static string GAME_URL { get { return SERVER_URL + "game.php"; } }
    public static string ACCOUNT_URL { get { return SERVER_URL + "account.php"; } }
    public static string API_URL { get { return SERVER_URL + "api.php"; } }

    public static void DebugLog(string strLog)
    {
        Debug.Log(strLog);
    }
}

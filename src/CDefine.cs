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
    public const string GAMEINGAME = "GamePlay";
    public const string strSceneResult = "ResultMuhan";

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

    // Rune option values start from these offsets, like the anti-cheat ones.
    public const float fNoRuneOption = 0f;
    public const int noRuneOption = 0;

    // Scratch values the skills share.
    public static Vector3 v3Temp;
    public static Vector3 v3CheckPosition;
    public static float fMagnetAngle;
    public static NavMeshHit navHit;

    /// <summary>
    /// The distance on the ground, height left out.
    /// </summary>
    public static float GetDistance2D(Vector3 vFrom, Vector3 vTo)
    {
        float fX = vTo.x - vFrom.x;
        float fZ = vTo.z - vFrom.z;
        return Mathf.Sqrt(fX * fX + fZ * fZ);
    }

    /// <summary>
    /// The angle in degrees (0 to 360) of the direction from (fX1, fY1) to (fX2, fY2).
    /// </summary>
    public static float CalDegree(float fX1, float fY1, float fX2, float fY2)
    {
        float fDegree = Mathf.Atan2(fY2 - fY1, fX2 - fX1) * Mathf.Rad2Deg;
        return fDegree < 0f ? fDegree + 360f : fDegree;
    }

    public enum E_RENDERMODE
    {
        NORMAL,
    }

    public const E_RENDERMODE RENDERMODE = E_RENDERMODE.NORMAL;

    /// <summary>
    /// fPart as a share of fTotal, capped to 0..1 (0 when fTotal is 0).
    /// </summary>
    public static float CalPercent(float fTotal, float fPart)
    {
        return fTotal == 0f ? 0f : Mathf.Clamp01(fPart / fTotal);
    }

    /// <summary>
    /// fValue cut down to iDigits decimals.
    /// </summary>
    public static float FloorPoint(float fValue, int iDigits)
    {
        float fScale = Mathf.Pow(10f, iDigits);
        return Mathf.Floor(fValue * fScale) / fScale;
    }

    public static void DebugLog(string strLog)
    {
        Debug.Log(strLog);
    }
}

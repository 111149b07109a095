using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Where the game reads its shipped tables and writes its own files, and how resources load.
/// </summary>
public class ResourceSwitcher
{
    public enum E_ResourceMode
    {
        LOCAL,
        download,
    }

    public static E_ResourceMode eResourceMode = E_ResourceMode.LOCAL;

    /// <summary>
    /// The StreamingAssets folder beside the running assemblies.
    /// </summary>
    public static string STREAMING_ASSETS_PATH
    {
        get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets") + Path.DirectorySeparatorChar; }
    }

    /// <summary>
    /// A writable folder: GAME_RESOURCE_PATH when set, else one under the user's data folder.
    /// </summary>
    public static string RESOURCE_PATH
    {
        get
        {
            string strPath = Environment.GetEnvironmentVariable("GAME_RESOURCE_PATH");
            if (string.IsNullOrEmpty(strPath))
            {
                strPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
            }
            Directory.CreateDirectory(strPath);
            return strPath.TrimEnd('/') + "/";
        }
    }

    public static UnityEngine.Object Load(string strPath)
    {
        return Resources.Load(strPath);
    }

    public static UnityEngine.Object Load(string strPath, Type type)
    {
        return Resources.Load(strPath, type);
    }

    /// <summary>
    /// Load keeps no cache of its own, so there is nothing to clear here.
    /// </summary>
    public static void ClearResourceFactory()
    {
    }

    public static string GetCurrentVersionName()
    {
        return typeof(ResourceSwitcher).Assembly.GetName().Version.ToString();
    }
}

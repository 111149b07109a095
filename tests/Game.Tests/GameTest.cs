using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts from an empty engine, a fresh user, freshly loaded controls and its own
/// RESOURCE_PATH folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string strResourcePath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Environment.SetEnvironmentVariable("GAME_RESOURCE_PATH", strResourcePath);
        // No test reaches outside this machine: without a server stand-in, requests are refused.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9/");
        EngineHost.Reset();
        CSingleton<CClient>.Instance.OnDestroy();
        CSingleton<CClient>.Instance.pUser = new CUser();
        CSingleton<CGlobalUI>.Instance.SetMainUI(null);
        CSingleton<CClient>.Instance.Init();
    }

    protected T Control<T>(CControl.EControlID eControlID) where T : CControl
    {
        return (T)CSingleton<CClient>.Instance.Control(eControlID);
    }

    protected CUserInfo pUserInfo
    {
        get { return CSingleton<CClient>.Instance.pUser.pUserInfo; }
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        if (Directory.Exists(strResourcePath)) { Directory.Delete(strResourcePath, true); }
    }
}

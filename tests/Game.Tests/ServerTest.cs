using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// A test against the game server stand-in, started on a free loopback port; requests go there.
/// </summary>
public abstract class ServerTest : GameTest
{
    protected readonly GameServer pServer = new GameServer(0);
    protected const long USER_SEQ = 7;

    protected ServerTest()
    {
        pServer.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", pServer.strUrl);
        CSingleton<CClient>.Instance.pUser.lUserSeq = USER_SEQ;
    }

    /// <summary>
    /// Steps frames until the condition holds, for at most 5 s of wall-clock time: the web
    /// answers arrive on a background thread. Game time runs no faster than the clock here.
    /// </summary>
    protected static bool RunUntil(Func<bool> condition)
    {
        Stopwatch pWatch = Stopwatch.StartNew();
        while (!condition())
        {
            if (pWatch.Elapsed.TotalSeconds > 5) { return false; }
            Thread.Sleep(10);
            EngineHost.Step(0.01f);
        }
        return true;
    }

    public override void Dispose()
    {
        base.Dispose();
        pServer.Stop();
    }
}

// Stand-in for the game's HTTP server: the console entry. Port from the first argument, else
// GAME_SERVER_PORT, else 9080. Runs until killed, or until stdin ends when stdin is a pipe.
using System;
using System.IO;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        string strPort = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        GameServer pServer = new GameServer(int.TryParse(strPort, out int iPort) ? iPort : 9080);
        pServer.pLog = strLine => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + strLine);
        pServer.Start();
        Console.WriteLine("game server on " + pServer.strUrl);
        string strStdin = null;
        try { strStdin = new FileInfo("/proc/self/fd/0").LinkTarget; } catch (Exception) { }
        if (strStdin != null && strStdin.StartsWith("pipe:")) { while (Console.In.ReadLine() != null) { } }
        else { Thread.Sleep(Timeout.Infinite); }
        pServer.Stop();
    }
}

// Stand-in for the game's HTTP server: the console entry. Port from the first argument, else
// GAME_SERVER_PORT, else 9080. Runs until killed, or until stdin ends when stdin is a pipe.
using System;
using System.IO;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        string p = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        var server = new GameServer(int.TryParse(p, out int port) ? port : 9080);
        server.Log = line => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + line);
        server.Start();
        Console.WriteLine("game server on " + server.Url);
        string fd0 = null;
        try { fd0 = new FileInfo("/proc/self/fd/0").LinkTarget; } catch (Exception) { }
        if (fd0 != null && fd0.StartsWith("pipe:")) { while (Console.In.ReadLine() != null) { } }
        else Thread.Sleep(Timeout.Infinite);
        server.Stop();
    }
}

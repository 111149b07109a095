using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// Loads the in-game scene and runs frames at 30 a second; each line read from standard input
/// (1, 2, 3 or Escape) is a key press for one frame. Ends when the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        BlockingCollection<string> lstLine = new BlockingCollection<string>();
        Thread pReader = new Thread(() =>
        {
            string strLine;
            while ((strLine = Console.ReadLine()) != null) { lstLine.Add(strLine.Trim()); }
            lstLine.CompleteAdding();
        });
        pReader.IsBackground = true;
        pReader.Start();

        Scenes.Register();
        Application.LoadLevel(CDefine.GAMEINGAME);
        while (!lstLine.IsCompleted)
        {
            string strLine;
            if (lstLine.TryTake(out strLine))
            {
                KeyCode eKey;
                if (strLine == "1") { eKey = KeyCode.Alpha1; }
                else if (strLine == "2") { eKey = KeyCode.Alpha2; }
                else if (strLine == "3") { eKey = KeyCode.Alpha3; }
                else if (strLine.Equals("escape", StringComparison.OrdinalIgnoreCase)) { eKey = KeyCode.Escape; }
                else { continue; }
                EngineHost.PressKey(eKey);
            }
            EngineHost.Step(1f / 30f);
            Thread.Sleep(33);
        }
    }
}

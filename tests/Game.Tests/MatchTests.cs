using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class MatchTests : GameTest
{
    readonly ITestOutputHelper output;

    public MatchTests(ITestOutputHelper output)
    {
        this.output = output;
        Scenes.Register();
    }

    [Fact]
    public void Probe()
    {
        Application.LoadLevel(CDefine.GAMEINGAME);
        List<CState.E_EVENT_STATES> lst = new List<CState.E_EVENT_STATES>();
        for (int i = 0; i < 30 * 60; i++)
        {
            EngineHost.Step(1f / 30f);
            var e = CSingleton<CState>.Instance.EventState;
            if (lst.Count == 0 || lst[lst.Count - 1] != e) { lst.Add(e); output.WriteLine(Time.time + " " + e + " win=" + CSingleton<CClient>.Instance.pGameMode.bWin + " lose=" + CSingleton<CClient>.Instance.pGameMode.bLose); }
            CGamePlay g = CSingletonMono<CGamePlay>.Instance;
            if (g != null && i % 60 == 0)
            {
                var um = (CUnitManager)g.Manager(CManager.EManagerID.MI_UNIT_MANAGER);
                foreach (var u in um.Unit) output.WriteLine("  " + u.eUnitType + " " + u.iIndex + " hp=" + u.pUnitInfo.fHP + " pos=" + u.GetMyTransform().position + " anim=" + u.GetAnimState());
            }
        }
        foreach (var ex in EngineHost.Exceptions) output.WriteLine(ex.ToString());
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ProbeSkills : GameTest
{
    readonly ITestOutputHelper output;
    public ProbeSkills(ITestOutputHelper output) { this.output = output; Scenes.Register(); }

    [Theory]
    [InlineData(9001)]
    [InlineData(9002)]
    [InlineData(9003)]
    [InlineData(9004)]
    [InlineData(9005)]
    [InlineData(9006)]
    public void Probe(int iSkill)
    {
        pUserInfo.lstSlotSkill.Add(iSkill);
        Application.LoadLevel(CDefine.GAMEINGAME);
        int guard = 0; bool init = false;
        while (!(init && CSingleton<CState>.Instance.EventState == CState.E_EVENT_STATES.ESTATE_PLAYING) && guard++ < 300) { EngineHost.Step(1f / 30f); init |= CSingleton<CState>.Instance.EventState == CState.E_EVENT_STATES.ESTATE_INIT; }
        EngineHost.Run(1.5f);
        var g = CSingletonMono<CGamePlay>.Instance;
        var um = (CUnitManager)g.Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        var mm = (CMissileManager)g.Manager(CManager.EManagerID.MI_MISSILE_MANAGER);
        foreach (var u in um.Unit) output.WriteLine("before " + u.eUnitType + " " + u.iIndex + " hp=" + u.pUnitInfo.fHP + " pos=" + u.GetMyTransform().position);
        EngineHost.PressKey(KeyCode.Alpha1);
        for (int i = 0; i < 120; i++)
        {
            EngineHost.Step(1f / 30f);
            var user = um.GetUserUnit();
            if (i % 5 == 0 || mm.lstMissile.Count > 0) output.WriteLine(i + " anim=" + user.GetAnimState() + " active=" + (user.pPlayerInfo.pActiveSkill != null) + " missiles=" + mm.lstMissile.Count + " " + string.Join(",", um.Unit.ConvertAll(u => u.iIndex + ":" + u.pUnitInfo.fHP + "@" + u.GetMyTransform().position)));
        }
        foreach (var ex in EngineHost.Exceptions) output.WriteLine(ex.ToString());
    }
}

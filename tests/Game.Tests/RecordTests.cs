/*
 * Checks the record structs. Values stored through their ANTI_ field wrappers must read back
 * unchanged across each type's range, and a live item's remaining time must follow engine time.
 * The gacha reward-type mapping and tutorial map detection are also checked.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RecordTests : GameTest
{
    /// <summary>
    /// Defaults read as zero, and edge values survive the round trip: int.MaxValue, a byte of 250,
    /// a negative short and a ushort of 65000. Reading the private m_iIndex by reflection shows
    /// that the stored field does not hold the plain 42.
    /// </summary>
    [Fact]
    public void AntiCheatOffsetsRoundTrip()
    {
        Assert.Equal(0, new stQuest().iIndex);
        Assert.Equal(0, new stLiveItem().dEndTime);
        Assert.Equal(0, new stMapInfo().usStatue);
        var kQuest = new stQuest { iIndex = int.MaxValue, btLoops = 250 };
        var kDrop = new stDropItem { fModelSize = 1.5f };
        var kLive = new stLiveItem { dEndTime = 12.25 };
        var kCard = new stCardInfo { sGoldMin = -300 };
        var kMap = new stMapInfo { usStatue = 65000 };
        var kUnit = new CUnitInfo { fHP = 250f };
        Assert.Equal(int.MaxValue, kQuest.iIndex);
        Assert.Equal(250, kQuest.btLoops);
        Assert.Equal(1.5f, kDrop.fModelSize);
        Assert.Equal(12.25, kLive.dEndTime);
        Assert.Equal(-300, kCard.sGoldMin);
        Assert.Equal(65000, kMap.usStatue);
        Assert.Equal(250f, kUnit.fHP);
        Assert.Equal(-7, new ANTI_INT(-7).value);
        Assert.Equal(1234, new ANTI_SHORT(1234).value);
        kQuest.iIndex = 42;
        object raw = typeof(stQuest).GetField("m_iIndex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(kQuest);
        Assert.NotEqual(42, raw);
    }

    /// <summary>
    /// Init turns the gap between server date and end date into a deadline in engine time. The 10 s
    /// already stepped plus 120 s gives a dEndTime of 130. LimitTime then counts down with engine
    /// time and goes negative once the deadline passes: 120, then 90 after 30 s, then -10 after 100
    /// s more.
    /// </summary>
    [Fact]
    public void LiveItemLimitTimeFallsWithEngineTime()
    {
        EngineHost.Step(10f);
        DateTime dtServer = new DateTime(2020, 1, 1);
        var kLive = new stLiveItem { dtServerDate = dtServer, dtEndDate = dtServer.AddSeconds(120) };
        kLive.Init();
        Assert.Equal(130.0, kLive.dEndTime, 3);
        Assert.Equal(120, kLive.LimitTime());
        EngineHost.Step(30f);
        Assert.Equal(90, kLive.LimitTime());
        EngineHost.Run(100f, 0.5f);
        Assert.Equal(-10, kLive.LimitTime());
    }

    /// <summary>
    /// Only wearable part reward types count as parts. GetItemPart maps each part type to its item
    /// part and returns weapon for any other type, such as gold.
    /// </summary>
    [Fact]
    public void GachaPartTypesAndFallThroughToWeapon()
    {
        Assert.True(stGachaElement.IsPartType(stGachaElement.e_GachaRewardType.helm));
        Assert.True(stGachaElement.IsPartType(stGachaElement.e_GachaRewardType.earring));
        Assert.False(stGachaElement.IsPartType(stGachaElement.e_GachaRewardType.costumeWeapon));
        Assert.False(stGachaElement.IsPartType(stGachaElement.e_GachaRewardType.equipItem));
        Assert.Equal(CItem.e_ItemPart.necklace, stGachaElement.GetItemPart(stGachaElement.e_GachaRewardType.necklace));
        Assert.Equal(CItem.e_ItemPart.shoes, stGachaElement.GetItemPart(stGachaElement.e_GachaRewardType.shoes));
        Assert.Equal(CItem.e_ItemPart.ring, stGachaElement.GetItemPart(stGachaElement.e_GachaRewardType.ring));
        Assert.Equal(CItem.e_ItemPart.helm, stGachaElement.GetItemPart(stGachaElement.e_GachaRewardType.helm));
        Assert.Equal(CItem.e_ItemPart.weapon, stGachaElement.GetItemPart(stGachaElement.e_GachaRewardType.gold));
    }

    /// <summary>
    /// A tutorial map is zone 1, map 0, whatever the sub number.
    /// </summary>
    [Fact]
    public void TutorialIsZoneOneMapZeroAnySub()
    {
        Assert.True(new stMapInfo { usZoneNo = 1, usMapNo = 0, usSubNo = 3 }.IsTutorial());
        Assert.False(new stMapInfo { usZoneNo = 1, usMapNo = 1 }.IsTutorial());
        Assert.False(new stMapInfo { usZoneNo = 0, usMapNo = 0 }.IsTutorial());
    }
}

/*
 * Checks CItemControl against the shipped data tables. The first test covers lookups of equipment,
 * relics, runes, materials and etc items, gold and ruby costs per level, and upgrade materials.
 * The rest cover the drop tables used when monsters die and when bosses fall. Random draws are
 * seeded through EngineHost, so weighted counts land in fixed ranges. Some tests change pUserInfo
 * (character, equip levels, events) or replace dicDropItem to reach the branches that depend on
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    CItemControl pItem { get { return Control<CItemControl>(CControl.EControlID.CI_ITEM_CONTROL); } }
    /// <summary>
    /// Shorthand for the drop condition that most calls use.
    /// </summary>
    const stDropItem.e_DropCondition die = stDropItem.e_DropCondition.die;

    [Fact]
    public void ShippedTableFillsEverySection()
    {
        Assert.True(pItem.GetLoadFromFileComplete());
        Assert.Equal(20, pItem.GetEquipInfo(305).sMaxLevel);
        // Index 105 exists but has a max level of 0.
        Assert.Equal(0, pItem.GetEquipInfo(105).sMaxLevel);
        // Looked up by character and part rather than by index.
        Assert.Equal(205, pItem.GetEquipInfo(1, CItem.e_ItemPart.necklace).iIndex);
        Assert.DoesNotContain(0, pItem.dicEquipInfo.Keys);
        Assert.Equal(5f, pItem.dicRelicItem[7001][1].fValue);
        Assert.Equal(10f, pItem.dicRelicItem[7001][2].fValue);
        Assert.Equal(3.5f, pItem.GetRuneInfo(4001).fValue);
        Assert.Equal(CItem.e_ItemPart.armor, pItem.GetRuneInfo(4002).ePart);
        Assert.Equal(30, pItem.GetMaterialInfo(5002).iSellPrice);
        Assert.Equal(stEtcInfo.e_SubType.potion, pItem.GetEtcInfo(6002).eSubType);
        Assert.Equal(20f, pItem.GetEtcInfo(6002).fEtcValue);
        // GetItemType sorts by table: rune 0, material 1, etc 2, and 99 for an index that is in
        // none of them.
        Assert.Equal(new byte[] { 0, 1, 2, 99 }, new[] { 4001, 5001, 6001, 1 }.Select(pItem.GetItemType).ToArray());
        Assert.Equal(200, pItem.GetEquipGold(CItem.e_ItemPart.weapon, 2));
        Assert.Equal(240, pItem.GetEquipGold(CItem.e_ItemPart.necklace, 2));
        Assert.Equal(9, pItem.GetEquipRuby(CItem.e_ItemPart.necklace, 2));
        // The last level reads its own row and level 0 reads nothing.
        Assert.Equal(800, pItem.GetEquipGold(CItem.e_ItemPart.weapon, 4));
        Assert.Equal(0, pItem.GetEquipRuby(CItem.e_ItemPart.necklace, 0));
        Assert.Equal(125, pItem.dicDropItem[5].iPercent);
        Assert.Equal(stDropItem.e_ItemType.recoverHp, pItem.dicDropItem[3].eType);
        // Level 2 of item 205 needs 5 of 5001 and 1 of 5002, in matching list order.
        stUpgradeMaterial kLevel2 = pItem.GetUpgradeMaterial(205, 2);
        Assert.Equal(new[] { 5001, 5002 }, kLevel2.lstMaterial.Select(m => m.value));
        Assert.Equal(new short[] { 5, 1 }, kLevel2.lstNeedCount.Select(c => c.value));
        // Item 101 has a row for level 1 but none for level 2. The missing level gives null lists
        // rather than an exception, and an unknown item gives a null dictionary.
        stUpgradeMaterial kGap = pItem.GetUpgradeMaterial(101, 1);
        Assert.Equal(new[] { 5001 }, kGap.lstMaterial.Select(m => m.value));
        Assert.Equal(new short[] { 2 }, kGap.lstNeedCount.Select(c => c.value));
        Assert.Null(pItem.GetUpgradeMaterial(101, 2).lstMaterial);
        Assert.Null(pItem.GetUpgradeMaterial(101, 2).lstNeedCount);
        Assert.Null(pItem.GetDicUpgradeMaterial(999));
    }

    [Fact]
    public void RandDropFollowsShippedWeights()
    {
        // With the seed fixed, 20000 draws land near 2000, 6000 and 12000, matching weights of
        // about 10, 30 and 60 percent.
        EngineHost.SeedRandom(1234);
        var counts = new Dictionary<int, int>();
        for (int i = 0; i < 20000; i++)
        {
            int iIndex = pItem.GetRandDropItem(100101, 1, die).iIndex;
            counts[iIndex] = counts.TryGetValue(iIndex, out int c) ? c + 1 : 1;
        }
        // Only these three rows may ever be drawn for this monster and grade.
        Assert.Equal(new[] { 1, 2, 3 }, counts.Keys.OrderBy(k => k));
        Assert.InRange(counts[1], 1700, 2300);
        Assert.InRange(counts[2], 5600, 6400);
        Assert.InRange(counts[3], 11400, 12600);
    }

    [Fact]
    public void CheckDropItemMatchesMonsterGradeAndWildcards()
    {
        // 100101 matches grade 1, and 100201 matches grade 3 but not grade 2; 555 matches grade 0
        // under the damage condition but has no die row for grade 9.
        Assert.True(pItem.CheckDropItem(100101, 1, die));
        Assert.False(pItem.CheckDropItem(100201, 2, die));
        Assert.True(pItem.CheckDropItem(100201, 3, die));
        Assert.True(pItem.CheckDropItem(555, 0, stDropItem.e_DropCondition.damage));
        Assert.False(pItem.CheckDropItem(555, 9, die));
    }

    [Fact]
    public void MaxedEquipmentDropBecomesFirstGoldOrFeverRow()
    {
        // Character 1 with necklace 205 at level 9 gets row 7; at level 10 the drop falls back to
        // row 1, or to row 2 for monster 200002.
        pUserInfo.iCharacterIndex = 1;
        pUserInfo.dicEquipLevel[205] = 9;
        Assert.Equal(7, pItem.GetRandDropItems(200014, 0, die).Single().iIndex);
        pUserInfo.dicEquipLevel[205] = 10;
        Assert.Equal(1, pItem.GetRandDropItems(200014, 0, die).Single().iIndex);
        Assert.Equal(2, pItem.GetRandDropItems(200002, 0, die).Single().iIndex);
        // Character 0 gets a gold drop from the same monster.
        pUserInfo.iCharacterIndex = 0;
        Assert.Equal(stDropItem.e_ItemType.gold, pItem.GetRandDropItems(200014, 0, die).Single().eType);
        // With no pit row, GetTypeItem returns a value whose index is 0.
        Assert.Equal(0, pItem.GetTypeItem(stDropItem.e_ItemType.pit).iIndex);
    }

    [Fact]
    public void RunningEventAddsEventRollUntilRemoved()
    {
        // The table is copied before row 900 is added, so the shipped dictionary is not changed in
        // place.
        var dicDrop = new Dictionary<int, stDropItem>(pItem.dicDropItem);
        dicDrop.Add(900, new stDropItem { iIndex = 900, iMonsterIndex = 100101, btGrade = 1, eCondition = die, iPercent = 1000, iEventIndex = 7 });
        pItem.dicDropItem = dicDrop;
        // Event 7 starts tomorrow, so it is not running and only the normal roll comes back.
        var kEvent = new stEventInfo { iIndex = 7, dtStartDate = DateTime.Now.AddDays(1), dtEndDate = DateTime.Now.AddDays(2) };
        pUserInfo.lstEventInfo.Add(kEvent);
        Assert.Single(pItem.GetRandDropItems(100101, 1, die));
        // With the start moved to yesterday the event is running: the normal roll comes first and
        // event row 900 second.
        kEvent.dtStartDate = DateTime.Now.AddDays(-1);
        List<stDropItem> lstDrop = pItem.GetRandDropItems(100101, 1, die);
        Assert.Equal(2, lstDrop.Count);
        Assert.Equal(0, lstDrop[0].iEventIndex);
        Assert.Equal(900, lstDrop[1].iIndex);
        // Monster 200014 has no event row, so it still gets one roll.
        Assert.Single(pItem.GetRandDropItems(200014, 0, die));
        // Removing event rows leaves the 9 shipped rows.
        pItem.RemoveEventDropItem();
        Assert.DoesNotContain(900, pItem.dicDropItem.Keys);
        Assert.Equal(9, pItem.dicDropItem.Count);
        // The event is still running, but with its row gone the second roll comes back with index
        // 0.
        Assert.Equal(0, pItem.GetRandDropItems(100101, 1, die)[1].iIndex);
    }

    [Fact]
    public void BossDropDrawsFiveTimesFromItsSlots()
    {
        EngineHost.SeedRandom(99);
        // An unknown boss index gives an empty list.
        Assert.Empty(pItem.GetListBossDrop(123));
        // Boss 300001 always yields 4 or 5 items, only from 5001, 5002 and 6001.
        var lstFull = Enumerable.Range(0, 50).Select(_ => pItem.GetListBossDrop(300001)).ToList();
        Assert.All(lstFull, l => Assert.InRange(l.Count, 4, 5));
        Assert.Equal(new[] { 5001, 5002, 6001 }, lstFull.SelectMany(l => l).Select(d => d.iItemIndex).Distinct().OrderBy(i => i));
        // Over 200 calls, boss 300002 gives between 100 and 300 items, only 4001 and 5003.
        var lstSparse = Enumerable.Range(0, 200).SelectMany(_ => pItem.GetListBossDrop(300002)).Select(d => d.iItemIndex).ToList();
        Assert.InRange(lstSparse.Count, 100, 300);
        Assert.Equal(new[] { 4001, 5003 }, lstSparse.Distinct().OrderBy(i => i));
    }
}

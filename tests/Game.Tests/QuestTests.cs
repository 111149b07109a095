/*
 * Checks the quest table loaded from the shipped data, and how the list queries filter it by quest
 * type against the user's progress. Progress writes straight into the user info's progress
 * dictionary. List and Display reduce the two queries to arrays of indexes, so each expectation is
 * a plain int sequence in the order the control returns.
 */
using System.Linq;
using Xunit;

public class QuestTests : GameTest
{
    CQuestControl pQuest { get { return Control<CQuestControl>(CControl.EControlID.CI_QUEST_CONTROL); } }

    /// <summary>
    /// Overwrites any earlier entry for the index, so a test can move one quest from started to
    /// cleared to rewarded.
    /// </summary>
    void Progress(int iIndex, bool bClear, bool bReward)
    {
        pUserInfo.dicQuestProcess[iIndex] = new stQuestProcess { iIndex = iIndex, bClear = bClear, bReward = bReward };
    }

    int[] List(CQuestControl.e_QuestType eType) { return pQuest.GetListQuest((byte)eType).Select(q => q.iIndex).ToArray(); }
    int[] Display(CQuestControl.e_QuestType eType) { return pQuest.GetListQuestDisplay((byte)eType).Select(q => q.iIndex).ToArray(); }

    /// <summary>
    /// Quest 4002 shows that a row carries a prerequisite index, an action and a reward count. The
    /// special quest 3001 is not loaded from the file, so looking it up returns a default record
    /// with index 0. An unknown index likewise returns a record whose name is null.
    /// </summary>
    [Fact]
    public void ShippedTableLoadsFirstRowWinsSpecialSkipped()
    {
        Assert.True(pQuest.GetLoadFromFileComplete());
        stQuest kQuest = pQuest.GetQuestInfo(4002);
        Assert.Equal(4001, kQuest.iConditionIndex);
        Assert.Equal(CQuestControl.e_Action.huntBoss, kQuest.eAction);
        Assert.Equal(50, kQuest.iRewardCount);
        Assert.Equal("Daily Hunt", pQuest.GetQuestInfo(2001).strName);
        Assert.Equal(30, pQuest.GetQuestInfo(2001).iConditionCount);
        Assert.Equal(0, pQuest.GetQuestInfo(3001).iIndex);
        Assert.Null(pQuest.GetQuestInfo(9999).strName);
    }

    /// <summary>
    /// A main quest enters List only once its prerequisite is cleared, as 1002 does after 1001.
    /// Achievements differ: List always holds the whole chain, but Display shows 4002 only after
    /// 4001 is cleared, not merely started.
    /// </summary>
    [Fact]
    public void PrerequisitesFollowUserProgressAchievementsOnlyInList()
    {
        Assert.Equal(new[] { 1001 }, List(CQuestControl.e_QuestType.main));
        Assert.Equal(new[] { 4001, 4002 }, List(CQuestControl.e_QuestType.achievement));
        Assert.Equal(new[] { 4001 }, Display(CQuestControl.e_QuestType.achievement));
        Progress(1001, true, false);
        Progress(4001, false, false);
        Assert.Equal(new[] { 1001, 1002 }, List(CQuestControl.e_QuestType.main));
        Assert.Equal(new[] { 4001 }, Display(CQuestControl.e_QuestType.achievement));
        Progress(4001, true, false);
        Assert.Equal(new[] { 4001, 4002 }, Display(CQuestControl.e_QuestType.achievement));
    }

    /// <summary>
    /// Dailies appear only if their index is in lstQuestDaily, though "all" lists them regardless.
    /// Rewarded main quests and achievements leave List, but a rewarded daily stays in List and
    /// drops only from Display. With dailies 2001 and 2003 and 2001 rewarded, List gives both and
    /// Display gives 2003.
    /// </summary>
    [Fact]
    public void RewardAndDailyListFilter()
    {
        Assert.Empty(List(CQuestControl.e_QuestType.daily));
        Assert.Equal(new[] { 1001, 2001, 2002, 2003, 4001, 4002 }, List(CQuestControl.e_QuestType.all));
        pQuest.lstQuestDaily.AddRange(new[] { 2001, 2003 });
        Assert.True(pQuest.CheckQuestDaily(2003));
        Assert.False(pQuest.CheckQuestDaily(2002));
        Progress(1001, true, true);
        Progress(4001, true, true);
        Progress(2001, true, true);
        Assert.Equal(new[] { 1002 }, List(CQuestControl.e_QuestType.main));
        Assert.Equal(new[] { 4002 }, List(CQuestControl.e_QuestType.achievement));
        Assert.Equal(new[] { 2001, 2003 }, List(CQuestControl.e_QuestType.daily));
        Assert.Equal(new[] { 2003 }, Display(CQuestControl.e_QuestType.daily));
    }

    /// <summary>
    /// SetQuestInfo keeps an existing index, so 1001 keeps its loaded name, but it adds new
    /// specials. ResetSpecialQuest removes only those specials and leaves the six loaded quests.
    /// </summary>
    [Fact]
    public void SpecialQuestsAddedThenReset()
    {
        pQuest.SetQuestInfo(new stQuest { iIndex = 1001, strName = "replacement" });
        pQuest.SetQuestInfo(new stQuest { iIndex = 3001, eQuestType = CQuestControl.e_QuestType.special });
        pQuest.SetQuestInfo(new stQuest { iIndex = 3002, eQuestType = CQuestControl.e_QuestType.special });
        Assert.Equal("First Steps", pQuest.GetQuestInfo(1001).strName);
        Assert.Equal(new[] { 3001, 3002 }, List(CQuestControl.e_QuestType.special));
        pQuest.ResetSpecialQuest();
        Assert.Empty(List(CQuestControl.e_QuestType.special));
        Assert.Equal(0, pQuest.GetQuestInfo(3002).iIndex);
        Assert.Equal(6, List(CQuestControl.e_QuestType.all).Length);
    }
}

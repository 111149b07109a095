/// <summary>
/// The reward for reaching a round of the infinite mode: an item (itemType as
/// CItemControl.GetItemType gives it) and its count.
/// </summary>
public class stInfinityReward
{
    public int nRound;
    public int nIndex;
    public byte itemType;
    public int nCount;
}

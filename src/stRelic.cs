/// <summary>
/// Relic row of the item table, one per index and rank.
/// </summary>
public class stRelic
{
    public int iIndex;
    public byte btRank;
    public string strItem;
    public CItem.e_OptionType eType;
    public float fValue;
    public string strIcon;
    public int iCodeName;
    public string strOption;
    public int iCodeOption;
}

/// <summary>
/// Item kinds. Table values are cast to these enums.
/// </summary>
public class CItem
{
    public enum e_ItemPart
    {
        weapon = 0,
        armor,
        glove,
        shoes,
        necklace,
        helm,
        ring,
        earring,
    }

    public enum e_Grade
    {
    }

    public enum e_OptionType
    {
    }
}

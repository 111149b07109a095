/// <summary>
/// An item's kind, as CItemControl.GetItemType returns it.
/// </summary>
public enum E_SystemItemInfoType
{
    item_rune = 0,
    item_material = 1,
    item_etc = 2,
}

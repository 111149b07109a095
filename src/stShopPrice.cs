/// <summary>
/// A shop entry: its store product codes and its name's text code. iIndex 0 means not found.
/// </summary>
public class stShopPrice
{
    public int iIndex;
    public string strSkuCode = string.Empty;
    public string strSkuCodePayRaiz = string.Empty;
    public int iCodeName;
}

/*
 * Reads the etc elements of shop_table.lkt once into a dictionary keyed by index, keeping the
 * first row for each index. GetShopEtc returns that row, or a new empty one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The shop table: the etc entries by index.
/// </summary>
public class CShopControl : CControl
{
    Dictionary<int, stShopPrice> m_dicShopEtc = new Dictionary<int, stShopPrice>();

    public CShopControl(EControlID eControlID, float fUpdateTime)
        : base(eControlID, fUpdateTime)
    {
    }

    public override IEnumerator LoadFromFile()
    {
        if (GetLoadFromFileComplete()) { yield break; }
        TryLoadFromFile();

        foreach (XElement e in LoadTable("shop_table.lkt").Elements("etc"))
        {
            stShopPrice sShopPrice = new stShopPrice();
            sShopPrice.iIndex = (int)e.Attribute("index");
            // Both sku codes are read as strings, so a missing attribute gives null rather than an
            // error.
            sShopPrice.strSkuCode = (string)e.Attribute("sku");
            sShopPrice.strSkuCodePayRaiz = (string)e.Attribute("skupayraiz");
            // codename is read as an int and must be present, or the cast throws.
            sShopPrice.iCodeName = (int)e.Attribute("codename");
            if (!m_dicShopEtc.ContainsKey(sShopPrice.iIndex))
            {
                m_dicShopEtc.Add(sShopPrice.iIndex, sShopPrice);
            }
        }
        LoadFromFileComplete();
    }

    public stShopPrice GetShopEtc(int iIndex)
    {
        if (m_dicShopEtc.ContainsKey(iIndex)) { return m_dicShopEtc[iIndex]; }
        return new stShopPrice();
    }
}

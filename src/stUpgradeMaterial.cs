using System.Collections.Generic;

/// <summary>
/// Materials and counts an item needs to reach a level; lstNeedCount pairs with lstMaterial by
/// position.
/// </summary>
public class stUpgradeMaterial
{
    public int iIndex;
    public byte btLevel;
    public List<ANTI_INT> lstMaterial;
    public List<ANTI_SHORT> lstNeedCount;
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items monsters drop in the match; each goes to the main character's drop list.
/// </summary>
public class CItemManager : CManager
{
    List<CDropItem> m_lstDropItem = new List<CDropItem>();

    public CItemManager(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime)
    {
    }

    /// <summary>
    /// Rolls the monster's drops from the item table and lays them where it died.
    /// </summary>
    public void DropItem(CUnit pUnit)
    {
        CItemControl pItemControl = (CItemControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_ITEM_CONTROL);
        foreach (stDropItem sDropItem in pItemControl.GetRandDropItems(pUnit.sCardInfo.iIndex, 1, stDropItem.e_DropCondition.die))
        {
            if (sDropItem.iItemIndex == 0) { continue; }
            GameObject goDrop = new GameObject("DropItem" + sDropItem.iItemIndex);
            goDrop.transform.position = pUnit.GetMyTransform().position;
            CDropItem pDropItem = goDrop.AddComponent<CDropItem>();
            pDropItem.sDropItem = sDropItem;
            m_lstDropItem.Add(pDropItem);
            CSingleton<CClient>.Instance.pUser.pUserInfo.GetMainPlayer().AddDropItem(sDropItem.iItemIndex);
            CSingleton<CClient>.Instance.pUser.pUserInfo.m_iGetDropItemCount++;
        }
    }

    public void ClearDropItem()
    {
        foreach (CDropItem pDropItem in m_lstDropItem)
        {
            if (pDropItem != null) { Object.Destroy(pDropItem.gameObject); }
        }
        m_lstDropItem.Clear();
        CSingleton<CClient>.Instance.pUser.pUserInfo.GetMainPlayer().GetDropItem().Clear();
    }
}

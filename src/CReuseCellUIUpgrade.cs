/*
 * Fills one reusable upgrade-list cell from a CReuseCellData entry: it sets the title color, the
 * material count and icon, and the button target for the item. UpdateData is called again whenever
 * the cell is reused, so every branch sets both the shown and the hidden state of each widget, and
 * nothing from the previous item can carry over.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Class for updating UI by reusing cell. must derive the base class for TableView.
/// </summary>
public class CReuseCellUIUpgrade : UIReuseScrollViewCell
{	
#region CHILD
#endregion
#region EDITOR
	public UIButtonMessage m_buttonMessage;
#endregion
#region DATA	
	private int m_nTest = 0;
	private Color m_color = Color.clear;
#endregion
#region PRIVATE_METHODS	
#endregion
#region PUBLIC_METHOD
	public override void UpdateData (IReuseCellData data)
	{
		// Any other data type, or null, leaves the cell unchanged.
		CReuseCellData cellData = data as CReuseCellData;

		if (cellData == null)
			return;

		// Color.clear marks "not yet captured": the first call saves the title's starting color,
		// and each later reuse restores it.
		if (m_color == Color.clear) 
		{
			m_color = m_title.color;
		}
		else 
		{
			m_title.color = m_color;
		}
		
		m_nTest++;

		CItem item = (CItem)cellData.component;
		m_title.gameObject.SetActive(true);
		
		CItemControl itemControl = (CItemControl)CSingleton<CClient>.I.Control(CControl.EControlID.CI_ITEM_CONTROL);

		stMaterialInfo materialInfo = itemControl.GetMaterialInfo(item.m_nId);
		int nMaterialCount = 0;
		// A missing entry or a zero price hides the count. nMaterialCount then stays 0, so the
		// color below goes gray.
		if(materialInfo == null || materialInfo.m_nPrice == 0) {
			m_count.gameObject.SetActive(false);
			m_countLabel.gameObject.SetActive(false);
		}
		else {
			// Example: m_nSellPrice 150 and m_nPrice 100 give "x50", which is drawn white.
			nMaterialCount = item.m_nSellPrice - item.m_nPrice;
			m_count.gameObject.SetActive(true);
			m_countLabel.gameObject.SetActive(true);
			m_count.spriteName = materialInfo.m_icon;
			m_countLabel.text = "x" + nMaterialCount.ToString();
		}
		

		if(nMaterialCount > 0)
			m_count.color = Color.white;
		else 
			m_count.color = Color.gray;

		if(materialInfo != null)
			m_material.spriteName = materialInfo.m_icon;
		// The icon sprite is kept up to date, but the material widget is always hidden here.
		m_material.gameObject.SetActive(false);



		CLanguageControl lang = (CLanguageControl)CSingleton<CClient>.I.Control(CControl.EControlID.CI_LANG_CONTROL);

		// An id of zero clears the click target, so a reused cell can't fire the previous item's
		// handler.
		if(item.m_nId != 0) {
			m_buttonMessage.m_target = lang.m_sepaaLab.gameObject;
			m_buttonMessage.m_functionName = "EH_btn_upgrade_material";
			m_buttonMessage.m_parameters = item;			
		}
		else {
			m_buttonMessage.m_target = null;
			m_buttonMessage.m_functionName = string.Empty;
			m_buttonMessage.m_parameters = null;						
		}

	}
#endregion
}

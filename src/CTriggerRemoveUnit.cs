/*
 * Trigger that removes a unit through the unit manager, using the index it was built with.
 */
using UnityEngine;

public class CTriggerRemoveUnit :CTrigger
{
	
	public CTriggerRemoveUnit(float fStartTime,float fDurationTime,int iIndex) : base(fStartTime, fDurationTime, iIndex)
	{

	}

	public override void Start()
	{

	}

	public override void OnDestroy()
	{

	}

	public override void Update()
	{
        // Unit removal happens in Update, not Start, and the manager is looked up again on every
        // call.
        CUnitManager unitMgr = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
        unitMgr.RemoveUnit(iIndex,false);
	}
} 

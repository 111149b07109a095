/*
 * Trigger that hands its start time, duration and index to the CTrigger base; its Start, OnDestroy
 * and Update overrides add no behavior.
 */
using UnityEngine;

public class CTriggerUnitType : CTrigger
{ 
 

	
    public CTriggerUnitType(float fStartTime, float fDurationTime, int iIndex,int nType) :base(fStartTime,fDurationTime,iIndex)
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
       
    }
}

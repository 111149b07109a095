/*
 * Three timed triggers built on CTrigger do their work in Start and leave Update empty. The attack
 * trigger raises the user unit's attack and puts back the saved value in OnDestroy. The vibrate
 * trigger asks for a device vibration unless the vibrate option is off, and the shader trigger
 * asks the map manager to revert the background shader.
 */
using UnityEngine;

public class CTriggerAttackUp : CTrigger
{
	private float m_fAttack;
	/// <summary>
	/// Holds the attack from before the boost so that OnDestroy can write it back.
	/// </summary>
	private float m_fOriAttack;

	public CTriggerAttackUp(float fStartTime, float fDurationTime, float fAttack) : base(fStartTime, fDurationTime)
	{
		m_fAttack = fAttack;
	}

	public override void Start()
	{
		CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
		CUnit pPlayerUnit = pUnitManager.GetUserUnit();
		if (null == pPlayerUnit)
			return;
		m_fOriAttack = pPlayerUnit.pPlayerInfo.fAttack;
		// m_fAttack is a fraction of the current attack: 100 with 0.2 becomes 120.
		pPlayerUnit.pPlayerInfo.fAttack = pPlayerUnit.pPlayerInfo.fAttack + pPlayerUnit.pPlayerInfo.fAttack * m_fAttack;
	}

	public override void OnDestroy()
	{
		CUnitManager pUnitManager = (CUnitManager)Manager(CManager.EManagerID.MI_UNIT_MANAGER);
		CUnit pPlayerUnit = pUnitManager.GetUserUnit();
		if (null == pPlayerUnit)
			return;
		// Any other change made to fAttack while the trigger runs is overwritten here.
		pPlayerUnit.pPlayerInfo.fAttack = m_fOriAttack;
	}

	public override void Update()
	{
	}
}

public class CTriggerVibrate : CTrigger
{

	private long m_lTime;
	public CTriggerVibrate(float fStartTime, float fDurationTime, long lTime) : base(fStartTime, fDurationTime)
	{
		m_lTime = lTime;
	}

	public override void Start()
	{
		COptionControl pOption = (COptionControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL);
		// When vibration is off in the options, no request is sent.
		if (pOption.eVibrate == COptionControl.E_VIBRATE.VIBRATE_OFF)
			return;
		AndroidManager.Instance.requestVibrate(m_lTime);
	}

	public override void OnDestroy()
	{
	}
	public override void Update()
	{
		
	}
}


public class CTriggerBackGroundShaderRevert : CTrigger
{
	public CTriggerBackGroundShaderRevert(float fStartTime, float fDurationTime) : base(fStartTime, fDurationTime)
	{
	}

	public override void Start()
	{
		CMapManager pMgr = (CMapManager)Manager(CManager.EManagerID.MI_MAP_MANAGER);
		pMgr.BackGroundShaderRevert();
	}

	public override void OnDestroy()
	{
	}

	public override void Update()
	{
	}
}

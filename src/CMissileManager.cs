using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// The match's missiles: their table, made, flown toward their target, paused, removed; a missile
/// may summon a monster where it lands.
/// </summary>
public class CMissileManager : CManager
{
	Dictionary<int, stMissileInfo> m_dicMissileInfo = new Dictionary<int, stMissileInfo>();
	List<CMissile> m_lstMissile = new List<CMissile>();
	int m_iNextIndex = 1;

	public CMissileManager(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime)
	{
	}

	public override void OnDestroy()
	{
		m_lstMissile.Clear();
	}

	/// <summary>
	/// Reads the missile table (attribute rows), then reports the manager loaded.
	/// </summary>
	public override IEnumerator LoadFromFile()
	{
		foreach (XElement e in CControl.LoadTable("missile_table.lkt").Elements("missile"))
		{
			stMissileInfo sInfo = new stMissileInfo();
			sInfo.iIndex = (int)e.Attribute("index");
			sInfo.iCode = (int)e.Attribute("code");
			sInfo.strName = (string)e.Attribute("name");
			sInfo.strModel = (string)e.Attribute("model");
			sInfo.fSpeed = (float)e.Attribute("speed");
			sInfo.fLifeTime = (float)e.Attribute("life");
			sInfo.fRadius = (float)e.Attribute("radius");
			sInfo.eType = (stMissileInfo.e_Type)(int)e.Attribute("type");
			sInfo.eDestroy = (stMissileInfo.e_Destroy)(int)e.Attribute("destroy");
			sInfo.eSpecialInvoke = (stMissileInfo.e_SpecialInvoke)(int)e.Attribute("invoke");
			sInfo.iSummonCard = (int)e.Attribute("summon");
			sInfo.strExplosionFile = (string)e.Attribute("explosion");
			sInfo.fExplosionScale = (float)e.Attribute("explosion_scale");
			sInfo.strExplosionSound = (string)e.Attribute("explosion_sound");
			sInfo.fPullSpeed = (float)e.Attribute("pull_speed");
			if (!m_dicMissileInfo.ContainsKey(sInfo.iIndex)) { m_dicMissileInfo.Add(sInfo.iIndex, sInfo); }
		}
		((CGameMain)Manager(EManagerID.MI_GAME_MAIN)).AddManagerLoadComplete();
		yield break;
	}

	/// <summary>
	/// The row, or an empty one (iCode 0) when there is none.
	/// </summary>
	public stMissileInfo GetMissileInfo(int iIndex)
	{
		if (m_dicMissileInfo.ContainsKey(iIndex)) { return m_dicMissileInfo[iIndex]; }
		return new stMissileInfo();
	}

	stMissileInfo GetMissileInfoByCode(int iCode)
	{
		foreach (stMissileInfo sInfo in m_dicMissileInfo.Values)
		{
			if (sInfo.iCode == iCode) { return sInfo; }
		}
		return null;
	}

	/// <summary>
	/// Counts the missile models and sounds the preloaded monsters' attacks need.
	/// </summary>
	public void CalcCountPreMissile(ref Dictionary<string, int> dicTotalModelCount, ref Dictionary<string, int> dicTotalSoundCount, List<int> lstPreLoadMonster)
	{
		CCardControl pCardControl = (CCardControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_CARD_CONTROL);
		foreach (int iCard in lstPreLoadMonster)
		{
			stMissileInfo sInfo = GetMissileInfo(pCardControl.GetCardInfo(iCard).iMissileIndex);
			if (sInfo.iCode == 0) { continue; }
			dicTotalModelCount[sInfo.strModel] = (dicTotalModelCount.ContainsKey(sInfo.strModel) ? dicTotalModelCount[sInfo.strModel] : 0) + 1;
			if (!string.IsNullOrEmpty(sInfo.strExplosionSound)) { dicTotalSoundCount[sInfo.strExplosionSound] = 1; }
		}
	}

	public void LoadPreMissile(Dictionary<string, int> dicTotalModelCount)
	{
		CVisualManager pVisualManager = (CVisualManager)Manager(EManagerID.MI_VISUAL_MANAGER);
		foreach (KeyValuePair<string, int> kvp in dicTotalModelCount)
		{
			for (int i = 0; i < kvp.Value; i++)
			{
				CVisual pVisual = pVisualManager.AddNotUseVisual(kvp.Key, true, new Vector3(0f, -100f, 0f), Quaternion.identity, false);
				pVisualManager.SetUseVisual(pVisual.sVisualIndex, false);
			}
		}
	}

	public int CreateMissile(CUnit pUnit, CUnit pTarget, Vector3 vTargetPos, int iCode, float fSpeed, CPlayerSkill.cAttack clsAttack, float fToHitTime)
	{
		// A missile that does not fly stands at the point; one that flies leaves from the unit.
		Vector3 vStartPos = fSpeed == 0f ? vTargetPos : pUnit.GetMyTransform().position;
		return CreateMissile(pUnit, pTarget, vTargetPos, iCode, fSpeed, clsAttack, fToHitTime, string.Empty, Vector3.zero, vStartPos, pUnit.eUnitType, Vector3.zero, false, pTarget == null ? 0 : pTarget.iIndex);
	}

	/// <summary>
	/// A missile of the row with that code flies from vStartPos (plus vOffset) to vTargetPos, or
	/// after the target unit when iTargetIndex names one, at fSpeed; it hits from fToHitTime and
	/// is gone its life time later. Returns its index, 0 when the code has no row.
	/// </summary>
	public int CreateMissile(CUnit pUnit, CUnit pTarget, Vector3 vTargetPos, int iCode, float fSpeed, CPlayerSkill.cAttack clsAttack, float fToHitTime,
		string strBip, Vector3 vOffset, Vector3 vStartPos, CUnit.e_UnitType eOwnerType, Vector3 vDirection, bool bLaser, int iTargetIndex)
	{
		stMissileInfo sInfo = GetMissileInfoByCode(iCode);
		if (sInfo == null) { return 0; }

		CMissile pMissile = sInfo.eType == stMissileInfo.e_Type.laser || bLaser ? new CMissileLaser() : new CMissile();
		pMissile.iIndex = m_iNextIndex++;
		pMissile.sMissileInfo = sInfo;
		pMissile.pUnit = pUnit;
		pMissile.clsAttack = clsAttack;
		if (pUnit.pPlayerInfo != null && pUnit.pPlayerInfo.pActiveSkill != null) { pMissile.iSkillIndex = pUnit.pPlayerInfo.pActiveSkill.clsInfo.iIndex; }
		if (!string.IsNullOrEmpty(strBip) && pUnit.pVisual.dicBip.ContainsKey(strBip)) { vStartPos = pUnit.pVisual.dicBip[strBip].position; }
		pMissile.v3StartPos = vStartPos + vOffset;
		pMissile.v3TargetPos = vDirection != Vector3.zero ? pMissile.v3StartPos + vDirection : vTargetPos;
		pMissile.iTargetIndex = iTargetIndex;
		pMissile.clsMove.position = pMissile.v3StartPos;
		pMissile.fStartTime = Time.time;
		pMissile.fToHitTime = fToHitTime;
		pMissile.fDestroyTime = Mathf.Max(fToHitTime, Time.time) + sInfo.fLifeTime;
		Vector3 vDir = pMissile.v3TargetPos - pMissile.v3StartPos;
		pMissile.clsMove.vMoveVelocity = new Vector2(vDir.x, vDir.z).normalized * fSpeed;

		CVisualManager pVisualManager = (CVisualManager)Manager(EManagerID.MI_VISUAL_MANAGER);
		pMissile.pVisual = pVisualManager.AddNotUseVisual(sInfo.strModel, true, pMissile.v3StartPos, vDir == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(vDir), true);
		SphereCollider pSphere = pMissile.pVisual.pGameObject.GetComponent<SphereCollider>();
		if (pSphere == null) { pSphere = pMissile.pVisual.pGameObject.AddComponent<SphereCollider>(); }
		pSphere.isTrigger = true;
		pSphere.radius = sInfo.fRadius;
		CCollisionProcess pCollision = pMissile.pVisual.pGameObject.GetComponent<CCollisionProcess>();
		if (pCollision == null) { pCollision = pMissile.pVisual.pGameObject.AddComponent<CCollisionProcess>(); }
		pCollision.SetUnit(pUnit);
		pCollision.SetMissile(pMissile);
		pCollision.EnableCollider(Time.time >= fToHitTime);

		m_lstMissile.Add(pMissile);
		return pMissile.iIndex;
	}

	public CMissile GetMissile(int iIndex)
	{
		return m_lstMissile.Find(pMissile => pMissile.iIndex == iIndex);
	}

	public List<CMissile> lstMissile
	{
		get { return m_lstMissile; }
	}

	public void RemoveMissile(int iIndex)
	{
		CMissile pMissile = GetMissile(iIndex);
		if (pMissile == null) { return; }
		m_lstMissile.Remove(pMissile);
		pMissile.pVisual.pGameObject.GetComponent<CCollisionProcess>().EnableCollider(false);
		CVisualManager pVisualManager = (CVisualManager)Manager(EManagerID.MI_VISUAL_MANAGER);
		pVisualManager.SetUseVisual(pMissile.pVisual.sVisualIndex, false);
	}

	/// <summary>
	/// Removes the missiles within fRange of vPosition; bEnemy spares those of the unit iUnitIndex,
	/// bEffect shows their explosions.
	/// </summary>
	public void DestroyMissileAtRange(int iUnitIndex, Vector3 vPosition, float fRange, bool bEnemy, bool bEffect)
	{
		CUIManager pUIManager = (CUIManager)Manager(EManagerID.MI_UI_MANAGER);
		foreach (CMissile pMissile in m_lstMissile.ToArray())
		{
			if (bEnemy && pMissile.pUnit != null && pMissile.pUnit.iIndex == iUnitIndex) { continue; }
			if (CDefine.GetDistance2D(vPosition, pMissile.clsMove.position) > fRange) { continue; }
			if (bEffect) { pUIManager.AddDamageFX(pMissile.sMissileInfo.strExplosionFile, pMissile.clsMove.position, pMissile.sMissileInfo.fExplosionScale, 0f); }
			RemoveMissile(pMissile.iIndex);
		}
	}

	/// <summary>
	/// Holds the missiles of pUnit's enemies within fRange for fTime seconds (bPause), or lets
	/// them all fly on.
	/// </summary>
	public void ThePause(bool bPause, CUnit pUnit, Vector3 vPosition, float fRange, float fTime)
	{
		foreach (CMissile pMissile in m_lstMissile)
		{
			if (pMissile.pUnit == pUnit) { continue; }
			if (!bPause) { pMissile.fPauseEndTime = 0f; }
			else if (CDefine.GetDistance2D(vPosition, pMissile.clsMove.position) <= fRange) { pMissile.fPauseEndTime = Time.time + fTime; }
		}
	}

	/// <summary>
	/// A missile whose row summons on this kind of landing brings its monster where it is, in the
	/// current wave.
	/// </summary>
	public void SummonWaveMonster(CMissile pMissile, stMissileInfo.e_SpecialInvoke eInvoke)
	{
		if (pMissile == null || pMissile.sMissileInfo.eSpecialInvoke != eInvoke || pMissile.sMissileInfo.iSummonCard == 0) { return; }
		CUnitManager pUnitManager = (CUnitManager)Manager(EManagerID.MI_UNIT_MANAGER);
		CMapManager pMapManager = (CMapManager)Manager(EManagerID.MI_MAP_MANAGER);
		CUnit pMonster = pUnitManager.CreateMonster(Mathf.Max(pMapManager.iWave, 0), 0, pMissile.sMissileInfo.iSummonCard, string.Empty, Vector3.one);
		if (pMonster != null) { pMonster.GetMyTransform().position = pMissile.clsMove.position; }
	}

	/// <summary>
	/// Missiles fly on toward their target (a followed unit's place) and go when their time is
	/// over or, flying, when they arrive.
	/// </summary>
	public override void Update()
	{
		CUnitManager pUnitManager = (CUnitManager)Manager(EManagerID.MI_UNIT_MANAGER);
		foreach (CMissile pMissile in m_lstMissile.ToArray())
		{
			if (Time.time > pMissile.fDestroyTime)
			{
				RemoveMissile(pMissile.iIndex);
				continue;
			}
			// The missile strikes from its hit time on.
			CCollisionProcess pCollision = pMissile.pVisual.pGameObject.GetComponent<CCollisionProcess>();
			if (Time.time >= pMissile.fToHitTime && !pCollision.IsEnableCollider()) { pCollision.EnableCollider(true); }
			// A paused missile, or a laser stopped by what it hit, stays where it is.
			if (Time.time < pMissile.fPauseEndTime || (pMissile is CMissileLaser && ((CMissileLaser)pMissile).bHitLaser)) { continue; }

			CUnit pTarget = pMissile.iTargetIndex == 0 ? null : pUnitManager.GetUnit(pMissile.iTargetIndex);
			if (pTarget != null) { pMissile.v3TargetPos = pTarget.GetMyTransform().position; }
			Vector3 vToTarget = pMissile.v3TargetPos - pMissile.clsMove.position;
			vToTarget.y = 0f;
			float fStep = pMissile.clsMove.vMoveVelocity.magnitude * Time.deltaTime;
			if (fStep > 0f && vToTarget.magnitude <= fStep)
			{
				pMissile.clsMove.position = pMissile.v3TargetPos;
				if (pMissile.sMissileInfo.eDestroy == stMissileInfo.e_Destroy.possible) { pMissile.fDestroyTime = Time.time; }
			}
			else if (fStep > 0f)
			{
				Vector3 vDir = vToTarget.normalized;
				pMissile.clsMove.vMoveVelocity = new Vector2(vDir.x, vDir.z) * pMissile.clsMove.vMoveVelocity.magnitude;
				pMissile.clsMove.position += vDir * fStep;
			}
			pMissile.pVisual.pTransform.position = pMissile.clsMove.position;
		}
	}
}

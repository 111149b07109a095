using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the match's triggers at their start time for their duration.
/// </summary>
public class CTriggerManager : CManager
{
    List<CTrigger> m_lstTrigger = new List<CTrigger>();

    public CTriggerManager(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime)
    {
    }

    public override void OnDestroy()
    {
        m_lstTrigger.Clear();
    }

    public void CreateTrigger(CTrigger pTrigger)
    {
        m_lstTrigger.Add(pTrigger);
    }

    /// <summary>
    /// Ends the triggers of that type on that unit; a started one gets its OnDestroy.
    /// </summary>
    public void RemoveTrigger(int iIndex, Type type)
    {
        RemoveTrigger(pTrigger => pTrigger.iIndex == iIndex && pTrigger.GetType() == type);
    }

    public void RemoveTrigger(Type type)
    {
        RemoveTrigger(pTrigger => pTrigger.GetType() == type);
    }

    void RemoveTrigger(Predicate<CTrigger> match)
    {
        foreach (CTrigger pTrigger in m_lstTrigger.FindAll(match))
        {
            m_lstTrigger.Remove(pTrigger);
            if (pTrigger.bStart) { pTrigger.OnDestroy(); }
        }
    }

    /// <summary>
    /// A unit that was stopped at vPosition: its pending moves end there.
    /// </summary>
    public void UpdateExistTriggerStopMove(int iIndex, Vector3 vPosition)
    {
        foreach (CTrigger pTrigger in m_lstTrigger)
        {
            CTriggerMove pMove = pTrigger as CTriggerMove;
            if (pMove != null && pMove.iIndex == iIndex) { pMove.v3Target = vPosition; }
        }
    }

    public override void Update()
    {
        foreach (CTrigger pTrigger in m_lstTrigger.ToArray())
        {
            if (!m_lstTrigger.Contains(pTrigger) || Time.time < pTrigger.fStartTime) { continue; }
            if (!pTrigger.bStart)
            {
                pTrigger.bStart = true;
                pTrigger.Start();
            }
            pTrigger.Update();
            if (Time.time >= pTrigger.fStartTime + pTrigger.fDurationTime && m_lstTrigger.Remove(pTrigger))
            {
                pTrigger.OnDestroy();
            }
        }
    }

    public List<CTrigger> lstTrigger
    {
        get { return m_lstTrigger; }
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The system messages shown to the player, each for its time.
/// </summary>
public class CSystemMessageControl : CControl
{
    public class cMessage
    {
        public E_SYS_MESSAGE eType;
        public string strText;
        public float fEndTime;
    }

    List<cMessage> m_lstMessage = new List<cMessage>();

    public CSystemMessageControl(EControlID eControlID, float fUpdateTime) : base(eControlID, fUpdateTime)
    {
    }

    public void Add(E_SYS_MESSAGE eType, float fTime, string strText)
    {
        cMessage pMessage = new cMessage();
        pMessage.eType = eType;
        pMessage.strText = strText;
        pMessage.fEndTime = Time.time + fTime;
        m_lstMessage.Add(pMessage);
    }

    public void Clear(E_SYS_MESSAGE eType)
    {
        m_lstMessage.RemoveAll(pMessage => pMessage.eType == eType);
    }

    /// <summary>
    /// Messages whose time is over go.
    /// </summary>
    public override void Update()
    {
        m_lstMessage.RemoveAll(pMessage => pMessage.fEndTime <= Time.time);
    }
}

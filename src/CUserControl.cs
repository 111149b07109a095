using System.Collections.Generic;

/// <summary>
/// The users of the match: the client's own user and those it plays with.
/// </summary>
public class CUserControl : CControl
{
    Dictionary<long, CUser> m_dicUser = new Dictionary<long, CUser>();

    public CUserControl(EControlID eControlID, float fUpdateTime) : base(eControlID, fUpdateTime)
    {
    }

    public Dictionary<long, CUser> dicUser
    {
        get
        {
            CUser pUser = CSingleton<CClient>.Instance.pUser;
            m_dicUser[pUser.lUserSeq] = pUser;
            return m_dicUser;
        }
    }
}

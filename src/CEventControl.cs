using System.Collections.Generic;

/// <summary>
/// The lines units say in the match: the ones selected for each unit, and the messages queued to
/// show.
/// </summary>
public class CEventControl : CControl
{
    List<stCommentInfo> m_lstSelectComment = new List<stCommentInfo>();
    List<stCommentInfo> m_lstMessageProcessComment = new List<stCommentInfo>();

    public CEventControl(EControlID eControlID, float fUpdateTime) : base(eControlID, fUpdateTime)
    {
    }

    public int CommentTypeToIndex(stCommentInfo.e_Type eType)
    {
        return (int)eType;
    }

    /// <summary>
    /// Selects the line of that type for the unit and queues it to be shown.
    /// </summary>
    public void AddSelectComment(int iTypeIndex, int iIndex, CUnit pUnit)
    {
        stCommentInfo sComment = new stCommentInfo();
        sComment.eType = (stCommentInfo.e_Type)iTypeIndex;
        sComment.iIndex = iIndex;
        sComment.iUnitIndex = pUnit.iIndex;
        m_lstSelectComment.Add(sComment);
        m_lstMessageProcessComment.Add(sComment);
    }

    public void ClearMessageProcessCommentList()
    {
        m_lstMessageProcessComment.Clear();
    }

    public void DestroyMessageProcessCommentList()
    {
        m_lstSelectComment.Clear();
        m_lstMessageProcessComment.Clear();
    }
}

/*
 * Value type holding one map panel's search limit and event probabilities; its Init and OnDestroy
 * methods do nothing.
 */
using UnityEngine;

public struct stMapPageInfo
{
    public int iIndex; //表示是第几个面板
    public byte btMaxSearch; //最大的搜索数
    public float fEventPercent; //事件发生的概率
    public float fFailUpPercent; //失败后取值上浮的概率

    //各事件的概率
    public System.Collections.Generic.List<stPercent>
        lstPercent;

    /// <summary>
    /// One named event probability kept in lstPercent, which stays null until assigned and is
    /// shared by every copy of the outer struct.
    /// </summary>
    public struct stPercent
    {
        public string strName;
        public float fPercent;
    }

    public void OnDestroy()
    {
    }

    public void Init()
    {
    }
}

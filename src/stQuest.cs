/*
 * Holds one quest's definition: display text and icon, quest type and action, a condition string
 * with start and end dates, and numeric indices, condition values and reward data. Each numeric
 * property keeps its value in a private backing field as the value plus a CDefine constant. The
 * getter subtracts that constant, so the plain number is never stored as written. Backing fields
 * start at the constant itself, so a new instance reads 0 from every numeric property.
 */
using UnityEngine;
using System;

public class stQuest
{
    public string strName;
    public string strExplain1;
    public string strExplain2;
    public string strIcon;

    public CQuestControl.e_QuestType eQuestType;
    public CQuestControl.e_Action eAction;
    public string strCondition;
    /// <summary>
    /// dtDateStart and dtDateEnd keep the default DateTime until they are assigned. This class
    /// neither compares them nor checks their order.
    /// </summary>
    public bool bConditionDate;
    public DateTime dtDateStart;
    public DateTime dtDateEnd;

    /// <summary>
    /// Starting the field at the offset makes the getter return 0 before any set. In the default
    /// unchecked context, adding the offset may wrap past int.MaxValue. Subtracting it wraps back,
    /// so every int value reads back exactly as it was set.
    /// </summary>
    private int m_iIndex = CDefine.ANTI_CHEAT_I;
    public int iIndex{
        get { return this.m_iIndex - CDefine.ANTI_CHEAT_I; }
        set { this.m_iIndex = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iConditionIndex = CDefine.ANTI_CHEAT_I;
    public int iConditionIndex{
        get { return this.m_iConditionIndex - CDefine.ANTI_CHEAT_I; }
        set { this.m_iConditionIndex = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iCodeName = CDefine.ANTI_CHEAT_I;
    public int iCodeName{
        get { return this.m_iCodeName - CDefine.ANTI_CHEAT_I; }
        set { this.m_iCodeName = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iCodeExplain1 = CDefine.ANTI_CHEAT_I;
    public int iCodeExplain1{
        get { return this.m_iCodeExplain1 - CDefine.ANTI_CHEAT_I; }
        set { this.m_iCodeExplain1 = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iCodeExplain2 = CDefine.ANTI_CHEAT_I;
    public int iCodeExplain2{
        get { return this.m_iCodeExplain2 - CDefine.ANTI_CHEAT_I; }
        set { this.m_iCodeExplain2 = CDefine.ANTI_CHEAT_I + value; }
    }

    /// <summary>
    /// Byte form of the same scheme. Both sums are cast to byte, so the arithmetic wraps modulo 256
    /// and every value from 0 to 255 reads back unchanged.
    /// </summary>
    private byte m_btLoops = CDefine.ANTI_CHEAT_BT;
    public byte btLoops{
        get { return (byte)(this.m_btLoops - CDefine.ANTI_CHEAT_BT); }
        set { this.m_btLoops = (byte)(CDefine.ANTI_CHEAT_BT + value); }
    }

    private int m_iConditionArea = CDefine.ANTI_CHEAT_I;
    public int iConditionArea{
        get { return this.m_iConditionArea - CDefine.ANTI_CHEAT_I; }
        set { this.m_iConditionArea = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iConditionCount = CDefine.ANTI_CHEAT_I;
    public int iConditionCount{
        get { return this.m_iConditionCount - CDefine.ANTI_CHEAT_I; }
        set { this.m_iConditionCount = CDefine.ANTI_CHEAT_I + value; }
    }

    /// <summary>
    /// Each of the seven clear values has its own offset-stored field. Nothing in this class ties
    /// how many of them are used to iConditionCount.
    /// </summary>
    private int m_iConditionClear1 = CDefine.ANTI_CHEAT_I;
    public int iConditionClear1{
        get { return this.m_iConditionClear1 - CDefine.ANTI_CHEAT_I; }
        set { this.m_iConditionClear1 = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iConditionClear2 = CDefine.ANTI_CHEAT_I;
    public int iConditionClear2{
        get { return this.m_iConditionClear2 - CDefine.ANTI_CHEAT_I; }
        set { this.m_iConditionClear2 = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iConditionClear3 = CDefine.ANTI_CHEAT_I;
    public int iConditionClear3{
        get { return this.m_iConditionClear3 - CDefine.ANTI_CHEAT_I; }
        set { this.m_iConditionClear3 = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iConditionClear4 = CDefine.ANTI_CHEAT_I;
    public int iConditionClear4{
        get { return this.m_iConditionClear4 - CDefine.ANTI_CHEAT_I; }
        set { this.m_iConditionClear4 = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iConditionClear5 = CDefine.ANTI_CHEAT_I;
    public int iConditionClear5{
        get { return this.m_iConditionClear5 - CDefine.ANTI_CHEAT_I; }
        set { this.m_iConditionClear5 = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iConditionClear6 = CDefine.ANTI_CHEAT_I;
    public int iConditionClear6{
        get { return this.m_iConditionClear6 - CDefine.ANTI_CHEAT_I; }
        set { this.m_iConditionClear6 = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iConditionClear7 = CDefine.ANTI_CHEAT_I;
    public int iConditionClear7{
        get { return this.m_iConditionClear7 - CDefine.ANTI_CHEAT_I; }
        set { this.m_iConditionClear7 = CDefine.ANTI_CHEAT_I + value; }
    }

    private int m_iRewardIndex = CDefine.ANTI_CHEAT_I;
    public int iRewardIndex{
        get { return this.m_iRewardIndex - CDefine.ANTI_CHEAT_I; }
        set { this.m_iRewardIndex = CDefine.ANTI_CHEAT_I + value; }
    }

    /// <summary>
    /// Uses the int offset like the other int fields, so values outside the byte range are kept
    /// intact.
    /// </summary>
    private int m_btRewardType = CDefine.ANTI_CHEAT_I;
    public int btRewardType{
        get { return this.m_btRewardType - CDefine.ANTI_CHEAT_I; }
        set { this.m_btRewardType = CDefine.ANTI_CHEAT_I + value; }
    }

    /// <summary>
    /// Like the rest, an unset reward count reads as 0.
    /// </summary>
    private int m_iRewardCount = CDefine.ANTI_CHEAT_I;
    public int iRewardCount{
        get { return this.m_iRewardCount - CDefine.ANTI_CHEAT_I; }
        set { this.m_iRewardCount = CDefine.ANTI_CHEAT_I + value; }
    }
}

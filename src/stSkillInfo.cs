using System.Collections.Generic;

/// <summary>
/// A row of the skill table. The fields keep the names the skills read; the volley and bounce
/// fields belong to the arrow skill.
/// </summary>
public class stSkillInfo
{
    public enum e_Type
    {
        none = 0,
        shura1,
        shura2,
        shura3,
        shura4,
        shura5,
        shura6,
        huma3_ElectricRun,
        freyja3_JudgementOfGod,
        huma5_FireKnife,
    }

    public int iIndex;
    public e_Type eType;
    public string m_sNameText;
    public string sFullSpriteIcon;
    public float fCoolTime;
    public float fAnimationSpeed = 1f;
    public float fDistance;
    public float fRange;
    public float fSwitchTime;
    public float fToHitTime;
    public float fTotalSkillTime;
    public float fAngleTargetting;
    public int iTargetCount;
    public int iReference;
    public int iReference2;
    public int iRefinery;
    public int iDamageFx;
    public int iAreaFx;
    public int iMagnetVfx;
    public List<int> iSlotSkillOption = new List<int>();
    public List<int> iSlotCountOption = new List<int>();
    public List<int> iSlotSkiiOptSper = new List<int>();
    public byte btVolleyCount;
    public float fVolleyTime;
    public byte btBounceCount;
    public float fBounceRange;
}

/// <summary>
/// A passive skill of the skill table: its icon and name.
/// </summary>
public class stSkillPassive
{
    public int iIndex;
    public string strIcon;
    public string m_sNameText;
}

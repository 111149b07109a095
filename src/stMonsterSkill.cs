/// <summary>
/// A monster's special ability, from the card table.
/// </summary>
public class stMonsterSkill
{
    public enum e_Type
    {
        none = 0,
        nonetargetOn,
        bodyAttack,
        laserStopOn,
        knuckbackImmune,
        teleport,
    }

    public e_Type eType;
}

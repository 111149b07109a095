/// <summary>
/// Declares e_State, a set of animator states numbered upward from None at 0 in the order written,
/// so inserting a member shifts every later value.
/// </summary>
public class CAnimatorController
{
    public enum e_State
    {
        None = 0,
        Idle,
        Walk,
        Run,
        Attack,
        AttackReady,
        AttackShoot,
        Hit,
        Die,
        Roll,
        Skill1,
        Skill2,
        Skill3,
        Skill4,
        Skill5,
        Skill6,
        S_Second1,
        S_Second2,
        S_Second3,
        AnimSuccess,
        AnimFail,
        mon_jump_start,
        mon_jump_end,
        mon_crying,
        mon_bounce_108,
        mon_standing_108,
    }
}

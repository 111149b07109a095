/// <summary>
/// A row of the missile table: how a missile looks, flies, explodes and dies.
/// </summary>
public class stMissileInfo
{
    public enum e_Type
    {
        normal = 0,
        laser,
    }

    /// <summary>
    /// What removes the missile: possible (anything it hits), impossible (nothing but its time),
    /// immuneMissile (not other missiles), impossibleImmuneWall (not walls).
    /// </summary>
    public enum e_Destroy
    {
        possible = 0,
        impossible,
        immuneMissile,
        impossibleImmuneWall,
    }

    public enum e_damageType
    {
        NONE = 0,
    }

    /// <summary>
    /// When a missile summons its monster: on the ground, on a unit, or either.
    /// </summary>
    public enum e_SpecialInvoke
    {
        none = 0,
        summonWave_parabolicGround,
        summonWave_parabolicHit,
        summonWave_parabolicGroundAndHit,
    }

    public int iIndex;
    public int iCode;
    public string strName;
    public string strModel;
    public float fSpeed;
    public float fLifeTime;
    public float fRadius;
    public e_Type eType;
    public e_Destroy eDestroy;
    public e_damageType eDamageType;
    public e_SpecialInvoke eSpecialInvoke;
    public int iSummonCard;
    public string strExplosionFile;
    public float fExplosionScale;
    public string strExplosionSound;
    public float fPullSpeed;
}

using UnityEngine;

/// <summary>
/// Where a unit or missile is on the ground and how fast it moves there.
/// </summary>
public class CMove
{
    public Vector3 position;
    public Vector2 vMoveVelocity;
}

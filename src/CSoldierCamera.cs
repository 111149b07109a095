using UnityEngine;

/// <summary>
/// The match camera: its target follows the soldier and the camera looks at the target from
/// behind and above.
/// </summary>
public class CSoldierCamera
{
    public Transform target;
    public Transform soldier;
    public Camera mainCamera;
    public Vector3 v3Offset = new Vector3(0f, 10f, -8f);
    /// <summary>
    /// Added to the camera's place while it shakes.
    /// </summary>
    public Vector3 v3Shake = Vector3.zero;

    public void Start()
    {
        Update();
    }

    public void Update()
    {
        if (target == null || soldier == null) { return; }
        target.position = soldier.position;
        if (mainCamera == null) { return; }
        mainCamera.transform.position = target.position + v3Offset + v3Shake;
        mainCamera.transform.LookAt(target);
    }
}

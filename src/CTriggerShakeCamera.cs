/// <summary>
/// Shakes the camera by fPower along the direction for fShakeTime, fading over fFadeTime more.
/// </summary>
public class CTriggerShakeCamera : CTrigger
{
    public enum e_ShakeDirection
    {
        leftRight,
        upDown,
    }

    float m_fShakeTime;
    float m_fPower;
    float m_fFadeTime;
    e_ShakeDirection m_eDirection;

    /// <summary>
    /// fDurationTime only bounds the trigger's own lifetime; the camera is handed the shake and
    /// fade times instead.
    /// </summary>
    public CTriggerShakeCamera(float fStartTime, float fDurationTime, float fShakeTime, float fPower, float fFadeTime, e_ShakeDirection eDirection) : base(fStartTime, fDurationTime)
    {
        m_fShakeTime = fShakeTime;
        m_fPower = fPower;
        m_fFadeTime = fFadeTime;
        m_eDirection = eDirection;
    }

    public override void Start()
    {
        CCameraManager pCameraManager = (CCameraManager)Manager(CManager.EManagerID.MI_CAMERA_MANAGER);
        // The camera manager gets one total time, shake plus fade: for example, 0.3 s of shaking
        // and 0.2 s of fading gives 0.5 s. The fade itself is left to the manager.
        pCameraManager.Shake(m_fShakeTime + m_fFadeTime, m_fPower, m_eDirection);
    }
}

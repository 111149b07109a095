using UnityEngine;

/// <summary>
/// The match's cameras: the soldier camera that follows the user, its view and its shake.
/// </summary>
public class CCameraManager : CManager
{
    public enum E_CAMERA
    {
        CAMERA_MAIN,
    }

    public enum e_PlayingCameraView
    {
        normal,
    }

    public CSoldierCamera pSoldierCamera = new CSoldierCamera();
    float m_fShakeEndTime;
    float m_fShakePower;
    CTriggerShakeCamera.e_ShakeDirection m_eShakeDirection;

    public CCameraManager(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime)
    {
    }

    public Camera GetCamera(E_CAMERA eCamera)
    {
        return Camera.main;
    }

    /// <summary>
    /// The normal view looks from 10 above and 8 behind the user.
    /// </summary>
    public void SetPlayingCameraView(e_PlayingCameraView eView)
    {
        pSoldierCamera.v3Offset = new Vector3(0f, 10f, -8f);
    }

    /// <summary>
    /// The camera shakes by fPower along the direction for fTime seconds.
    /// </summary>
    public void Shake(float fTime, float fPower, CTriggerShakeCamera.e_ShakeDirection eDirection)
    {
        m_fShakeEndTime = Time.time + fTime;
        m_fShakePower = fPower;
        m_eShakeDirection = eDirection;
    }

    public bool IsShaking()
    {
        return Time.time < m_fShakeEndTime;
    }

    public override void Update()
    {
        Vector3 vShake = Vector3.zero;
        if (IsShaking())
        {
            float fOffset = Mathf.Sin(Time.time * 60f) * m_fShakePower * 0.01f;
            vShake = m_eShakeDirection == CTriggerShakeCamera.e_ShakeDirection.leftRight ? new Vector3(fOffset, 0f, 0f) : new Vector3(0f, fOffset, 0f);
        }
        pSoldierCamera.v3Shake = vShake;
        pSoldierCamera.Update();
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by key, one audio source a key under the "SoundControl" object; keys
/// starting with "BGM" are music, the others effects, each muted by its own option.
/// </summary>
public class CSoundControl : CControl
{
    GameObject m_goSound;
    Dictionary<string, AudioSource> m_dicAudioSource = new Dictionary<string, AudioSource>();
    bool m_bBGMMute = false;
    bool m_bFXMute = false;

    public CSoundControl(EControlID eControlID, float fUpdateTime)
        : base(eControlID, fUpdateTime)
    {
    }

    public override void OnDestroy()
    {
        if (m_goSound != null) { Object.Destroy(m_goSound); }
        m_dicAudioSource.Clear();
    }

    bool IsBGM(string strKey)
    {
        return strKey.StartsWith("BGM");
    }

    /// <summary>
    /// The key's audio source, made with the clip Sound/key on first use.
    /// </summary>
    public AudioSource GetAudioSource(string strKey)
    {
        if (m_dicAudioSource.ContainsKey(strKey) && m_dicAudioSource[strKey] != null)
        {
            return m_dicAudioSource[strKey];
        }
        if (m_goSound == null)
        {
            m_goSound = new GameObject("SoundControl");
            Object.DontDestroyOnLoad(m_goSound);
        }
        GameObject goSource = new GameObject(strKey);
        goSource.transform.parent = m_goSound.transform;
        AudioSource pAudioSource = goSource.AddComponent<AudioSource>();
        pAudioSource.clip = (AudioClip)ResourceSwitcher.Load("Sound/" + strKey, typeof(AudioClip));
        pAudioSource.loop = IsBGM(strKey);
        pAudioSource.mute = IsBGM(strKey) ? m_bBGMMute : m_bFXMute;
        m_dicAudioSource[strKey] = pAudioSource;
        return pAudioSource;
    }

    public void Play(string strKey)
    {
        if (string.IsNullOrEmpty(strKey)) { return; }
        GetAudioSource(strKey).Play();
    }

    public void BGMMute(bool bMute)
    {
        m_bBGMMute = bMute;
        foreach (string strKey in m_dicAudioSource.Keys)
        {
            if (IsBGM(strKey)) { m_dicAudioSource[strKey].mute = bMute; }
        }
    }

    public void FXMute(bool bMute)
    {
        m_bFXMute = bMute;
        foreach (string strKey in m_dicAudioSource.Keys)
        {
            if (!IsBGM(strKey)) { m_dicAudioSource[strKey].mute = bMute; }
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by key, one audio source a key: the scene's sources registered by
/// AddFile, else one made under the "SoundControl" object. Keys starting with "BGM" are music, the
/// others effects, each muted by its own option; among the effects, "bcast" keys are the
/// broadcast voice, "fan" keys the fans' chants and "cheer" keys the crowd's cheers.
/// </summary>
public class CSoundControl : CControl
{
    const string MOTION_SOUND_TABLE = "motion_sound_table.lkt";

    GameObject m_goSound;
    Dictionary<string, AudioSource> m_dicAudioSource = new Dictionary<string, AudioSource>();
    /// <summary>
    /// Each source's own volume at registration; the option volumes scale it.
    /// </summary>
    Dictionary<string, float> m_dicBaseVolume = new Dictionary<string, float>();
    /// <summary>
    /// Sound keys by character or unit index, then by motion name.
    /// </summary>
    Dictionary<int, Dictionary<string, string>> m_dicMotionSound = new Dictionary<int, Dictionary<string, string>>();
    bool m_bBGMMute = false;
    bool m_bFXMute = false;
    bool m_bSoundMute = false;
    bool m_bBroadCastMute = false;
    float m_fBGMVolume = 1f;
    float m_fFXVolume = 1f;
    string m_strLastBGM = string.Empty;
    string m_strLastFan = string.Empty;

    /// <summary>
    /// While true (and m_bSoundOn), no music starts; the match sets it on a win so the stage music
    /// stays stopped. RemoveFile, run when the match's sound manager goes, lifts it.
    /// </summary>
    public bool m_bBGMOff = false;
    /// <summary>
    /// True while the stage owns the music, so m_bBGMOff holds it off; a screen that plays its own
    /// track (the result screen) sets it false first. RemoveFile sets it back to true.
    /// </summary>
    public bool m_bSoundOn = true;

    public CSoundControl(EControlID eControlID, float fUpdateTime)
        : base(eControlID, fUpdateTime)
    {
    }

    public override void OnDestroy()
    {
        if (m_goSound != null) { Object.Destroy(m_goSound); }
        m_dicAudioSource.Clear();
        m_dicBaseVolume.Clear();
    }

    /// <summary>
    /// Reads the motion sound table only when it is shipped; without it every motion has no sound.
    /// </summary>
    public override IEnumerator LoadFromFile()
    {
        if (GetLoadFromFileComplete()) { yield break; }
        TryLoadFromFile();

        if (File.Exists(ResourceSwitcher.STREAMING_ASSETS_PATH + MOTION_SOUND_TABLE))
        {
            foreach (XElement e in LoadTable(MOTION_SOUND_TABLE).Elements("motion"))
            {
                int iIndex = (int)e.Attribute("index");
                string strMotion = (string)e.Attribute("name");
                string strSound = (string)e.Attribute("sound");
                if (string.IsNullOrEmpty(strMotion) || string.IsNullOrEmpty(strSound)) { continue; }
                if (!m_dicMotionSound.ContainsKey(iIndex))
                {
                    m_dicMotionSound.Add(iIndex, new Dictionary<string, string>());
                }
                if (!m_dicMotionSound[iIndex].ContainsKey(strMotion))
                {
                    m_dicMotionSound[iIndex].Add(strMotion, strSound);
                }
            }
        }
        LoadFromFileComplete();
    }

    bool IsBGM(string strKey)
    {
        return strKey.StartsWith("BGM");
    }

    bool IsBcast(string strKey)
    {
        return strKey.StartsWith("bcast");
    }

    bool IsFan(string strKey)
    {
        return strKey.StartsWith("fan");
    }

    bool IsCheer(string strKey)
    {
        return strKey.StartsWith("cheer");
    }

    bool IsMute(string strKey)
    {
        if (m_bSoundMute) { return true; }
        if (IsBGM(strKey)) { return m_bBGMMute; }
        return m_bFXMute || (IsBcast(strKey) && m_bBroadCastMute);
    }

    float GetOptionVolume(string strKey)
    {
        return IsBGM(strKey) ? m_fBGMVolume : m_fFXVolume;
    }

    void ApplyOption(string strKey, AudioSource pAudioSource)
    {
        pAudioSource.mute = IsMute(strKey);
        pAudioSource.volume = m_dicBaseVolume[strKey] * GetOptionVolume(strKey);
    }

    void ApplyOptionAll()
    {
        foreach (string strKey in m_dicAudioSource.Keys)
        {
            if (m_dicAudioSource[strKey] != null) { ApplyOption(strKey, m_dicAudioSource[strKey]); }
        }
    }

    /// <summary>
    /// Music may not start while m_bBGMOff holds it; effects may not start with effects off.
    /// </summary>
    bool CanStart(string strKey)
    {
        if (IsBGM(strKey)) { return !(m_bBGMOff && m_bSoundOn); }
        return !m_bFXMute;
    }

    /// <summary>
    /// The key's registered source, without making one.
    /// </summary>
    AudioSource FindAudioSource(string strKey)
    {
        if (string.IsNullOrEmpty(strKey)) { return null; }
        AudioSource pAudioSource;
        if (m_dicAudioSource.TryGetValue(strKey, out pAudioSource) && pAudioSource != null)
        {
            return pAudioSource;
        }
        return null;
    }

    /// <summary>
    /// Forgets the key; a source this control made is destroyed, a scene source is left to its
    /// scene.
    /// </summary>
    void Forget(string strKey)
    {
        AudioSource pAudioSource = FindAudioSource(strKey);
        if (pAudioSource != null)
        {
            pAudioSource.Stop();
            if (m_goSound != null && pAudioSource.transform.parent == m_goSound.transform)
            {
                Object.Destroy(pAudioSource.gameObject);
            }
        }
        m_dicAudioSource.Remove(strKey);
        m_dicBaseVolume.Remove(strKey);
    }

    /// <summary>
    /// Registers every audio source under pRoot, inactive ones too, by its object name; a scene
    /// source replaces one this control made for the same key. The sources keep their own loop
    /// and volume settings, under the current mutes and option volumes.
    /// </summary>
    public void AddFile(GameObject pRoot)
    {
        if (pRoot == null) { return; }
        AudioSource[] pAudioSources = pRoot.GetComponentsInChildren<AudioSource>(true);
        for (int i = 0; i < pAudioSources.Length; i++)
        {
            string strKey = pAudioSources[i].name;
            if (FindAudioSource(strKey) != pAudioSources[i]) { Forget(strKey); }
            m_dicAudioSource[strKey] = pAudioSources[i];
            m_dicBaseVolume[strKey] = pAudioSources[i].volume;
            ApplyOption(strKey, pAudioSources[i]);
        }
    }

    /// <summary>
    /// Stops and forgets the named keys, unloading their clips, and lifts the match's music hold.
    /// </summary>
    public void RemoveFile(List<string> lstName)
    {
        if (lstName != null)
        {
            for (int i = 0; i < lstName.Count; i++)
            {
                AudioSource pAudioSource = FindAudioSource(lstName[i]);
                if (pAudioSource != null && pAudioSource.clip != null)
                {
                    pAudioSource.Stop();
                    Resources.UnloadAsset(pAudioSource.clip);
                }
                Forget(lstName[i]);
            }
        }
        m_bBGMOff = false;
        m_bSoundOn = true;
    }

    /// <summary>
    /// Stops and forgets every key.
    /// </summary>
    public void Clear()
    {
        foreach (string strKey in new List<string>(m_dicAudioSource.Keys))
        {
            Forget(strKey);
        }
        m_strLastBGM = string.Empty;
        m_strLastFan = string.Empty;
    }

    public void Delete(string strKey)
    {
        if (string.IsNullOrEmpty(strKey)) { return; }
        Forget(strKey);
    }

    /// <summary>
    /// The key's audio source, made with the clip Sound/key on first use.
    /// </summary>
    public AudioSource GetAudioSource(string strKey)
    {
        if (string.IsNullOrEmpty(strKey)) { return null; }
        AudioSource pFound = FindAudioSource(strKey);
        if (pFound != null) { return pFound; }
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
        m_dicAudioSource[strKey] = pAudioSource;
        m_dicBaseVolume[strKey] = 1f;
        ApplyOption(strKey, pAudioSource);
        return pAudioSource;
    }

    /// <summary>
    /// The sound key for a character or unit index and a motion name, or empty when the table has
    /// none.
    /// </summary>
    public string GetMotionSound(int iIndex, string strMotion)
    {
        if (string.IsNullOrEmpty(strMotion)) { return string.Empty; }
        Dictionary<string, string> dicMotion;
        string strSound;
        if (m_dicMotionSound.TryGetValue(iIndex, out dicMotion) && dicMotion.TryGetValue(strMotion, out strSound))
        {
            return strSound;
        }
        return string.Empty;
    }

    /// <summary>
    /// The key's clip length in seconds, 0 without a clip.
    /// </summary>
    public float GetSoundLength(string strKey)
    {
        AudioSource pAudioSource = GetAudioSource(strKey);
        if (pAudioSource == null || pAudioSource.clip == null) { return 0f; }
        return pAudioSource.clip.length;
    }

    public bool IsPlaying(string strKey)
    {
        AudioSource pAudioSource = FindAudioSource(strKey);
        return pAudioSource != null && pAudioSource.isPlaying;
    }

    public bool IsBcastPlaying()
    {
        foreach (string strKey in m_dicAudioSource.Keys)
        {
            if (IsBcast(strKey) && IsPlaying(strKey)) { return true; }
        }
        return false;
    }

    /// <summary>
    /// The key's source when it may start now, else null; starting music stops the last other
    /// music, and the last music and fan keys are remembered.
    /// </summary>
    AudioSource GetStartSource(string strKey)
    {
        if (string.IsNullOrEmpty(strKey) || !CanStart(strKey)) { return null; }
        AudioSource pAudioSource = GetAudioSource(strKey);
        if (pAudioSource == null) { return null; }
        if (IsBGM(strKey))
        {
            if (m_strLastBGM != strKey) { StopLastBGM(); }
            m_strLastBGM = strKey;
        }
        else if (IsFan(strKey))
        {
            m_strLastFan = strKey;
        }
        return pAudioSource;
    }

    /// <summary>
    /// Starts the key from the beginning. Music starts even while muted, so turning it on later is
    /// heard; effects do not start at all with effects off.
    /// </summary>
    public void Play(string strKey)
    {
        AudioSource pAudioSource = GetStartSource(strKey);
        if (pAudioSource == null) { return; }
        pAudioSource.Play();
    }

    /// <summary>
    /// With bContinue a source that is already playing goes on and is not restarted.
    /// </summary>
    public void Play(string strKey, bool bContinue)
    {
        if (bContinue && IsPlaying(strKey)) { return; }
        Play(strKey);
    }

    /// <summary>
    /// Starts the key after fDelay seconds.
    /// </summary>
    public void Play(string strKey, float fDelay)
    {
        AudioSource pAudioSource = GetStartSource(strKey);
        if (pAudioSource == null) { return; }
        pAudioSource.PlayDelayed(fDelay);
    }

    /// <summary>
    /// Switches the music to the key; the same music already playing goes on.
    /// </summary>
    public void PlayBGM(string strKey)
    {
        if (string.IsNullOrEmpty(strKey)) { return; }
        if (strKey == m_strLastBGM && IsPlaying(strKey)) { return; }
        Play(strKey);
    }

    /// <summary>
    /// Plays the key's clip once more on its source, over what the source already plays.
    /// </summary>
    public void PlayOneShot(string strKey)
    {
        AudioSource pAudioSource = GetStartSource(strKey);
        if (pAudioSource == null || pAudioSource.clip == null) { return; }
        pAudioSource.PlayOneShot(pAudioSource.clip);
    }

    /// <summary>
    /// Plays the key's clip at a point at its source's volume; a muted key plays nothing, as the
    /// engine's new source would not carry the mute.
    /// </summary>
    public void PlayClipAtPoint(string strKey, Vector3 position)
    {
        AudioSource pAudioSource = GetStartSource(strKey);
        if (pAudioSource == null || pAudioSource.clip == null || pAudioSource.mute) { return; }
        AudioSource.PlayClipAtPoint(pAudioSource.clip, position, pAudioSource.volume);
    }

    /// <summary>
    /// As PlayClipAtPoint(strKey, position), at fVolume scaled by the option volume.
    /// </summary>
    public void PlayClipAtPoint(string strKey, Vector3 position, float fVolume)
    {
        AudioSource pAudioSource = GetStartSource(strKey);
        if (pAudioSource == null || pAudioSource.clip == null || pAudioSource.mute) { return; }
        AudioSource.PlayClipAtPoint(pAudioSource.clip, position, fVolume * GetOptionVolume(strKey));
    }

    public void Pause(string strKey)
    {
        AudioSource pAudioSource = FindAudioSource(strKey);
        if (pAudioSource != null) { pAudioSource.Pause(); }
    }

    public void Stop(string strKey)
    {
        AudioSource pAudioSource = FindAudioSource(strKey);
        if (pAudioSource != null) { pAudioSource.Stop(); }
    }

    public void StopLastBGM()
    {
        Stop(m_strLastBGM);
    }

    public void StopLastFan()
    {
        Stop(m_strLastFan);
    }

    public void StopCheerAll()
    {
        foreach (string strKey in m_dicAudioSource.Keys)
        {
            if (IsCheer(strKey)) { Stop(strKey); }
        }
    }

    public void StopBcast()
    {
        foreach (string strKey in m_dicAudioSource.Keys)
        {
            if (IsBcast(strKey)) { Stop(strKey); }
        }
    }

    public void BGMMute(bool bMute)
    {
        m_bBGMMute = bMute;
        ApplyOptionAll();
    }

    public void FXMute(bool bMute)
    {
        m_bFXMute = bMute;
        ApplyOptionAll();
    }

    /// <summary>
    /// Mutes every sound over the music and effect options; unmuting leaves what they mute muted.
    /// </summary>
    public void SoundMute(bool bMute)
    {
        m_bSoundMute = bMute;
        ApplyOptionAll();
    }

    /// <summary>
    /// Mutes the broadcast voice on top of the effects option.
    /// </summary>
    public void BroadCastMute(bool bMute)
    {
        m_bBroadCastMute = bMute;
        ApplyOptionAll();
    }

    /// <summary>
    /// Scales every music source's own volume by fVolume.
    /// </summary>
    public void BGMVolume(float fVolume)
    {
        m_fBGMVolume = fVolume;
        ApplyOptionAll();
    }

    /// <summary>
    /// Scales every effect source's own volume by fVolume.
    /// </summary>
    public void FXVolume(float fVolume)
    {
        m_fFXVolume = fVolume;
        ApplyOptionAll();
    }
}

/*
 * Gives game code one entry point to the shared CSoundControl; most methods reject a null or empty
 * key and then forward the call. Init must run first: it sets the control, registers the sound
 * root, and records the root's AudioSource names, which OnDestroy hands back to RemoveFile.
 * AddPlay keeps a per-key pool of CAddSound entries so one effect can overlap itself. The first
 * play uses the control's own source, and later overlapping plays get copied sources under the
 * AudioSource object. UpdateAddSound frees each entry once its clip length has passed, and
 * ClearAddSound destroys the pooled game objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSoundManager : CManager 
{
	/// <summary>
	/// One pooled play slot: the source, the Time.time of its last start, a busy flag and the key
	/// it serves.
	/// </summary>
	public class CAddSound
	{
		public AudioSource pAudioSource;
		public float fStartTime;
		public bool bUse;
		public string strKey;
	}
	
	/// <summary>
	/// Parent for the copied sources. It is looked up by name in Init.
	/// </summary>
	private GameObject m_goAudioSource;
	

	private CSoundControl m_pSoundControl;



	/// <summary>
	/// Names of every AudioSource under the sound root, inactive ones included, collected in Init.
	/// </summary>
	private List<string> m_lstSoundName = new List<string>();
	private List<CAddSound> m_lstAddSound = new List<CAddSound>();

	public CSoundManager(CManager.EManagerID eManagerID, float fUpdateTime) : base(eManagerID, fUpdateTime) 
	{
	}

	public override void OnDestroy()
	{
		// The name list is passed to RemoveFile before it is cleared and set to null.
		m_pSoundControl.RemoveFile(m_lstSoundName);
		ClearAddSound();
		m_lstSoundName.Clear();
		m_lstSoundName = null;
	}
	
	public override void Init()
	{
		m_pSoundControl = (CSoundControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_SOUND_CONTROL);
		// Every other method uses m_pSoundControl, so Init must run before any of them.
		m_pSoundControl.AddFile(CSingletonMono<CHierarchy>.Instance.obSoundRoot);		
		
		AudioSource[] pAudioSources = CSingletonMono<CHierarchy>.Instance.obSoundRoot.GetComponentsInChildren<AudioSource>(true);
		for(int i=0;i<pAudioSources.Length;i++)
		{
			m_lstSoundName.Add(pAudioSources[i].name);
		}

		m_goAudioSource = GameObject.Find("AudioSource");
	}

	public override IEnumerator LoadFromFile()
	{
		yield return null;
		
		CGameMain pGameMain = (CGameMain)Manager(CManager.EManagerID.MI_GAME_MAIN);
		pGameMain.AddManagerLoadComplete();	
	}

	public override void Update() 
	{
		
		UpdateAddSound();
	}
	
	/// <summary>
	/// Skips null entries, entries with no source or clip, and idle entries. A busy entry becomes
	/// free once its start time plus clip length is at or before Time.time. For example, a start at
	/// 10.0 with a 1.5-second clip frees it from 11.5. The source itself is not stopped.
	/// </summary>
	private void UpdateAddSound()
	{
		CAddSound pAddSound = null;
		
		for(int i=0;i<m_lstAddSound.Count;i++)
		{
			pAddSound = m_lstAddSound[i];
			
			if(pAddSound == null)
			{
				continue;
			}
			
			if(pAddSound.pAudioSource == null)
			{
				continue;
			}
			
			if(pAddSound.pAudioSource.clip == null)
			{
				continue;
			}
		
			if(pAddSound.bUse == true)
			{
				
			}
			else
			{
				continue;	
			}		
		
		
			if(pAddSound.fStartTime + pAddSound.pAudioSource.clip.length <= Time.time)
			{
				//다음 처리		
				if(m_lstAddSound[i] != null && m_lstAddSound[i].pAudioSource != null && m_lstAddSound[i].pAudioSource.gameObject != null)
				{
					pAddSound.bUse = false;
				}
			}
		}
	}

	public void ClearAddSound()
	{
		for(int i=0;i<m_lstAddSound.Count;i++)
		{
			// Destroys the game object of each pooled source that is still present, then empties
			// the pool.
			if(m_lstAddSound[i].pAudioSource != null && m_lstAddSound[i].pAudioSource.gameObject != null)
			{
				GameObject.Destroy(m_lstAddSound[i].pAudioSource.gameObject);	
			}			
		}
		
		m_lstAddSound.Clear();
	}



	public void Clear()
	{
		m_pSoundControl.Clear();
	}

	public void Delete(string strName)
	{
		m_pSoundControl.Delete(strName);
	}

	public bool IsPlaying(string strKey)
	{
		// A null or empty key counts as not playing, without asking the control.
		if(strKey == null || strKey == "")
		{
			return false;	
		}

		return m_pSoundControl.IsPlaying(strKey);
	}		

	//단일 파일 길이 계산
	public float GetSoundLength(string strKey)
	{
		// A null or empty key gives a length of 0.
		if(strKey == null || strKey == "")
		{
			return 0f;	
		}
		
		return m_pSoundControl.GetSoundLength(strKey);
	}

	public void StopBcast()
	{
		m_pSoundControl.StopBcast();
	}

	public bool IsBcastPlaying()
	{
		return m_pSoundControl.IsBcastPlaying();
	}

	/// <summary>
	/// Returns without playing if the key is empty, FX sound is off in the options, or the control
	/// has no source for the key.
	/// </summary>
	public void AddPlay(string strKey)
	{
		if(strKey == null || strKey == "")
		{
			return;	
		}
		
		COptionControl pOptionControl = (COptionControl)CSingleton<CClient>.Instance.Control(CControl.EControlID.CI_OPTION_CONTROL);
		
		//사운드 끔 상태
		if(pOptionControl.GetFXSoundOn() == false)
		{
			return;	
		}
		
		
		AudioSource pAudioSource = m_pSoundControl.GetAudioSource(strKey);
		
		if(pAudioSource == null)
		{
			return;	
		}


		int iContainCount = 0;//오디오소스 재생 수량
		CAddSound pAddSound = null;
		
		// Counts the entries for this key and takes the first free one. With two busy entries the
		// count is 2 and none is free, so a new copy is made.
		for(int i=0;i<m_lstAddSound.Count;i++)
		{
			if(m_lstAddSound[i].strKey == strKey)
			{
				iContainCount++;
				
				if(m_lstAddSound[i].bUse == false)
				{
					pAddSound = m_lstAddSound[i]; 
					break; //방해 없다
				}
			}	
		}
	
		
		if(pAddSound == null)
		{
			AudioSource pPlayAudioSource = pAudioSource;
			// The first entry for a key plays the control's own source. Later entries copy its
			// settings onto a new AudioSource, starting from time 0.
			if(iContainCount != 0)
			{
				//첫 추가는 아니니 복사한 후 추가
				GameObject goAudioSource = new GameObject();
				goAudioSource.name = strKey;
				goAudioSource.transform.parent = m_goAudioSource.transform;
				
				//오디오소스 셋팅
				AudioSource pNewAudioSource = (AudioSource)goAudioSource.AddComponent(typeof(AudioSource));
				pNewAudioSource.bypassEffects = pAudioSource.bypassEffects;
				pNewAudioSource.clip = pAudioSource.clip;
				pNewAudioSource.dopplerLevel = pAudioSource.dopplerLevel;
				pNewAudioSource.ignoreListenerPause = pAudioSource.ignoreListenerPause;
				pNewAudioSource.ignoreListenerVolume = pAudioSource.ignoreListenerVolume;
				pNewAudioSource.loop = pAudioSource.loop;
				pNewAudioSource.maxDistance = pAudioSource.maxDistance;
				pNewAudioSource.minDistance = pAudioSource.minDistance;
				pNewAudioSource.mute = pAudioSource.mute;
				pNewAudioSource.pan = pAudioSource.pan;
				pNewAudioSource.panLevel = pAudioSource.panLevel;
				pNewAudioSource.pitch = pAudioSource.pitch;
				pNewAudioSource.playOnAwake = pAudioSource.playOnAwake;
				pNewAudioSource.priority = pAudioSource.priority;
				pNewAudioSource.rolloffMode = pAudioSource.rolloffMode;
				pNewAudioSource.spread = pAudioSource.spread;
				// The copy starts from the clip's beginning, not from the shared source's current
				// time, as the pool holds it for the whole clip length.
				pNewAudioSource.time = 0f;
				pNewAudioSource.timeSamples = 0;
				pNewAudioSource.velocityUpdateMode = pAudioSource.velocityUpdateMode;
				pNewAudioSource.volume = pAudioSource.volume;
				pPlayAudioSource = pNewAudioSource;
			}
		
			pAddSound = new CAddSound();
			pAddSound.strKey = strKey;
			pAddSound.pAudioSource = pPlayAudioSource;
			
			m_lstAddSound.Add(pAddSound);	
		}
		
		//바쁨 상태로 전환
		pAddSound.pAudioSource.gameObject.SetActive(true);
		pAddSound.pAudioSource.Play();
		
		pAddSound.fStartTime = Time.time;
		pAddSound.bUse = true;
	}

	public void Play(string strKey, bool bContinue = false) 
	{	
		if(strKey == null || strKey == "")
		{
			return;	
		}

		m_pSoundControl.Play(strKey, bContinue);
	}
	
	public void PlayMotionSound(int iIndex, string strMotion, bool bContinue = false, float fDelay = 0f) 
	{
		if(strMotion == null || strMotion == "")
		{
			return;	
		}
		
		// Maps the index and motion name to a sound name through the control. Nothing plays if no
		// name is found.
		string strSoundName = m_pSoundControl.GetMotionSound(iIndex, strMotion);
		
		if(strSoundName == null || strSoundName == "")
		{
			return;	
		}

		//딜레이될 사운드인가
		if(fDelay != 0f)
		{
			// A nonzero delay uses the delayed overload, and bContinue is then ignored.
			m_pSoundControl.Play(strSoundName, fDelay);	
		}
		else
		{
			m_pSoundControl.Play(strSoundName, bContinue);
		}
	}

	public void PlayMotionSoundAtState(int iIndex, CAnimatorController.e_State eState, bool bContinue = false) 
	{
		if(eState == CAnimatorController.e_State.None)
		{
			return;	
		}

		
		string strMotion = string.Empty;
		// Indexes 1 and 2 use one state-to-motion table, and every other index uses the second. A
		// state missing from a table leaves the motion empty, and nothing plays if the lookup then
		// finds no sound name.
		switch(iIndex)
		{		
			case 1:
			case 2:
				{
					switch(eState)
					{
						case CAnimatorController.e_State.AttackReady:
							strMotion = "조준";
							break;
						case CAnimatorController.e_State.AttackShoot:
							strMotion = "발사";
							break;
						
						case CAnimatorController.e_State.Attack:
							strMotion = "공격";
							break;
						
						case CAnimatorController.e_State.Walk:
							strMotion = "걷기";
							break;
						
						case CAnimatorController.e_State.Run:
							strMotion = "달리기";
							break;
						
						case CAnimatorController.e_State.Roll:
							strMotion = "회피";
							break;
						
						case CAnimatorController.e_State.Hit:
							strMotion = "피격";
							break;
						
						case CAnimatorController.e_State.Die:
							strMotion = "사망";
							break;
					}
				}
				break;
			default:
				{
					switch(eState)
					{
						case CAnimatorController.e_State.Attack:
							strMotion = "공격1";
							break;
						
						case CAnimatorController.e_State.Die:
							strMotion = "사망";
							break;
						
						case CAnimatorController.e_State.Hit:
							strMotion = "피격";
							break;
						
						case CAnimatorController.e_State.Walk:
							strMotion = "걷기";
							break;
						
						case CAnimatorController.e_State.mon_standing_108:
							strMotion = "기상";
							break;
						
						case CAnimatorController.e_State.mon_crying:
							strMotion = "소환";
							break;
						
						case CAnimatorController.e_State.mon_bounce_108:
							strMotion = "충돌";
							break;
						
						case CAnimatorController.e_State.mon_jump_start:
							strMotion = "점프시작";
							break;
						
						case CAnimatorController.e_State.mon_jump_end:
							strMotion = "점프시작";
							break;
					}
				}
				break;
		}
		

		string strSoundName = m_pSoundControl.GetMotionSound(iIndex, strMotion);
		
		if(strSoundName == null || strSoundName == "")
		{
			return;	
		}
		
		m_pSoundControl.Play(strSoundName, bContinue);
	}
	
	//로비 사운드 재생
	public void PlayBGM(string strKey)
	{
		if(strKey == null || strKey == "")
		{
			return;	
		}

		m_pSoundControl.PlayBGM(strKey);
	}
	
	/// <summary>
	/// Delayed variant of Play. The delay is passed to the control unchanged.
	/// </summary>
	public void Play(string strKey, float fDelay) 
	{
		if(strKey == null || strKey == "")
		{
			return;	
		}	
		
		m_pSoundControl.Play(strKey, fDelay);
	}
	
	public void Pause(string strKey) 
	{
		if(strKey == null || strKey == "")
		{
			return;	
		}
		
		m_pSoundControl.Pause(strKey);
	}
	
	public void Stop(string strKey) 
	{
		if(strKey == null || strKey == "")
		{
			return;	
		}
		
		m_pSoundControl.Stop(strKey);
	}
	
	public void StopMotionSound(int iIndex, string strMotion) 
	{
		if(strMotion == null || strMotion == "")
		{
			return;	
		}
		
		string strSoundName = m_pSoundControl.GetMotionSound(iIndex, strMotion);
		
		if(strSoundName == null || strSoundName == "")
		{
			return;	
		}
		
		m_pSoundControl.Stop(strSoundName);
	}
	
	public void StopLastBGM()
	{
		m_pSoundControl.StopLastBGM();
	}
	
	public void StopLastFan()
	{
		m_pSoundControl.StopLastFan();
	}
	
	//파일 짧다
	public void PlayOneShot(string strKey)
	{
		if(strKey == null || strKey == "")
		{
			return;	
		}	
		
		m_pSoundControl.PlayOneShot(strKey);
	}

	public void PlayClipAtPoint(string strKey, Vector3 position)
	{
		if(strKey == null || strKey == "")
		{
			return;	
		}		
		
		m_pSoundControl.PlayClipAtPoint(strKey, position);		
	}

	public void PlayClipAtPoint(string strKey, Vector3 position, float volume)
	{
		if(strKey == null || strKey == "")
		{
			return;	
		}
		
		m_pSoundControl.PlayClipAtPoint(strKey, position, volume);
	}

	public void SoundMute(bool bValue) 
	{
		m_pSoundControl.SoundMute(bValue);
	}

	public void BGMVolume(float fValue) 
	{
		m_pSoundControl.BGMVolume(fValue);
	}

	public void FXVolume(float fValue) 
	{
		m_pSoundControl.FXVolume(fValue);
	}

	public void BroadCastMute(bool bValue) 
	{
		m_pSoundControl.BroadCastMute(bValue);
	}

	public void StopCheerAll()
	{
		m_pSoundControl.StopCheerAll();
	}
}

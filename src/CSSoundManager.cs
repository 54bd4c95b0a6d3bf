/*
 * Keeps one persistent sound manager that caches sound sources in three maps (background,
 * interface and voice), each keyed by the name used to play it, and applies the stored mute flags
 * and volumes to them. Play calls create a CSSoundSource on first use, parent its object under the
 * manager, reapply settings and play; later calls reuse the cached source. Settings are loaded
 * from PlayerPrefsInfo by OnInitialize and changed live by the OnUpdateMute and OnUpdateVolume
 * methods. OnUpdateSave writes them back, and OnUpdateCancel reverts and reapplies them. Voice
 * sources follow the interface flag and volume, and effect settings are forwarded to
 * CSSoundController rather than held in a map.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSSoundManager : TSingleton<CSSoundManager>
{
	// Sound table keys for OnPlaySoundUI.
	public static class eSoundType
	{
		public const string INVENTORY = "10001", INVENTORY2 = "10002", RECRUIT = "10003";
	}

	/// <summary>
	/// These defaults (unmuted, full volume) hold only until OnInitialize copies the saved values
	/// in.
	/// </summary>
	bool m_IsMuteAll = false;
	bool m_IsMuteBGM = false;
	bool m_IsMuteUI = false;
	bool m_IsMuteEffect = false;
	
	float m_VolumeBGM = 1.0f;
	float m_VolumeUI = 1.0f;
	float m_VolumeEffect = 1.0f;
	
	/// <summary>
	/// Background sources are keyed either by a sound table name (OnPlaySoundBG) or by a full
	/// resource name (OnPlaySoundBGDirectly, OnPlaySoundPrevBG), so the same track reached both
	/// ways can get two entries.
	/// </summary>
	Dictionary<string, CSSoundSource> m_DicSoundBGM = new Dictionary<string, CSSoundSource>();
	
	/// <summary>
	/// The play methods use these two names differently: OnPlaySoundBG records the track it starts
	/// in m_PrevBGM, while OnPlaySoundBGDirectly and OnPlaySoundPrevBG keep the playing track in
	/// m_CurrBGM and move the old one to m_PrevBGM.
	/// </summary>
	string m_PrevBGM = string.Empty;
	string m_CurrBGM = string.Empty;
	
	Dictionary<string, CSSoundSource> m_DicSoundUI = new Dictionary<string, CSSoundSource>();

	/// <summary>
	/// Voice sources have no settings of their own; OnSetDataSoundVoice gives them the interface
	/// mute flag and volume.
	/// </summary>
	Dictionary<string, CSSoundSource> m_DicSoundVoice = new Dictionary<string, CSSoundSource>();

	// [20181012] 유닛그룹별 효과음
	string m_SoundGroupPath = "External/UI/2D/Common/SoundUI/";

	public CSSoundManager() { }

	protected override void Awake()
	{
		// FindObjectsOfType counts this instance too, so a count above one means another manager
		// already exists; the newcomer destroys its whole game object, and the first one stays as
		// the sole instance across scene loads.
		if(FindObjectsOfType(typeof(CSSoundManager)).Length > 1)
		{
			if(CSUtils.IsDebug())
			{
				Debug.Log("Destroy CSSoundManager");	
			}
			
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}

	public bool _IsMuteAll
	{
		get
		{
			return m_IsMuteAll;
		}
	}
	
	public bool _IsMuteBG
	{
		get
		{
			return m_IsMuteBGM;
		}
	}
	
	public bool _IsMuteUI
	{
		get
		{
			return m_IsMuteUI;
		}
	}
	
	public bool _IsMuteEF
	{
		get
		{
			return m_IsMuteEffect;
		}
	}
	
	public float _VolumeBG
	{
		get
		{
			return m_VolumeBGM;
		}
	}
	
	public float _VolumeUI
	{
		get
		{
			return m_VolumeUI;
		}
	}
	
	public float _VolumeEF
	{
		get
		{
			return m_VolumeEffect;
		}
	}
	
	//==========================================================================
	//	사운드 초기화.
	//==========================================================================
	public void OnInitialize()
	{
		// This only fills the fields; cached sources keep their old settings until something
		// reapplies them, as OnUpdateCancel does.
		m_IsMuteAll = PlayerPrefsInfo.Instance.GetSoundMuteAll();
		m_IsMuteBGM = PlayerPrefsInfo.Instance.GetSoundMuteBGM();
		m_IsMuteUI = PlayerPrefsInfo.Instance.GetSoundMuteUI();
		m_IsMuteEffect = PlayerPrefsInfo.Instance.GetSoundMuteEffect();
		
		m_VolumeBGM = PlayerPrefsInfo.Instance.GetSoundVolumeBGM();
		m_VolumeUI = PlayerPrefsInfo.Instance.GetSoundVolumeUI();
		m_VolumeEffect = PlayerPrefsInfo.Instance.GetSoundVolumeEffect();
	}
	
	public void OnUpdatePauseAll()
	{
		OnUpdatePauseBG();
		OnUpdatePauseUI();
		OnUpdatePauseEffect();
		OnUpdatePauseUIGroup();
		OnUpdatePauseVoice();
	}
	
	public void OnUpdateResumeAll()
	{
		OnUpdateResumeBG();
		OnUpdateResumeUI();
		OnUpdateResumeEffect();
		OnUpdateResumeUIGroup();
		OnUpdateResumeVoice();
	}
	
	public void OnUpdateStopAll()
	{
		OnUpdateStopBG();
		OnUpdateStopUI();
		OnUpdateStopEffect();
		OnUpdateStopUIGroup();
		OnUpdateStopVoice();
	}
	
	/// <summary>
	/// OnUpdateMuteVoice compares with the interface flag, so it must run before OnUpdateMuteUI
	/// stores the new value.
	/// </summary>
	public void OnUpdateMuteAll(bool a_IsMute)
	{
		OnUpdateMuteBG(a_IsMute);
		OnUpdateMuteVoice(a_IsMute);
		OnUpdateMuteUI(a_IsMute);
		OnUpdateMuteEffect(a_IsMute);
		OnUpdateMuteUIGroup(a_IsMute);
	}
	
	/// <summary>
	/// Same order dependency as mute: OnUpdateVolumeVoice runs before OnUpdateVolumeUI stores
	/// the new value.
	/// </summary>
	public void OnUpdateVolumeAll(float a_Volume)
	{
		OnUpdateVolumeBG(a_Volume);
		OnUpdateVolumeVoice(a_Volume);
		OnUpdateVolumeUI(a_Volume);
		OnUpdateVolumeEffect(a_Volume);
		OnUpdateVolumeUIGroup(a_Volume);
	}
	
	public void OnUpdateSave()
	{
		// Only this method persists settings; live changes made through the OnUpdateMute and
		// OnUpdateVolume methods are reverted by OnUpdateCancel unless this runs first.
		PlayerPrefsInfo.Instance.SetSoundMuteAll(m_IsMuteAll);
		PlayerPrefsInfo.Instance.SetSoundMuteBGM(m_IsMuteBGM);
		PlayerPrefsInfo.Instance.SetSoundMuteUI(m_IsMuteUI);
		PlayerPrefsInfo.Instance.SetSoundMuteEffect(m_IsMuteEffect);
		
		PlayerPrefsInfo.Instance.SetSoundVolumeBGM(m_VolumeBGM);
		PlayerPrefsInfo.Instance.SetSoundVolumeUI(m_VolumeUI);
		PlayerPrefsInfo.Instance.SetSoundVolumeEffect(m_VolumeEffect);
	}
	
	public void OnUpdateCancel()
	{
		// To revert, the fields are reloaded and then pushed to every cached source, because
		// OnInitialize alone does not touch sources. The loops only read the maps, so enumerating
		// Keys while calling OnSetDataSound* does not modify them. Effects are not cached here, so
		// their restored settings go straight to CSSoundController.
		OnInitialize();

		foreach(string Key in m_DicSoundBGM.Keys)
		{
			OnSetDataSoundBG(Key);
		}

		foreach(string Key in m_DicSoundUI.Keys)
		{
			OnSetDataSoundUI(Key);
		}

		foreach(string Key in m_DicSoundVoice.Keys)
		{
			OnSetDataSoundVoice(Key);
		}

		CSSoundController.Instance.OnUpdateMuteEffect(m_IsMuteEffect);
		CSSoundController.Instance.OnUpdateEffectVolume(m_VolumeEffect);
	}
	
	//==========================================================================
	//	Prev
	//==========================================================================
	public void OnPlaySoundPrevBG()
	{
		// This swaps back to the previous track: with current A and previous B, A is stopped,
		// m_PrevBGM becomes A and B plays as current, so a second call returns to A.
		string szName = m_PrevBGM;

		if(false == m_DicSoundBGM.ContainsKey(szName))
		{
			CSSoundSource SoundSource = new CSSoundSource();

			if(SoundSource != null)
			{
				// The second argument is the loop flag, as in the other CreateSound calls, so this
				// track always loops.
				GameObject SoundObject = SoundSource.CreateSound(szName, true);
				
				if(null != SoundObject)
				{
					// The sound object is parented under the manager so it lives as long as the
					// manager does. If creation fails, the map is unchanged and the play step
					// below is skipped.
					SoundObject.transform.parent = this.transform;
					m_DicSoundBGM.Add(szName, SoundSource);
				}
			}
		}
		
		if(m_DicSoundBGM.ContainsKey(szName) == true)
		{
			OnSetDataSoundBG(szName);
	
			if(string.IsNullOrEmpty(m_CurrBGM) == false && m_CurrBGM != szName)
			{
				ISound CurrSoundSource = m_DicSoundBGM[m_CurrBGM];
				
				if(CurrSoundSource != null)
				{
					CurrSoundSource.Stop();
				}

				m_PrevBGM = m_CurrBGM;
			}

			ISound SoundSource = m_DicSoundBGM[szName];
			
			if(SoundSource != null)
			{
				SoundSource.Pause();
				SoundSource.Play();
			}
		
			m_CurrBGM = szName;
		}
	}
	
	public void OnPlaySoundBG(string a_Name)
	{
		// A non-positive index means the name has no sound table entry, and nothing is created or
		// played.
		long Index = TSingleton<CSDicDataManager>.Instance.GetSoundIndex(a_Name);
		
		if(0 < Index)
		{
			if(false == m_DicSoundBGM.ContainsKey(a_Name))
			{
				CSSoundSource SoundSource = new CSSoundSource();

				if(SoundSource != null)
				{
					// The source is created from the table index, but the map key is still the
					// name, so later calls find it without creating it again.
					GameObject SoundObject = SoundSource.CreateSound(Index);
					
					if(null != SoundObject)
					{
						SoundObject.transform.parent = this.transform;
						m_DicSoundBGM.Add(a_Name, SoundSource);
					}
				}
			}
			
			if(m_DicSoundBGM.ContainsKey(a_Name) == true)
			{
				OnSetDataSoundBG(a_Name);

				bool bPlaying = false;

				// Here m_PrevBGM holds the track this method last started. A different track is
				// stopped; the same track is only restarted, without the delayed replay below.
				if(string.IsNullOrEmpty(m_PrevBGM) == false)
				{
					if(m_PrevBGM.Equals(a_Name) == false)
					{
						ISound SoundSource = m_DicSoundBGM[m_PrevBGM];
						
						if(SoundSource != null)
						{
							SoundSource.Stop();
						}
					}
					else
					{
						bPlaying = true;
					}
				}

				if(!bPlaying)
				{
					ISound SoundSource = m_DicSoundBGM[a_Name];
					
					if(SoundSource != null)
					{
						m_PrevBGM = a_Name;
						SoundSource.Play();
						// Cancelling all tweens on the manager's object drops a delayed replay
						// scheduled by an earlier call, so only the latest request's restart runs
						// 0.1 seconds later.
						LeanTween.cancel(this.gameObject);

						LeanTween.delayedCall(this.gameObject, .1f, () =>
						{
							SoundSource.Pause();
							SoundSource.Play();
						});
					}
				}
				else
				{
					ISound SoundSource = m_DicSoundBGM[a_Name];
					
					if(SoundSource != null)
					{
						SoundSource.Pause();
						SoundSource.Play();
					}
				}
			}
		}
	}

	public void OnPlaySoundBGDirectly(string a_FullName)
	{
		if(CSUtils.IsDebug())
		{
			Debug.Log("Prev :" + m_PrevBGM + " Current :" + a_FullName);
		}

		// Create
		if(false == m_DicSoundBGM.ContainsKey(a_FullName))
		{
			CSSoundSource SoundSource = new CSSoundSource();

			if(SoundSource != null)
			{
				GameObject SoundObject = SoundSource.CreateSound(a_FullName, true);
				
				if(null != SoundObject)
				{
					SoundObject.transform.parent = this.transform;
					m_DicSoundBGM.Add(a_FullName, SoundSource);
				}
			}
		}
		
		// Set & Play
		if(m_DicSoundBGM.ContainsKey(a_FullName) == true)
		{
			OnSetDataSoundBG(a_FullName);
	
			// The current track is stopped only when a different one is requested, and it is
			// remembered in m_PrevBGM for OnPlaySoundPrevBG.
			if(string.IsNullOrEmpty(m_CurrBGM) == false && m_CurrBGM != a_FullName)
			{
				ISound CurrSoundSource = m_DicSoundBGM[m_CurrBGM];
				
				if(CurrSoundSource != null)
				{
					CurrSoundSource.Stop();
				}

				m_PrevBGM = m_CurrBGM;
			}

			// Requesting the track that is already current does nothing further, so a repeated
			// call neither restarts nor re-pauses it.
			if(m_CurrBGM != a_FullName)
			{
				ISound SoundSource = m_DicSoundBGM[a_FullName];

				if(SoundSource != null)
				{
					// The track is held paused now and started by the delayed call 0.1 seconds
					// later. The cancel drops any earlier pending start, so two quick requests do
					// not both end up playing.
					SoundSource.Pause();
					LeanTween.cancel(this.gameObject);
					LeanTween.delayedCall(this.gameObject, .1f, () =>
					{
						SoundSource.Pause();
						SoundSource.Play();
					});
				}
	
				m_CurrBGM = a_FullName;
			}
		}
	}
	
	public void OnStopSoundBG(string a_Name)
	{
		if(m_DicSoundBGM.ContainsKey(a_Name) == true)
		{
			ISound SoundSource = m_DicSoundBGM[a_Name];
			
			if(SoundSource != null)
			{
				// m_PrevBGM is cleared whatever name is stopped, which also makes the next
				// OnPlaySoundBG start its track afresh; m_CurrBGM is cleared only when it names
				// this track.
				m_PrevBGM = string.Empty;
				if(m_CurrBGM == a_Name)
				{
					m_CurrBGM = string.Empty;
				}
				SoundSource.Stop();
			}
		}
	}
	
	public void OnDestroySoundBG(string a_Name)
	{
		if(m_DicSoundBGM.ContainsKey(a_Name) == true)
		{
			if(m_DicSoundBGM[a_Name] != null)
			{
				// After the source is destroyed, the key is removed and matching current or
				// previous names are cleared, so later indexer lookups by those names do not hit a
				// missing key.
				m_DicSoundBGM[a_Name].DestroySound();
			}
			
			m_DicSoundBGM.Remove(a_Name);

			if(m_CurrBGM == a_Name)
			{
				m_CurrBGM = string.Empty;
			}

			if(m_PrevBGM == a_Name)
			{
				m_PrevBGM = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Pushes the stored background flag and volume to one cached source; each play method calls it
	/// before playing so a new or stale source picks up the current settings.
	/// </summary>
	public void OnSetDataSoundBG(string a_Name)
	{
		if(m_DicSoundBGM.ContainsKey(a_Name) == true)
		{
			ISound SoundSource = m_DicSoundBGM[a_Name];
			
			if(SoundSource != null)
			{
				SoundSource.Mute(m_IsMuteBGM);
				SoundSource.Volume(m_VolumeBGM);
			}
		}
	}
	
	public void OnUpdatePauseBG()
	{
		// The pause, resume and stop passes touch every cached source, including ones not playing,
		// and change no fields.
		foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundBGM)
		{
			ISound SoundSource = Pair.Value;
			
			if(SoundSource != null)
			{
				SoundSource.Pause();
			}
		}
	}
	
	public void OnUpdateResumeBG()
	{
		foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundBGM)
		{
			ISound SoundSource = Pair.Value;
			
			if(SoundSource != null)
			{
				SoundSource.Resume();
			}
		}
	}
	
	public void OnUpdateStopBG()
	{
		foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundBGM)
		{
			ISound SoundSource = Pair.Value;
			
			if(SoundSource != null)
			{
				SoundSource.Stop();
			}
		}
	}
	
	public void OnUpdateMuteBG(bool a_IsMute)
	{
		// This acts only on a real change; sources created later get the flag through
		// OnSetDataSoundBG instead.
		if(m_IsMuteBGM != a_IsMute)
		{
			m_IsMuteBGM = a_IsMute;
			
			foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundBGM)
			{
				ISound SoundSource = Pair.Value;
				
				if(SoundSource != null)
				{
					SoundSource.Mute(a_IsMute);
				}
			}
		}
	}
	
	public void OnUpdateVolumeBG(float a_Volume)
	{
		// Floats are compared exactly, so any difference, however small, is stored and applied to
		// every source.
		if(m_VolumeBGM != a_Volume)
		{
			m_VolumeBGM = a_Volume;
			
			foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundBGM)
			{
				ISound SoundSource = Pair.Value;
				
				if(SoundSource != null)
				{
					SoundSource.Volume(a_Volume);
				}
			}
		}
	}

	public void OnDestroyAllSoundBGM_ExceptPlaying()
	{
		// Keys are gathered first and removed after the loop, because removing from a Dictionary
		// while enumerating it throws. Only the entry named by m_CurrBGM survives; a track started
		// by OnPlaySoundBG is recorded in m_PrevBGM, so it is destroyed unless it is also current.
		List<string> keyList = new List<string>();
		foreach(KeyValuePair<string, CSSoundSource> pair in m_DicSoundBGM)
		{
			if (	pair.Key == m_CurrBGM ) continue;

			CSSoundSource source = pair.Value;
			if (source != null)
				source.DestroySound();
			
			keyList.Add( pair.Key );
		}

		foreach(string k in keyList)
		{
			m_DicSoundBGM.Remove( k );
			// Clearing a removed m_PrevBGM keeps later lookups by that name from failing.
			if(m_PrevBGM == k)
			{
				m_PrevBGM = string.Empty;
			}
		}
	}
	//==========================================================================
	//	UI
	//==========================================================================
	
	public void OnPlaySoundClip(AudioClip clip, bool a_IsLoop = false)
	{
		// Sources are cached by clip.name, so a different clip with the same name reuses the first
		// source, and a_IsLoop only matters when the source is first created.
		if(clip == null)
		{
			return;	
		}
		
		if(false == m_DicSoundUI.ContainsKey(clip.name))
		{
			CSSoundSource SoundSource = new CSSoundSource();

			if(SoundSource != null)
			{
				GameObject SoundObject = SoundSource.CreateSound(clip, a_IsLoop);
				
				if(null != SoundObject)
				{
					SoundObject.transform.parent = this.transform;
					m_DicSoundUI.Add(clip.name, SoundSource);
				}
			}
		}
		
		if(m_DicSoundUI.ContainsKey(clip.name) == true)
		{
			OnSetDataSoundUI(clip.name);
			
			ISound SoundSource = m_DicSoundUI[clip.name];
			
			if(SoundSource != null)
			{
				SoundSource.Play();
			}
		}
	}

	public void OnPlaySoundUIDirection(string a_FullName, bool a_IsLoop = false)
	{
		// A cached source keeps the loop setting it was created with; a_IsLoop is ignored on later
		// calls.
		if(false == m_DicSoundUI.ContainsKey(a_FullName))
		{
			CSSoundSource SoundSource = new CSSoundSource();

			if(SoundSource != null)
			{
				GameObject SoundObject = SoundSource.CreateSound(a_FullName, a_IsLoop);
				
				if(null != SoundObject)
				{
					SoundObject.transform.parent = this.transform;
					m_DicSoundUI.Add(a_FullName, SoundSource);
				}
			}
		}
		
		if(m_DicSoundUI.ContainsKey(a_FullName) == true)
		{
			OnSetDataSoundUI(a_FullName);
			
			ISound SoundSource = m_DicSoundUI[a_FullName];
			
			if(SoundSource != null)
			{
				SoundSource.Play();
			}
		}
	}

	public void OnPlaySoundUI(string a_Name)
	{
		if(a_Name == "UI_CitySelect_Village_01")
		{
			Debug.Log("UI_CitySelect_Village_01");
		}
				
		long Index = TSingleton<CSDicDataManager>.Instance.GetSoundIndex(a_Name);
		
		// This uses the same table lookup as OnPlaySoundBG, so unknown names play nothing. Unlike
		// the background methods, Play is called directly and no other interface sound is stopped.
		if(0 < Index)
		{
			if(false == m_DicSoundUI.ContainsKey(a_Name))
			{
				CSSoundSource SoundSource = new CSSoundSource();

				if(SoundSource != null)
				{
					GameObject SoundObject = SoundSource.CreateSound(Index);
					
					
					if(null != SoundObject)
					{
						SoundObject.transform.parent = this.transform;
						m_DicSoundUI.Add(a_Name, SoundSource);
					}
				}
			}
			
			if(m_DicSoundUI.ContainsKey(a_Name) == true)
			{
				OnSetDataSoundUI(a_Name);
				
				ISound SoundSource = m_DicSoundUI[a_Name];
				
				if(SoundSource != null)
				{
					SoundSource.Play();
				}
			}
		}
	}
	
	public void OnStopSoundUI(string a_Name)
	{
		if(m_DicSoundUI.ContainsKey(a_Name) == true)
		{
			ISound SoundSource = m_DicSoundUI[a_Name];
			
			if(SoundSource != null)
			{
				SoundSource.Stop();
			}
		}
	}
	
	/// <summary>
	/// Destroys the sound and removes its map entry, like the background and voice versions.
	/// </summary>
	public void OnDestroySoundUI(string a_Name)
	{
		if(m_DicSoundUI.ContainsKey(a_Name) == true)
		{
			if(m_DicSoundUI[a_Name] != null)
			{
				m_DicSoundUI[a_Name].DestroySound();
			}
			
			m_DicSoundUI.Remove(a_Name);
		}
	}
	
	public void OnSetDataSoundUI(string a_Name)
	{
		if(m_DicSoundUI.ContainsKey(a_Name) == true)
		{
			ISound SoundSource = m_DicSoundUI[a_Name];
			
			if(SoundSource != null)
			{
				SoundSource.Mute(m_IsMuteUI);
				SoundSource.Volume(m_VolumeUI);
			}
		}
	}
	
	public void OnUpdatePauseUI()
	{
		foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundUI)
		{
			ISound SoundSource = Pair.Value;
			
			if(SoundSource != null)
			{
				SoundSource.Pause();
			}
		}
	}
	
	public void OnUpdateResumeUI()
	{
		foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundUI)
		{
			ISound SoundSource = Pair.Value;
			
			if(SoundSource != null)
			{
				SoundSource.Resume();
			}
		}
	}
	
	public void OnUpdateStopUI()
	{
		foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundUI)
		{
			ISound SoundSource = Pair.Value;
			
			if(SoundSource != null)
			{
				SoundSource.Stop();
			}
		}
	}
	
	public void OnUpdateMuteUI(bool a_IsMute)
	{
		if(m_IsMuteUI != a_IsMute)
		{
			m_IsMuteUI = a_IsMute;
			
			foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundUI)
			{
				ISound SoundSource = Pair.Value;
				
				if(SoundSource != null)
				{
					SoundSource.Mute(a_IsMute);
				}
			}
		}
	}
	
	public void OnUpdateVolumeUI(float a_Volume)
	{
		if(m_VolumeUI != a_Volume)
		{
			m_VolumeUI = a_Volume;
			
			foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundUI)
			{
				ISound SoundSource = Pair.Value;
				
				if(SoundSource != null)
				{
					SoundSource.Volume(a_Volume);
				}
			}
		}
	}

	public CSSoundSource OnPlaySoundVoiceDirectly(string a_FullName, bool a_IsLoop = false)
	{
		// If creation yields no object, the new unregistered source is still returned and nothing
		// plays; otherwise the cached source is returned after Play, so callers can stop or
		// inspect it.
		CSSoundSource SoundSource = null;
		if(false == m_DicSoundVoice.ContainsKey(a_FullName))
		{
			SoundSource = new CSSoundSource();

			if(SoundSource != null)
			{
				GameObject SoundObject = SoundSource.CreateSound(a_FullName, a_IsLoop);
				
				if(null != SoundObject)
				{
					SoundObject.transform.parent = this.transform;
					m_DicSoundVoice.Add(a_FullName, SoundSource);
				}
			}
		}
		
		if(m_DicSoundVoice.ContainsKey(a_FullName) == true)
		{
			OnSetDataSoundVoice(a_FullName);
			SoundSource = m_DicSoundVoice[a_FullName];
			if(SoundSource != null)
			{
				SoundSource.Play();
			}
		}

		return SoundSource;
	}

	public void OnStopSoundVoice(string a_Name)
	{
		if(m_DicSoundVoice.ContainsKey(a_Name) == true)
		{
			ISound SoundSource = m_DicSoundVoice[a_Name];

			if(SoundSource != null)
			{
				SoundSource.Stop();
			}
		}
	}

	public void OnDestroySoundVoice(string a_Name)
	{
		if(m_DicSoundVoice.ContainsKey(a_Name) == true)
		{
			if(m_DicSoundVoice[a_Name] != null)
			{
				m_DicSoundVoice[a_Name].DestroySound();
			}
			
			m_DicSoundVoice.Remove(a_Name);
		}
	}

	public void OnSetDataSoundVoice(string a_Name)
	{
		if(m_DicSoundVoice.ContainsKey(a_Name) == true)
		{
			ISound SoundSource = m_DicSoundVoice[a_Name];
			
			if(SoundSource != null)
			{
				// Voices take the interface flag and volume rather than fields of their own.
				SoundSource.Mute(m_IsMuteUI);
				SoundSource.Volume(m_VolumeUI);
			}
		}
	}

	public void OnUpdatePauseVoice()
	{
		foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundVoice)
		{
			ISound SoundSource = Pair.Value;
			
			if(SoundSource != null)
			{
				SoundSource.Pause();
			}
		}
	}
	
	public void OnUpdateResumeVoice()
	{
		foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundVoice)
		{
			ISound SoundSource = Pair.Value;
			
			if(SoundSource != null)
			{
				SoundSource.Resume();
			}
		}
	}
	
	public void OnUpdateStopVoice()
	{
		foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundVoice)
		{
			ISound SoundSource = Pair.Value;
			
			if(SoundSource != null)
			{
				SoundSource.Stop();
			}
		}
	}
	
	public void OnUpdateMuteVoice(bool a_IsMute)
	{
		// This never writes m_IsMuteUI; voices played later still take the stored interface flag
		// through OnSetDataSoundVoice.
		if(m_IsMuteUI != a_IsMute)
		{
			foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundVoice)
			{
				ISound SoundSource = Pair.Value;
				
				if(SoundSource != null)
				{
					SoundSource.Mute(a_IsMute);
				}
			}
		}
	}
	
	public void OnUpdateVolumeVoice(float a_Volume)
	{
		// As in the mute version, m_VolumeUI is read but a_Volume is not stored.
		if(m_VolumeUI != a_Volume)
		{
			foreach(KeyValuePair<string, CSSoundSource> Pair in m_DicSoundVoice)
			{
				ISound SoundSource = Pair.Value;
				
				if(SoundSource != null)
				{
					SoundSource.Volume(a_Volume);
				}
			}
		}
	}


	public void OnPlaySoundUIGroup(string a_Name, int group = 0)
	{
		// A prefab is loaded from the group path plus the name, and a new object is instantiated
		// on every call. It goes into no map, so the pause, resume, stop, mute and volume passes
		// over the maps never reach it, and it gets the interface settings only once, here.
		string path = m_SoundGroupPath + a_Name;
		
		GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>( path );
		if ( null != go )
		{
			CSSoundGroupController soundGroupctrl = go.GetComponent<CSSoundGroupController>();
			if ( soundGroupctrl != null )
			{
				soundGroupctrl.OnUpdateMute(m_IsMuteUI);
				soundGroupctrl.OnUpdateVolume(m_VolumeUI);		
			}
			
		}
	}
	public void OnUpdatePauseUIGroup()
	{
	}

	public void OnUpdateResumeUIGroup()
	{
	}
	
	public void OnUpdateStopUIGroup()
	{
	}
	
	public void OnUpdateMuteUIGroup(bool a_IsMute)
	{	
	}
	
	public void OnUpdateVolumeUIGroup(float a_Volume)
	{
	}
	
	//==========================================================================
	//	Effect
	//==========================================================================
	
	public void OnUpdatePauseEffect()
	{
		
	}
	
	public void OnUpdateResumeEffect()
	{
		
	}
	
	public void OnUpdateStopEffect()
	{
		
	}
	
	public void OnUpdateMuteEffect(bool a_IsMute)
	{
		// Effect sources live elsewhere; this manager keeps the value for saving and forwards only
		// actual changes to CSSoundController.
		if(m_IsMuteEffect != a_IsMute)
		{
			m_IsMuteEffect = a_IsMute;
			CSSoundController.Instance.OnUpdateMuteEffect(a_IsMute);
		}
	}

	public void OnUpdateVolumeEffect(float a_Volume)
	{
		if(m_VolumeEffect != a_Volume)
		{
			m_VolumeEffect = a_Volume;
			CSSoundController.Instance.OnUpdateEffectVolume(a_Volume);
		}
	}
	
	//==========================================================================
	//		Delegate
	//==========================================================================
	public void EventCallSoundUI(List<EventDelegate> a_List, string a_Name)
	{
		// The delegate targets OnPlaySoundUI by its name string, so renaming that method is not
		// caught by the compiler; its one parameter slot is filled with a_Name.
		EventDelegate Delegate = new EventDelegate(this, "OnPlaySoundUI");
		Delegate.parameters[0] = new EventDelegate.Parameter();
		Delegate.parameters[0].value = a_Name;
		
		// Any entry the list reports as equal is removed before adding, so repeated calls do not
		// leave a second matching entry.
		if(a_List.Contains(Delegate))
		{
			a_List.Remove(Delegate);
		}
		
		EventDelegate.Add(a_List, Delegate);
	} 
}

using UnityEngine;
using System.Collections.Generic;

// 게임에서 사용하는 사운드를 관리하는 컨트롤러 입니다. (배경음, 클릭음 등)
public class CSSoundController : MonoBehaviour
{
	private static CSSoundController instance;
	
	private bool m_IsMuteEffect = false;
	private float m_VolumeEffect = 1.0f;
	
	private List<AudioSource> m_EffectList = new List<AudioSource>();
	
	public static CSSoundController Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = GameObject.Find("SoundController");
				instance = go.GetComponent( typeof(CSSoundController ) ) as CSSoundController;
			}

			return instance;
		}
	}
	
	public void OnApplicationQuit()
	{
		if ( instance != null )
		{
			instance = null;
			GameObject go = GameObject.Find("SoundController");
			Destroy( go );
		}
	}
	
	public void Init()
	{
		DontDestroyOnLoad( this );
		
		m_IsMuteEffect = PlayerPrefsInfo.Instance.GetSoundMuteEffect();
		m_VolumeEffect = PlayerPrefsInfo.Instance.GetSoundVolumeEffect();
	}
	
	public void DeleteAudioSource( GameObject go, float delay = 0 )
	{
		if( go != null )
		{
			AudioSource source = go.GetComponent( typeof( AudioSource ) ) as AudioSource;
			if( source != null )
			{
				iTween.Stop( go );
				Destroy( source, delay );
				
				if(go.name == "One shot audio")
				{
					Destroy( go, delay + 0.2f );
				}
			}
		}
	}

	public void DeleteOnlyAudioSource( GameObject go, AudioSource source, float delay)
	{
		if( go != null && source != null)
		{
			Destroy( source, delay );
		}
	}
	
	// 사운드, 노래가 Loop여야 하고 리소스가 로컬에서 읽어져서 사용되어질때 사용한다.
	public AudioSource  AddAudioSource( GameObject go, string audioPath, bool IsLoop = false )
	{
		return AddAudioSourceSub( go, audioPath, IsLoop, true, false);
	}

	private AudioSource AddAudioSourceSub( GameObject go, string audioPath, bool IsLoop, bool IsEffect, bool isSecondPath )
	{
		if(go == null)
		{
			go = new GameObject("One shot audio");
		}
		// 오디오를 찾는다.
		AudioClip theClip = TSingleton<ResourceMgr>.Instance.OnLoad<AudioClip>( audioPath );
		
		if( theClip == null )
		{
			#if UNITY_EDITOR || UNITY_STANDALONE_WIN
			Debug.Log ( "Effect Sound Null!! File Path:" + audioPath );
			#endif
			return null;
		}

		AudioSource source = go.GetComponent<AudioSource>();
		if( source == null )
		{
			source = go.AddComponent( typeof( AudioSource ) ) as AudioSource;
		}

		source.clip = theClip;
		source.playOnAwake = false;

		float soundVolume = PlayerPrefsInfo.Instance.GetSoundVolumeEffect();

		if( !IsLoop )
		{
			if(go.name == "Main Camera")
			{
				DeleteOnlyAudioSource( go, source, source.clip.length );
			}
			else 
			{
				DeleteAudioSource( go, source.clip.length );
			}
		}
		
		source.loop = IsLoop;
		source.volume = soundVolume;
		source.mute = m_IsMuteEffect;
		source.Play();
		
		m_EffectList.Add(source);	
		return source;
	}
	
	// 클릭 사운드등 바로 재생해야 되는 음원들을 처리할때 사용합니다.
	public AudioSource  AddAudioSource( GameObject go )
	{
		// 오디오를 찾는다.
		AudioSource source = go.AddComponent( typeof( AudioSource ) ) as AudioSource;
		
		if( source != null )
		{
			source.volume = m_VolumeEffect;
			source.mute = m_IsMuteEffect;
		}

		return source;
	}
	
	public void UpdateSoundVolume( GameObject go )
	{
		Component[] sources = go.GetComponentsInChildren( typeof( AudioSource ) );
		foreach( AudioSource source in sources )
		{
			source.mute = m_IsMuteEffect;
			source.volume = m_VolumeEffect;
		}
	}
	
	public void OnUpdateEffectVolume( float volume )
	{
		if( m_VolumeEffect != volume )
		{
			m_VolumeEffect = volume;

			for( int i = 0; i < m_EffectList.Count; ++i )
			{
				if( m_EffectList[ i ] != null )
				{
					m_EffectList[ i ].volume = volume;
				}
			}
		}
	}

	public void OnUpdateMuteEffect( bool mute )
	{
		if( m_IsMuteEffect != mute )
		{
			m_IsMuteEffect = mute;

			for( int i = 0; i < m_EffectList.Count; ++i )
			{
				if( m_EffectList[ i ] != null )
				{
					m_EffectList[ i ].mute = mute;
				}
			}
		}
	}

	public void Update()
	{
		for( int i = 0; i < m_EffectList.Count; ++i )
		{
			if( m_EffectList[ i ] == null )
			{
				m_EffectList.RemoveAt( i );
			}
		}
	}
}

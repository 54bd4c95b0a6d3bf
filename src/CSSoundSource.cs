/*
 * Wraps a single AudioSource that lives on its own GameObject. One of the three CreateSound
 * overloads must run first: each resolves a clip (from a CSV row, a resource path or a copy of a
 * given clip) and builds the GameObject and AudioSource only if they don't exist yet. Until then,
 * Play, Stop, Volume and the other controls do nothing, because each checks m_Audio for null.
 * DestroySound stops playback and releases the GameObject and any copied clip, returning the
 * object to its empty state.
 */
using UnityEngine;

//! AudioSource 변수들을 담고 있는 클래스.
public class CSSoundSource : ISound
{
    protected GameObject     m_SoundGO    = null;
    protected AudioSource    m_Audio      = null;
    /// <summary>
    /// Set only by the AudioClip overload of CreateSound; this class owns the copy and DestroySound
    /// destroys it.
    /// </summary>
    private AudioClip        m_ClipCopy   = null;


    //! Play().
    public void Play()
    {
        if ( m_Audio != null )
		{
            m_Audio.Play();
        }
    }

    //! Stop().
    public void Stop()
    {
        if ( m_Audio != null )
		{
            m_Audio.Stop();
        }
    }

    //! Pause().
    public void Pause()
    {
        if ( m_Audio != null )
		{
            m_Audio.Pause();
        }
    }

    //! Resume().
    public void Resume()
    {
        if ( m_Audio != null )
		{
            m_Audio.UnPause();
        }
    }

    //! Loop().
    public void Loop(bool a_IsLoop)
    {
        if ( m_Audio != null )
		{
            m_Audio.loop = a_IsLoop;
        }
    }

    //! Mute().
    public void Mute(bool a_IsMute)
    {
        if ( m_Audio != null )
		{
            m_Audio.mute = a_IsMute;
        }
    }

    //! Volume().
    public void Volume(float a_Volume)
    {
        if ( m_Audio != null )
		{
            m_Audio.volume = a_Volume;
        }
    }

    //! GetTime().
    public float GetTime()
    {
        // -1 is returned when no source or clip exists; otherwise this is the clip's full length
        // in seconds, not the playback position.
        float a_Time = -1.0f;

        if ( m_Audio != null && m_Audio.clip )
        {
            a_Time = m_Audio.clip.length;
        }

        return a_Time;
    }
    

    //! CSoundMgr 클래스가 구현하는 인터페이스.
    //! CreateSound().
    // a_SoundIndex : CDT_SOUND_LIST Data.
    public GameObject CreateSound(long a_SoundIndex)
	{
        // All three values come from the same "Sound" row selected by a_SoundIndex.
        string a_SoundPath = CSVDataParser.Instance.GetCSVData("Sound", "RES_SOUND_PATH", a_SoundIndex);
        string a_SoundName = CSVDataParser.Instance.GetCSVData("Sound", "RES_SOUND_NAME", a_SoundIndex);
        string a_SoundLoop = CSVDataParser.Instance.GetCSVData("Sound", "RES_SOUND_LOOP", a_SoundIndex);

        // Path and name must both be non-empty; the loop column may be empty.
        if ( !string.IsNullOrEmpty(a_SoundPath) && !string.IsNullOrEmpty(a_SoundName) )
        {
            AudioClip a_Clip = null;

            // Path and name are joined with no separator added, so the path value must already end
            // where the name begins.
            a_Clip = TSingleton<ResourceMgr>.Instance.OnInstantiate<AudioClip>(a_SoundPath+a_SoundName);

            if ( a_Clip != null )
            {
                // 사운드 생성.
                if ( m_SoundGO == null )
                {
                    m_SoundGO = new GameObject(a_SoundName);
                }
                // If an AudioSource already exists, it keeps its current clip and loop setting,
                // and the existing GameObject is returned.
                if ( m_SoundGO != null && m_Audio == null )
                {
                    m_Audio = m_SoundGO.AddComponent<AudioSource>();

                    if ( m_Audio != null )
                    {
                        // Only the exact string "0" turns looping off; "1", an empty string or a
                        // missing value all give true.
                        m_Audio.loop = (a_SoundLoop == "0") ? false : true;     // 기본 -> true
                        m_Audio.clip = a_Clip;
                        m_Audio.playOnAwake = false;
                    }
                }
            }
        }
                    
        return m_SoundGO;
    }   // CreateSound() - a_SoundIndex.


    // ! CreateSound().
    // a_FullName : full path + file name.
    // a_IsLoop : sound loop.
    public GameObject CreateSound(string a_FullName, bool a_IsLoop = false)
    {
        if ( !string.IsNullOrEmpty(a_FullName) )
        {
            AudioClip a_Clip = TSingleton<ResourceMgr>.Instance.OnInstantiate<AudioClip>(a_FullName);

            if ( a_Clip != null )
            {
                // 사운드 생성.
                if ( m_SoundGO == null )
                {
                    // The GameObject is named after the full resource path.
                    m_SoundGO = new GameObject(a_FullName);
                }
                if ( m_SoundGO != null && m_Audio == null )
                {
                    m_Audio = m_SoundGO.AddComponent<AudioSource>();

                    if ( m_Audio != null )
                    {
                        m_Audio.loop = a_IsLoop;
                        m_Audio.clip = a_Clip;
                        m_Audio.playOnAwake = false;     
                    }
                }
            }
        }

        return m_SoundGO;
    }   // Create() - a_FullName.

    
    // ! CreateSound().
    // AudioClip 변수를 인자로 받아 클립을 복사하여 사운드 생성.
    public GameObject CreateSound(AudioClip a_Clip, bool a_IsLoop = false)
    {
        if ( a_Clip != null )
        {
            // 클립 복사.
            AudioClip a_Copy = Object.Instantiate(a_Clip) as AudioClip;

            if ( a_Copy != null )
            {
                // 사운드 생성.
                if ( m_SoundGO == null )
                {
                    m_SoundGO = new GameObject(a_Copy.name);
                }
                if ( m_SoundGO != null && m_Audio == null )
                {
                    m_Audio = m_SoundGO.AddComponent<AudioSource>();

                    if ( m_Audio != null )
                    {
                        m_Audio.loop = a_IsLoop;
                        m_Audio.clip = a_Copy;
                        m_Audio.playOnAwake = false;
                        m_ClipCopy = a_Copy;
                    }
                }
                // When an AudioSource already existed, the new copy was never assigned, so it is
                // destroyed here; only the copy stored in m_ClipCopy is kept.
                if ( m_ClipCopy != a_Copy )
                {
                    Object.Destroy(a_Copy);
                }
            }
        }        
        
        return m_SoundGO;
    }   // CreateSound() - AudioClip.

     
    // ! DestroySound().
    // 클래스에서 생성된 변수들 해제.
    public void DestroySound()
    {
        if ( m_Audio != null )
        {
            if ( IsPlaying() )
            {
                m_Audio.Stop();
            }

            // The AudioSource component is destroyed together with its GameObject below; here only
            // the reference is cleared.
            m_Audio = null;
        }
        if ( m_SoundGO != null )
        {
            Object.DestroyImmediate(m_SoundGO);
            m_SoundGO = null;
        }
        // Only a copied clip is destroyed; clips loaded through ResourceMgr are not destroyed
        // here.
        if ( m_ClipCopy != null )
        {
            Object.DestroyImmediate(m_ClipCopy);
            m_ClipCopy = null;
        }
    }   // DestroySound().



    // ! IsPlaying().
    // 현재 AudioSource 클래스 변수가 재생 상태인지 판단.
    public bool IsPlaying()
    {
        // Reports false when no source has been created yet.
        bool a_IsPlaying = false;

        if ( m_Audio != null )
        {
            a_IsPlaying = m_Audio.isPlaying;
        }

        return a_IsPlaying;
    }

}

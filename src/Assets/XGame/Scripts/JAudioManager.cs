/*
 * Keeps a registry of loaded audio clips, each wrapped in a JAudioSource, and routes play, stop,
 * volume and fade requests to them by index, by file name or by TYPE. Create must run before any
 * AddAudio call, because every JAudioSource clones the template GameObject that Create builds.
 * AddAudio only appends to a list, so an index stays valid until Destroy clears everything. A name
 * dictionary maps each file to its newest index. Update must be called every frame so that
 * fade-outs advance.
 */
using System.Collections.Generic;
using UnityEngine;

public class JAudioManager
{
    public enum TYPE
    {
        NONE,
        SOUND,
        MUSIC,
        ALL,
    }
    
    protected JSceneManager m_sceneManagerRef;
	private GameObject m_audioSourcePrefab;

    /// <summary>
    /// Position in this list is the handle that AddAudio returns; entries are never removed one at
    /// a time, so handles stay stable until Destroy.
    /// </summary>
    private List<JAudioSource> m_audioSourceList = new List<JAudioSource>();
    /// <summary>
    /// Maps a resource path to the index of the most recent source created for it; adding the same
    /// file twice leaves the earlier source reachable only by its index.
    /// </summary>
    private Dictionary<string, int> m_audioClipNameDict = new Dictionary<string, int>();
    /// <summary>
    /// Both mute flags only block new Play calls; they do not stop audio that is already playing.
    /// </summary>
    private bool m_bMuteSound;
    private bool m_bMuteMusic;
    
    public JAudioManager(JSceneManager sceneManager)
    {
		m_sceneManagerRef = sceneManager;
    }
    
    ~JAudioManager()
    {
    }

	public void Create()
	{
		// Create AudioSource prefab
		m_audioSourcePrefab = new GameObject("AudioSource");
		// Clones copy this position, so every source plays from where the main camera stood when
		// Create ran.
		m_audioSourcePrefab.transform.position = Camera.main.transform.position;
		m_audioSourcePrefab.AddComponent<AudioSource>();
		m_audioSourcePrefab.GetComponent<AudioSource>().playOnAwake = false;
		m_audioSourcePrefab.GetComponent<AudioSource>().loop = false;
		m_audioSourcePrefab.GetComponent<AudioSource>().volume = 1.0f;
	}
    
    public void Destroy()
    {
		if (m_audioSourcePrefab)
        {
            GameObject.Destroy(m_audioSourcePrefab);
            m_audioSourcePrefab = null;
        }
        
        // Each source destroys its own cloned GameObject before the list is emptied.
        for (int i = 0; i < m_audioSourceList.Count; ++i)
        {
            m_audioSourceList[i].Destroy();
            m_audioSourceList[i] = null;
        }
        m_audioSourceList.Clear();
        
        m_audioClipNameDict.Clear();
    }
    
    public void Update(float deltaTime)
    {
        for (int i = 0; i < m_audioSourceList.Count; ++i)
        {
            m_audioSourceList[i].Update(deltaTime);
        }
    }

    public GameObject GetAudioSourcePrefab()
    {
		return m_audioSourcePrefab; 
	}
	
    public int AddSound(string audioFile, bool bLoop = false)
    {
        return AddAudio(TYPE.SOUND, audioFile, bLoop);
    }

    public int AddMusic(string audioFile, bool bLoop = false)
    {
        return AddAudio(TYPE.MUSIC, audioFile, bLoop);
    }

    /// <summary>
    /// Returns the new index, or -1 when the clip cannot be loaded from Resources; a failed load
    /// adds nothing to the list or the dictionary. With two sources already added, a successful
    /// call returns 2.
    /// </summary>
    public int AddAudio(TYPE type, string audioFile, bool bLoop = false)
	{
		JAudioSource audioSource = new JAudioSource(this);
		if (audioSource.Create(type, audioFile, bLoop))
		{
			int index = m_audioSourceList.Count;
			m_audioSourceList.Add(audioSource);
			m_audioClipNameDict[audioFile] = index;
			return index;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Returning -1 for an unknown name lets the string overloads fall through the range checks of
	/// the index overloads and do nothing.
	/// </summary>
	public int FindAudioIndex(string audioFile)
	{
		int audioIndex;
		if (m_audioClipNameDict.TryGetValue(audioFile, out audioIndex))
		{
			return audioIndex;
		}
		return -1;
	}
	
	public void Play(int audioIndex)
	{
		// Out-of-range indices, including -1 from a failed lookup, are ignored.
		if (audioIndex >= 0 && audioIndex < m_audioSourceList.Count)
        {
            // Neither mute flag ever blocks sources created as NONE or ALL.
            if (m_bMuteSound && m_audioSourceList[audioIndex].Type == TYPE.SOUND)
            {
                return;
            }
            if (m_bMuteMusic && m_audioSourceList[audioIndex].Type == TYPE.MUSIC)
            {
                return;
            }
            m_audioSourceList[audioIndex].Play();
        }		
	}
	
	public void Play(string audioFile)
	{
		Play (FindAudioIndex (audioFile));
	}
	
	public void Stop(int audioIndex)
	{
		if (audioIndex >= 0 && audioIndex < m_audioSourceList.Count)
		{
			m_audioSourceList[audioIndex].Stop();
		}
	}

	public void Stop(string audioFile)
	{
		Stop (FindAudioIndex (audioFile));
	}
	
	/// <summary>
	/// ALL matches every source; any other value matches only sources created with that type.
	/// </summary>
	public void Stop(TYPE type)
	{
		for (int i = 0; i < m_audioSourceList.Count; ++i)
		{
			if (type == TYPE.ALL || type == m_audioSourceList[i].Type)
			{
				m_audioSourceList[i].Stop();	
			}
		}
	}
	
	public void SetVolume(int audioIndex, float volume)
    {
		if (audioIndex >= 0 && audioIndex < m_audioSourceList.Count)
		{
			m_audioSourceList[audioIndex].SetVolume(volume);
		}
    }

	public void SetVolume(string audioFile, float volume)
    {
		SetVolume(FindAudioIndex(audioFile), volume);
    }

	public void SetVolume(TYPE type, float volume)
	{
		for (int i = 0; i < m_audioSourceList.Count; ++i)
		{
			if (type == TYPE.ALL || type == m_audioSourceList[i].Type)
			{
				m_audioSourceList[i].SetVolume(volume);
			}
		}
	}
	
	public void StartFadeOut(int audioIndex, float duration)
    {
		if (audioIndex >= 0 && audioIndex < m_audioSourceList.Count)
		{
			m_audioSourceList[audioIndex].StartFadeOut(duration);
		}
    }

	public void StartFadeOut(string audioFile, float duration)
    {
		StartFadeOut(FindAudioIndex(audioFile), duration);
    }
    
	public void StartFadeOut(TYPE type, float duration)
	{
		for (int i = 0; i < m_audioSourceList.Count; ++i)
		{
			if (type == TYPE.ALL || type == m_audioSourceList[i].Type)
			{
				m_audioSourceList[i].StartFadeOut(duration);
			}
		}
	}
	
    public void MuteSound(bool bMute)
    {
        m_bMuteSound = bMute;
    }

    public void MuteMusic(bool bMute)
    {
        m_bMuteMusic = bMute;
    }
}

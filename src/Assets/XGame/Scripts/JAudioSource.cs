/*
 * Wraps one AudioSource cloned from the manager's template and tracks a STOP/PLAY/FADEOUT state so
 * that volume changes and fade-outs stay consistent. m_volume holds the target volume that each
 * Play restores, while the live AudioSource volume is lowered only during a fade. The manager's
 * per-frame Update call drives the fade.
 */
using UnityEngine;

public class JAudioSource
{
	private enum STATE
	{
	    STOP,
	    PLAY,
	    FADEOUT,
	}
	
	private JAudioManager m_audioManagerRef;
	private GameObject m_audioObject;
	private AudioSource m_audioSource;
	private JAudioManager.TYPE m_type;
	private STATE m_state;
	private float m_stateTime;
	private float m_fadeOutDuration;
	private float m_volume = 1.0f;

    public JAudioSource(JAudioManager audioManager)
    {
		m_audioManagerRef = audioManager;
    }
	
	public JAudioManager.TYPE Type
	{
		get { return m_type; }
	}

    /// <summary>
    /// Returns false without creating a GameObject when Resources.Load yields no AudioClip; the
    /// manager then hands out -1.
    /// </summary>
    public bool Create(JAudioManager.TYPE type, string audioFile, bool bLoop)
    {
		AudioClip audioClip = Resources.Load(audioFile) as AudioClip;
		if (audioClip)
		{
			m_audioObject = (GameObject)GameObject.Instantiate(m_audioManagerRef.GetAudioSourcePrefab());
			m_audioSource = m_audioObject.GetComponent<AudioSource>();
			m_audioSource.clip = audioClip;	
			m_audioSource.loop = bLoop;
			m_volume = m_audioSource.volume;
			m_type = type;
			m_state = STATE.STOP;
			m_stateTime = 0.0f;
			return true;
		}
		return false;		
    }
	
	public void Destroy()
	{
		if (m_audioObject)
		{
			GameObject.Destroy(m_audioObject);
			m_audioObject = null;
		}			
	}
	
	public void Update(float deltaTime) 
	{
		if (m_state == STATE.FADEOUT)
		{
			m_stateTime += deltaTime;
			
			// t climbs from 0 toward 1 over the fade. With a duration of 2 and 0.5 s elapsed, t is
			// 0.25 and the volume sits a quarter of the way from m_volume to 0.
			float t = m_stateTime / m_fadeOutDuration;
			m_audioSource.volume = JTools.InterpolateLinear(m_volume, 0.0f, t);
			if (t >= 1.0f)
			{
				m_audioSource.Stop();
				m_state = STATE.STOP;
			}
		}
	}
	
	public void Play()
	{
        if (m_audioSource)
        {
            // Stopping first restarts the clip from its beginning, and restoring m_volume undoes
            // any volume that an earlier fade lowered.
            m_audioSource.Stop();
            m_audioSource.volume = m_volume;
            m_audioSource.Play();
            m_state = STATE.PLAY;
        }
	}

    public void Stop()
	{
        if (m_audioSource)
        {
            m_audioSource.Stop();
            m_state = STATE.STOP;
        }
	}

    public void SetVolume(float volume)
    {
        if (m_audioSource)
        {
            m_volume = JTools.ClampF(volume, 0.0f, 1.0f);
            
            // While stopped or fading, only the stored target changes; it takes effect at the next
            // Play.
            if (m_state == STATE.PLAY)
            {
                m_audioSource.volume = m_volume;
            }
        }
    }
    
    public void StartFadeOut(float duration)
    {
        // A fade only starts from PLAY, so a repeated call during a fade does not restart it.
        if (m_audioSource && m_state == STATE.PLAY)
        {
            m_fadeOutDuration = duration;
            m_state = STATE.FADEOUT;
            m_stateTime = 0.0f;
        }
    }
}

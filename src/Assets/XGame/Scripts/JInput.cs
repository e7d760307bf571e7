/*
 * Turns the first touch on Android and iOS, or the left mouse button elsewhere, into per-frame
 * touch state: held, started or ended this frame, world position, and tap and double-tap events.
 * Update must be called once per frame. It clears the one-frame flags, samples the device and
 * detects edges against the previous frame. It then records the sample in a 100-entry ring buffer
 * that RetrieveTouchMove reads backwards to measure recent drag movement. Positions pass through
 * Camera.main.ScreenToWorldPoint, and tap distances are compared against a threshold derived from
 * the screen size given to the constructor.
 */
using UnityEngine;

/// <summary>
/// One ring-buffer sample: the local time, whether the touch was held, and the world position
/// recorded that frame.
/// </summary>
public struct JInputTouchInfo
{
	public float time;
	public bool bTouched;
	public Vector2 touchPos;

	public void Reset()
    {
        time = 0;
        bTouched = false;
        touchPos = Vector2.zero;
    }
};

public class JInput 
{
    private const int TOUCHPOS_HISTORY_COUNT = 100;
    private const float TAP_DETECT_TOUCH_DURATION = 0.25f;
    private const float DOUBLETAP_DETECT_GAP_DURATION = 0.35f;
    /// <summary>
    /// ResetTouch multiplies this fraction by the width given to the constructor and squares the
    /// result, so comparisons can use sqrMagnitude.
    /// </summary>
    private const float TAP_DETECT_DISTANCE = 0.1f; // by screen width
    private bool m_bEnabled = true;
	private float m_localTime;
    private Vector2 m_screenSize;
	private bool m_bTouch;
	private bool m_bTouchPrev;
	private bool m_bTouchStarted;
	private bool m_bTouchEnded;
	private float m_touchElapsedTime;
	private Vector2 m_touchPos = Vector2.zero;
    private Vector2 m_touchStartPos = Vector2.zero;
    private Vector2 m_touchEndPos = Vector2.zero;
    private float m_touchStartTime;
    private float m_touchEndTime;
    private bool m_bTapDetected;
    private bool m_bDoubleTapDetected;
    private float m_lastTapTime;
    private Vector2 m_lastTapPos;
    private float m_tapDetectDistanceSq;
    /// <summary>
    /// Slot of the most recently written sample; UpdateTouchHistory advances it before writing.
    /// </summary>
    private int m_touchHistoryIndex;
    private JInputTouchInfo[] m_touchHistory = new JInputTouchInfo[TOUCHPOS_HISTORY_COUNT];
    
    public JInput(Vector2 screenSize)
    {
        m_screenSize = screenSize;
        Reset();
    }

	public bool Touched
	{
		get { return m_bTouch; }
	}

	public float TouchElapsedTime
	{
		get { return m_touchElapsedTime; }
	}

	public Vector2 TouchPos
	{
		get { return m_touchPos; }
	}
    
    public Vector2 TouchStartPos
	{
		get { return m_touchStartPos; }
	}
    
    public Vector2 TouchEndPos
	{
		get { return m_touchEndPos; }
	}

	public bool TapDetected
	{
		get { return m_bTapDetected; }
	}
    
    public bool DoubleTapDetected
	{
		get { return m_bDoubleTapDetected; }
	}
    
    public Vector2 LastTapPos
	{
		get { return m_lastTapPos; }
	}

	public bool TouchStarted
	{
		get { return m_bTouchStarted; }
	}

	public bool TouchEnded
	{
		get { return m_bTouchEnded; }
	}
	
	public void Reset()
    {
        ResetTouch();
    }
    
    public void Update(float deltaTime)
    {
        UpdateTouch(deltaTime);
    }
    
    public void SetEnable(bool bEnabled)
    {
        m_bEnabled = bEnabled;
    }
	
    /// <summary>
    /// Returns the displacement from the oldest to the newest sample of the latest run of touched
    /// samples, even a run that has already ended, counting only samples no older than
    /// timeDuration. The first loop walks back from the newest slot to the latest touched sample;
    /// the second keeps stepping back while samples stay touched and inside the window. Touched x
    /// values 10, 12, 15 inside the window, newest last, give 15 − 10 = 5. The result is zero when
    /// no touched sample is found.
    /// </summary>
    public Vector2 RetrieveTouchMove(float timeDuration)
    {
		float timeStart = m_localTime - timeDuration;
		int indexTouchFirst = -1;
		int indexTouchLast = -1;
		
		int i = m_touchHistoryIndex;
		// The slot after the newest one holds the oldest sample, so stopping there keeps each walk
		// within one lap of the buffer.
		int iEnd = (m_touchHistoryIndex + 1) % TOUCHPOS_HISTORY_COUNT;
		while (i != iEnd)
        {
			if (m_touchHistory[i].bTouched)
			{
				indexTouchFirst = i;
				indexTouchLast = i;
				break;
			}
			
			i--;
			if (i < 0) i = TOUCHPOS_HISTORY_COUNT - 1;
        }
		
		while (i != iEnd)
		{
			if (m_touchHistory[i].bTouched == false || m_touchHistory[i].time < timeStart)
			{
				break;
			}
			
			indexTouchLast = i;
			
			i--;
			if (i < 0) i = TOUCHPOS_HISTORY_COUNT - 1;
		}
		
		if (indexTouchFirst < 0 || indexTouchLast < 0)
        {
			return Vector2.zero;
        }
		
		return m_touchHistory[indexTouchFirst].touchPos - m_touchHistory[indexTouchLast].touchPos;
    }

	private void ResetTouch()
	{
		m_localTime = 0;
        m_bTouch = false;
        m_bTouchPrev = false;
        m_bTouchStarted = false;
        m_bTouchEnded = false;
        m_touchElapsedTime = 0;
        m_touchPos = Vector2.zero;
        m_touchStartPos = Vector2.zero;
        m_touchEndPos = Vector2.zero;
        m_touchStartTime = 0;
        m_touchEndTime = 0;
        m_bTapDetected = false;
        m_bDoubleTapDetected = false;
        m_lastTapTime = 0;
        m_lastTapPos = new Vector2(0, 0);
        m_touchHistoryIndex = 0;
        
        for (int i = 0; i < TOUCHPOS_HISTORY_COUNT; ++i)
        {
            m_touchHistory[i].Reset();
        }
        
        // A width of 640 gives a 64-unit tap radius, stored squared as 4096.
        float tapDetectDistance = m_screenSize.x * TAP_DETECT_DISTANCE;
        m_tapDetectDistanceSq = tapDetectDistance * tapDetectDistance;
	}

	private void UpdateTouch(float deltaTime)
    {
        m_localTime += deltaTime;
        
        // These flags stay true only during the update in which their event happened.
        m_bTouchStarted = false;
        m_bTouchEnded = false;
        m_bTapDetected = false;
        m_bDoubleTapDetected = false;
        
		m_bTouchPrev = m_bTouch;
        // Disabling input makes a held touch read as released, so it ends through the normal path.
        m_bTouch = m_bEnabled && InputDevice_Touched();
		if (m_bTouch == false)
		{
			if (m_bTouchPrev)
			{
                // End Touch
                m_bTouchEnded = true;
                m_touchEndPos = m_touchPos;
                m_touchEndTime = m_localTime;
                
                // Check Tap
                if (m_touchEndTime - m_touchStartTime < TAP_DETECT_TOUCH_DURATION)
                {
                    Vector2 touchMoveDist = (m_touchEndPos - m_touchStartPos);
                    if (touchMoveDist.sqrMagnitude < m_tapDetectDistanceSq)
                    {
                        // A double tap needs this press to begin less than 0.35 s after the
                        // previous tap's release and to end within the tap radius of that tap's
                        // position.
                        if (m_touchStartTime - m_lastTapTime < DOUBLETAP_DETECT_GAP_DURATION)
                        {
                            Vector2 lastTapDist = (m_touchEndPos - m_lastTapPos);
                            if (lastTapDist.sqrMagnitude < m_tapDetectDistanceSq)
                            {
                                m_bDoubleTapDetected = true;
                            }
                        }
                        
                        m_bTapDetected = true;
                        // These are recorded after the double-tap check, so that check compares
                        // against the previous tap rather than this one.
                        m_lastTapPos = m_touchPos;
                        m_lastTapTime = m_localTime;
                    }
                }
				
				m_touchElapsedTime = 0;
				m_touchPos = new Vector2(0, 0);
			}
		}
		else
		{
			m_touchPos = Camera.main.ScreenToWorldPoint(InputDevice_TouchPos());
			if (m_bTouchPrev == false)
			{
                // Start Touch
				m_bTouchStarted = true;
                m_touchStartPos = m_touchPos;
                m_touchStartTime = m_localTime;
			}
			else
			{
				// The starting frame adds nothing, so TouchElapsedTime counts from the frame after
				// the touch began.
				m_touchElapsedTime += deltaTime;
			}
		}
        
        UpdateTouchHistory();
    }
    
    private void UpdateTouchHistory()
    {
        m_touchHistoryIndex = (m_touchHistoryIndex + 1) % TOUCHPOS_HISTORY_COUNT;
        m_touchHistory[m_touchHistoryIndex].time = m_localTime;
        m_touchHistory[m_touchHistoryIndex].bTouched = m_bTouch;
        m_touchHistory[m_touchHistoryIndex].touchPos.x = m_touchPos.x;
        m_touchHistory[m_touchHistoryIndex].touchPos.y = m_touchPos.y;
    }

	/// <summary>
	/// On Android and iOS only the first touch counts, and a touch in its Ended or Canceled phase
	/// already reads as released.
	/// </summary>
	private bool InputDevice_Touched()
	{
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            if (Input.touchCount > 0 && Input.touches[0].phase != TouchPhase.Canceled && Input.touches[0].phase != TouchPhase.Ended) {
                return true;
            }
            return false;
        }
        else {
            return Input.GetMouseButton(0);
        }
	}

	private Vector2 InputDevice_TouchPos()
	{
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            if (Input.touchCount > 0 && Input.touches[0].phase != TouchPhase.Canceled && Input.touches[0].phase != TouchPhase.Ended) {
                return Input.touches[0].position;
            }
            return Vector2.zero;
        }
        else {
            return Input.mousePosition;
        }
	}
}

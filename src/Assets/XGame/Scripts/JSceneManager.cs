/*
 * MonoBehaviour base that fits an orthographic camera to a 640-unit-wide design and creates shared
 * input and audio services. It also runs an FPS counter and drives an integer state machine each
 * frame. Start computes the visible world size and stores the JInput and JAudioManager in static
 * fields, so all instances share them. Update steps the FPS counter, input, audio and the state
 * timer, then calls DoUpdate and StateUpdate for subclasses.
 */
using UnityEngine;

public class JSceneManager : MonoBehaviour
{
    // Fixed viewport
    public const float TARGET_SCREEN_X = 640.0f;
    // Variable viewport
    public const float TARGET_SCREEN_Y_MIN = 960.0f; // 640 x 1.5
    public const float TARGET_SCREEN_Y_MAX = 1136.0f; // 640 x 1.775

    public const float ASPECTRATIO_MIN = TARGET_SCREEN_X / TARGET_SCREEN_Y_MAX;
    public const float ASPECTRATIO_MAX = TARGET_SCREEN_X / TARGET_SCREEN_Y_MIN;
    
	public const int NUM_DEBUGOUTPUTLINES = 60;
	public const string OBJECT_DEBUGOUTPUT = "_DebugOutput";
    private const float FPS_UPDATE_INTERVAL = 0.5f;

    /// <summary>
    /// Static, so ScreenSize, Input and AudioManager return what the most recent Start set.
    /// </summary>
    public static Vector2 m_viewportSize;

	public static JInput m_input;
	public static JAudioManager m_audioManager;

	/// <summary>
	/// -1 means no state has been set; the state timer only runs once SetState gives a non-negative
	/// value.
	/// </summary>
	private int m_state = -1;
	private float m_stateTime = 0;
	
	private float m_fpsAccum;
    private int m_fpsNumFrames;
    private float m_fpsTimeleft;
	private int m_fps;

	private Camera m_backgroundCamera;
	private GameObject m_spritePrefab;
	private int m_debugOutputLineCount = 0;
	private GUIText m_debugOutputGUI;

    public JSceneManager()
    {
    }
    
    public int State
	{
		get { return m_state; }
	}

	public float StateTime
	{
		get { return m_stateTime; }
	}

	public JInput Input
	{
		get { return m_input; }
	}

	public JAudioManager AudioManager
	{
		get { return m_audioManager; }
	}

	public Vector2 ScreenSize
	{
		get { return m_viewportSize; }
	}

    public int FPS
	{
		get { return m_fps; }
	}
	
	public GameObject SpritePrefab
	{
		get { return m_spritePrefab; }
	}

	protected void Start()
    {
		// DebugOutput_GUI
		if (XGlobal.DEBUG)
		{
			if (GameObject.Find(OBJECT_DEBUGOUTPUT) != null)
			{
				m_debugOutputGUI = GameObject.Find(OBJECT_DEBUGOUTPUT).GetComponent<GUIText>();
				m_debugOutputGUI.text = string.Empty;
				m_debugOutputLineCount = 0;
			}
		}
		else
		{
			if (GameObject.Find(OBJECT_DEBUGOUTPUT) != null)
			{
				GameObject.Find(OBJECT_DEBUGOUTPUT).guiText.enabled = false;
			}
		}
		
		// Camera setup
        
        // Calculate viewport position
        float currAspect = Camera.main.aspect;
        // Narrower than 640:1136, full width is kept and the viewport shrinks vertically at 1136
        // units tall. Aspect 0.5 gives a viewport height of 0.5 / 0.5634 ≈ 0.8875 and an offset of
        // about 0.056.
        if (currAspect < ASPECTRATIO_MIN)
        {
            // sizeX Alignment
            float viewportSizeY = currAspect / ASPECTRATIO_MIN;
            float viewportOffsetY = (1.0f - viewportSizeY) * 0.5f;
            Camera.main.rect = new Rect(0.0f, viewportOffsetY, 1.0f, viewportSizeY);
            Camera.main.orthographicSize = TARGET_SCREEN_Y_MAX * 0.5f;
        }
        else if (currAspect > ASPECTRATIO_MAX)
        {
            // sizeY Alignment
            float viewportSizeX = ASPECTRATIO_MAX / currAspect;
            float viewportOffsetX = (1.0f - viewportSizeX) * 0.5f;
            Camera.main.rect = new Rect(viewportOffsetX, 0.0f, viewportSizeX, 1.0f);
            Camera.main.orthographicSize = TARGET_SCREEN_Y_MIN * 0.5f;
        }
        else
        {
            // The device aspect ratio is in the variable viewport range.
            float viewportSizeY = TARGET_SCREEN_X / currAspect;
            // Inside the range the whole screen is used and the height follows the aspect so the
            // width stays 640; aspect 0.6 gives a height of about 1066.7 units.
            Camera.main.orthographicSize = viewportSizeY * 0.5f;
        }
	    
	    // Calculate viewport screen size
	    float screenSizeY = Camera.main.orthographicSize * 2.0f;
	    // The camera aspect follows the adjusted rect, so in all three cases the width comes out
	    // as 640 units.
	    float screenSizeX = screenSizeY * Camera.main.aspect;
	    m_viewportSize = new Vector2(screenSizeX, screenSizeY);
		
		JTools.Log ("ScreenAspect=" + currAspect.ToString ());
		JTools.Log ("ScreenSize=(" + Screen.width.ToString () + ", " + Screen.height.ToString () + ")");
		JTools.Log ("CameraAspect=" + Camera.main.aspect.ToString ());
		JTools.Log ("ViewportSize=" + m_viewportSize.ToString ());
		
		//--------------------------------------
		// BackgroundCamera
		//--------------------------------------
		m_backgroundCamera = new GameObject("Background Camera", typeof(Camera)).camera;
		// At the lowest depth it renders first and clears the whole screen to black, and its empty
		// culling mask draws nothing; this fills the letterbox bars.
		m_backgroundCamera.depth = int.MinValue;
		m_backgroundCamera.clearFlags = CameraClearFlags.SolidColor;
		m_backgroundCamera.backgroundColor = Color.black;
		m_backgroundCamera.cullingMask = 0;	// Nothing
		
		//@Input
		m_input = new JInput(m_viewportSize);
		
		//@AudioManager
		m_audioManager = new JAudioManager(this);
		m_audioManager.Create();
		
        // Prepare Sprite prefab
		m_spritePrefab = new GameObject("Sprite");

        m_fpsTimeleft = FPS_UPDATE_INTERVAL;
    }
    
    protected void OnDestroy()
    {
		m_input = null;

        m_audioManager.Destroy();
		m_audioManager = null;
        
        GameObject.Destroy(m_spritePrefab);
		m_spritePrefab = null;
    }

	protected void Update()
	{
        // Update fps
        m_fpsTimeleft -= Time.deltaTime;
        // Sums the instantaneous frame rates, scaled by timeScale, and averages them every 0.5 s.
        // Thirty frames at 1/60 s sum to 1800, so FPS reads 60.
        m_fpsAccum += Time.timeScale / Time.deltaTime;
        ++m_fpsNumFrames;
        if (m_fpsTimeleft <= 0.0)
        {
            m_fps = (int) (m_fpsAccum / m_fpsNumFrames);
            m_fpsTimeleft = FPS_UPDATE_INTERVAL;
            m_fpsAccum = 0;
            m_fpsNumFrames = 0;
        }
        
		// Input and audio are stepped before subclass logic, so DoUpdate and StateUpdate see this
		// frame's touch flags.
		m_input.Update(Time.deltaTime);
        
        m_audioManager.Update(Time.deltaTime);
		
		if (m_state >= 0)
		{
			m_stateTime += Time.deltaTime;
		}
        
        DoUpdate(Time.deltaTime);
        StateUpdate(Time.deltaTime);
	}
    
    protected virtual void DoUpdate(float deltaTime)
    {
        
    }

	public void ClearDebugOutput()
	{
		if (m_debugOutputGUI != null)
		{
			m_debugOutputGUI.text = string.Empty;
			m_debugOutputLineCount = 0;
		}
	}

	public void DebugOutput(string text)
	{
		if (m_debugOutputGUI != null)
		{
			m_debugOutputGUI.text = string.Format("{0}{1}\n", m_debugOutputGUI.text, text);
			m_debugOutputLineCount++;
			// Keeps at most 60 lines by cutting the text up to and including its first newline.
			if (m_debugOutputLineCount > NUM_DEBUGOUTPUTLINES)
			{
				int startPos = m_debugOutputGUI.text.IndexOf('\n');
				m_debugOutputGUI.text = m_debugOutputGUI.text.Substring(startPos+1, m_debugOutputGUI.text.Length-startPos-1);
				m_debugOutputLineCount--;
			}
		}
		JTools.Log (text);
	}

	protected virtual void StateEnter()
	{
		
	}
	
	protected virtual void StateExit()
	{
		
	}
	
	protected virtual void StateUpdate(float deltaTime)
	{
		
	}
	
	/// <summary>
	/// StateExit runs while State still reports the old value, and StateEnter sees the new state
	/// with StateTime at 0.
	/// </summary>
	protected void SetState(int newState)
	{
		StateExit();
		m_state = newState;
		m_stateTime = 0;
		StateEnter();
	}
}

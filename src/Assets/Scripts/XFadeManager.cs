/*
 * Runs a full-screen fade as a state machine over a layer of fade sprites and an hourglass sprite.
 * StartFadeIn shows both layers, blocks input and makes the fade sprites opaque; after the delay
 * it hides the hourglass, fades the sprites to clear, then hides the fade layer and re-enables
 * input. StartFadeOut shows the fade layer, blocks input and makes the sprites clear; after the
 * delay they fade to opaque and the hourglass is shown, with input left off. Both paths pass
 * through TO_BE_DONE for 0.1 seconds before IsDone turns true. Create must run before either
 * start, because it finds the layers and builds the sprites.
 */
using UnityEngine;
using System.Collections.Generic;

//=======================================================================================================================
//=======================================================================================================================
public class XFadeManager
{
    /// <summary>
    /// Seconds each fade sprite takes to go from one alpha end to the other.
    /// </summary>
    const float GRIDFADE_DURATION = 0.333f;
    JSceneManager m_sceneManager;
    List<XSpriteFadeGrid> m_spriteFadeList = new List<XSpriteFadeGrid>();
    /// <summary>
    /// Columns and rows of fade sprites; with 1 by 1, a single sprite the size of the screen is
    /// built.
    /// </summary>
    const int GRIDNUM_X = 1;
    const int GRIDNUM_Y = 1;

    enum STATE
    {
        NONE = 0,
        FADEIN_DELAY,
        FADEIN,
        FADEOUT_DELAY,
        FADEOUT,
        TO_BE_DONE,
        DONE,
    }

    /// <summary>
    /// Starts at NONE, the zero value, so IsNone is true until a fade is started.
    /// </summary>
    STATE m_state;
    /// <summary>
    /// Seconds since the current state was entered; reset to 0 on each transition.
    /// </summary>
    float m_stateTime;
    float m_delayDuration;
    JSprite m_spriteHourGlass;
    GameObject m_layerHourGlassRef;
    GameObject m_layerScreenFadeRef;


    //===================================================================================================================
    public XFadeManager(JSceneManager sceneManager)
    {
        m_sceneManager = sceneManager;
    }

    //===================================================================================================================
    public void Destroy()
    {
        for (int i = 0; i < m_spriteFadeList.Count; i++)
        {
            m_spriteFadeList[i].Destroy();
            m_spriteFadeList[i] = null;
        }
        m_spriteFadeList.Clear();

        m_spriteHourGlass.Destroy();
        m_spriteHourGlass = null;

        m_layerHourGlassRef = null;
        m_layerScreenFadeRef = null;
    }

    //===================================================================================================================
    public void Create()
    {
        // GameObject.Find returns null when no object has this name, and the next line would then
        // throw; both layers start hidden.
        m_layerHourGlassRef = GameObject.Find("SpriteManager_HourGlass");
        m_layerHourGlassRef.renderer.enabled = false;

        m_layerScreenFadeRef = GameObject.Find("SpriteManager_ScreenFade");
        m_layerScreenFadeRef.renderer.enabled = false;

        BuildSprites();
    }

    //===================================================================================================================
    public void Update(float deltaTime)
    {
        // Time and the fade sprites advance every frame in every state, including NONE and DONE.
        m_stateTime += deltaTime;
        for (int i = 0; i < m_spriteFadeList.Count; i++)
        {
            m_spriteFadeList[i].Update(deltaTime);
        }

        if (m_state == STATE.FADEIN_DELAY)
        {
            // Example: StartFadeIn(0.5) keeps the sprites opaque with the hourglass layer showing
            // for at least 0.5 seconds, then hides the hourglass and starts the sprites fading.
            if (m_stateTime >= m_delayDuration)
            {
                StartSpriteFadeIn();
                m_layerHourGlassRef.renderer.enabled = false;
                m_state = STATE.FADEIN;
                m_stateTime = 0.0f;
            }
        }
        else if (m_state == STATE.FADEIN)
        {
            // Waits until every fade sprite, not just the first, reports done.
            bool bAllDone = true;
            for (int i = 0; i < m_spriteFadeList.Count; i++)
            {
                if (!m_spriteFadeList[i].IsDone())
                {
                    bAllDone = false;
                    break;
                }
            }

            if (bAllDone)
            {
                m_layerScreenFadeRef.renderer.enabled = false;
                // This manager re-enables input only here, on the fade-in path; a completed
                // fade-out leaves it disabled.
                m_sceneManager.Input.SetEnable(true);
                m_state = STATE.TO_BE_DONE;
                m_stateTime = 0;
            }
        }
        else if (m_state == STATE.FADEOUT_DELAY)
        {
            if (m_stateTime >= m_delayDuration)
            {
                StartSpriteFadeOut();
                m_state = STATE.FADEOUT;
                m_stateTime = 0.0f;
            }
        }
        else if (m_state == STATE.FADEOUT)
        {
            bool bAllDone = true;
            for (int i = 0; i < m_spriteFadeList.Count; i++)
            {
                if (!m_spriteFadeList[i].IsDone())
                {
                    bAllDone = false;
                    break;
                }
            }

            if (bAllDone)
            {
                // At the end of a fade-out the fade sprites are at full alpha, and the hourglass
                // layer is shown.
                m_layerHourGlassRef.renderer.enabled = true;
                m_state = STATE.TO_BE_DONE;
                m_stateTime = 0;
            }
        }
        else if (m_state == STATE.TO_BE_DONE)
        {
            // A 0.1 second hold after either fade before IsDone reports true; StartFadeIn or
            // StartFadeOut during it restarts the machine.
            if (m_stateTime >= 0.1f)
            {
                m_state = STATE.DONE;
            }
        }
    }

    //===================================================================================================================
    public void StartFadeIn(float delayDuration)
    {
        // Calling this mid-fade restarts from the delay state, because the state and its timer are
        // overwritten.
        m_delayDuration = delayDuration;
        m_state = STATE.FADEIN_DELAY;
        m_stateTime = 0.0f;
        m_layerHourGlassRef.renderer.enabled = true;
        m_layerScreenFadeRef.renderer.enabled = true;

        m_sceneManager.Input.SetEnable(false);
        // Fade sprites are made fully opaque at once, before the delay runs.
        SetSpriteFadeAlpha(1.0f);
    }

    //===================================================================================================================
    public void StartFadeOut(float delayDuration)
    {
        m_delayDuration = delayDuration;
        m_state = STATE.FADEOUT_DELAY;
        m_stateTime = 0.0f;
        // Unlike StartFadeIn, this leaves the hourglass layer as it is until the fade-out
        // completes.
        m_layerScreenFadeRef.renderer.enabled = true;

        m_sceneManager.Input.SetEnable(false);
        SetSpriteFadeAlpha(0.0f);
    }

    //===================================================================================================================
    public bool IsNone()
    {
        return m_state == STATE.NONE;
    }

    //===================================================================================================================
    public bool IsDone()
    {
        // Stays true until the next StartFadeIn or StartFadeOut.
        return m_state == STATE.DONE;
    }

    //===================================================================================================================
    void BuildSprites()
    {
        //--Screen Fading
        float gridWidth = m_sceneManager.ScreenSize.x / GRIDNUM_X;
        float gridHeight = m_sceneManager.ScreenSize.y / GRIDNUM_Y;
        // Each sprite is centered in its cell: x = -W/2 + gridWidth*(j+0.5). With GRIDNUM_X at 1
        // and a 960-wide screen, gridWidth is 960 and x is 0, so the one sprite sits at the screen
        // center.
        float posStartX = (-(m_sceneManager.ScreenSize.x * 0.5f)) + (gridWidth * 0.5f);
        float posStartY = (-(m_sceneManager.ScreenSize.y * 0.5f)) + (gridHeight * 0.5f);

        for (int i = 0; i < GRIDNUM_Y; i++)
        {
            for (int j = 0; j < GRIDNUM_X; j++)
            {
                float x = (posStartX + (j * gridWidth));
                float y = (posStartY + (i * gridHeight));
                XSpriteFadeGrid spriteFade = new XSpriteFadeGrid(m_sceneManager);
                spriteFade.Create();
                spriteFade.SetSize(gridWidth, gridHeight);
                spriteFade.SetPos(x, y);
                spriteFade.DoTransform();

                m_spriteFadeList.Add(spriteFade);
            }
        }

        // The hourglass sprite is built on the SpriteManager_HourGlass layer at the origin. This
        // manager controls its visibility through that layer's renderer, not through the sprite.
        m_spriteHourGlass = new JSprite(m_sceneManager);
        m_spriteHourGlass.Create("SpriteManager_HourGlass");
        m_spriteHourGlass.SetPos(0, 0);
    }

    //===================================================================================================================
    void SetSpriteFadeAlpha(float alpha)
    {
        for (int i = 0; i < GRIDNUM_Y; i++)
        {
            for (int j = 0; j < GRIDNUM_X; j++)
            {
                // Row-major index matching the order BuildSprites adds sprites, with rows outer
                // and columns inner.
                int index = i * GRIDNUM_X + j;

                m_spriteFadeList[index].SetAlpha(alpha);
            }
        }
    }

    //===================================================================================================================
    void StartSpriteFadeIn()
    {
        for (int i = 0; i < GRIDNUM_Y; i++)
        {
            for (int j = 0; j < GRIDNUM_X; j++)
            {
                int index = i * GRIDNUM_X + j;

                // Per-sprite delay is 0, so all sprites fade together; the overall delay was
                // already spent in FADEIN_DELAY.
                m_spriteFadeList[index].StartFadeIn(GRIDFADE_DURATION, 0.0f);
            }
        }
    }

    //===================================================================================================================
    void StartSpriteFadeOut()
    {
        for (int i = 0; i < GRIDNUM_Y; i++)
        {
            for (int j = 0; j < GRIDNUM_X; j++)
            {
                int index = i * GRIDNUM_X + j;

                m_spriteFadeList[index].StartFadeOut(GRIDFADE_DURATION, 0.0f);
            }
        }
    }
}

//=======================================================================================================================
//=======================================================================================================================
public class XSpriteFadeGrid : JSprite
{
    enum STATE
    {
        NONE = 0,
        FADEIN_DELAY,
        FADEIN,
        FADEOUT_DELAY,
        FADEOUT,
        DONE,
    }

    /// <summary>
    /// One fade sprite with its own delay-then-fade state machine, timed by the inherited
    /// m_localTime, which each phase start resets to 0.
    /// </summary>
    STATE m_state;
    float m_delayDuration;
    /// <summary>
    /// Defaults to 1 second until StartFadeIn or StartFadeOut supplies a duration.
    /// </summary>
    float m_fadeDuration = 1.0f;


    //===================================================================================================================
    public XSpriteFadeGrid(JSceneManager sceneManager) : base(sceneManager)
    {
        // Names the same layer object that XFadeManager finds and toggles.
        m_spriteManagerName = "SpriteManager_ScreenFade";
        m_bPixelPerfect = false;
    }

    //===================================================================================================================
    public override void Create()
    {
        base.Create();
    }

    //===================================================================================================================
    public override void Update(float deltaTime)
    {
        // The base update runs before the state checks below read m_localTime.
        base.Update(deltaTime);

        if (m_state == STATE.FADEIN_DELAY)
        {
            if (m_localTime >= m_delayDuration)
            {
                m_state = STATE.FADEIN;
                m_localTime = 0;
            }
        }
        else if (m_state == STATE.FADEIN)
        {
            // t is elapsed fade time over duration; with the manager's 0.333 second duration,
            // 0.1665 seconds gives t = 0.5. Alpha is taken from the 1-to-0 interpolation at t, and
            // the state becomes DONE on the first frame t reaches 1, so t can exceed 1 on that
            // frame.
            float t = m_localTime / m_fadeDuration;
            float fadeAlpha = JTools.InterpolateLinear(1.0f, 0.0f, t);
            SetAlpha(fadeAlpha);
            if (t >= 1.0f)
            {
                m_state = STATE.DONE;
            }
        }
        else if (m_state == STATE.FADEOUT_DELAY)
        {
            if (m_localTime >= m_delayDuration)
            {
                m_state = STATE.FADEOUT;
                m_localTime = 0;
            }
        }
        else if (m_state == STATE.FADEOUT)
        {
            float t = m_localTime / m_fadeDuration;
            // Mirror of FADEIN, interpolating from 0 to 1.
            float fadeAlpha = JTools.InterpolateLinear(0.0f, 1.0f, t);
            SetAlpha(fadeAlpha);
            if (t >= 1.0f)
            {
                m_state = STATE.DONE;
            }
        }
    }

    //===================================================================================================================
    public void StartFadeIn(float fadeDuration, float delayDuration)
    {
        m_fadeDuration = fadeDuration;
        m_delayDuration = delayDuration;
        // Alpha is set to the starting end immediately, so the sprite holds it through the delay.
        SetAlpha(1.0f);
        m_state = STATE.FADEIN_DELAY;
        m_localTime = 0;
    }

    //===================================================================================================================
    public void StartFadeOut(float fadeDuration, float delayDuration)
    {
        m_fadeDuration = fadeDuration;
        m_delayDuration = delayDuration;
        SetAlpha(0.0f);
        m_state = STATE.FADEOUT_DELAY;
        m_localTime = 0;
    }

    //===================================================================================================================
    public bool IsDone()
    {
        // DONE persists, because Update has no branch for it; only a new StartFadeIn or
        // StartFadeOut changes it.
        return m_state == STATE.DONE;
    }
}

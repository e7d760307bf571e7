/*
 * Sprites for the playing field: a plain grid cell, a radar overlay cell, an eight-frame cell
 * border, a highlight cell and a per-cell flag. The radar grid and the flag each run a small state
 * machine driven by Update. StartFadeIn and StartFadeOut pick a phase and reset m_localTime so
 * that phase is timed from zero, and a phase ends once m_localTime reaches its duration. The grid
 * and frame draw on layer 40 and the flags on layer 120.
 */
using UnityEngine;

public class XSpriteGrid : JSprite {
    public XSpriteGrid( JSceneManager sceneManager )
        : base( sceneManager ) {
        m_spriteManagerName = "SpriteManager_Static";
        m_bPixelPerfect = true;
    }

    public override void Create() {
        base.Create();

        SetUVPos( 2, 2 );
        SetUVSize( 60, 60 );

        SetAlpha( 0.7f );
        SetDrawLayer( 40 );
    }
}

public class XSpriteRadarGrid : JSprite {
    private const float ALPHA = 0.5f;
    private const float FADE_DURATION = 0.3f;
    private enum STATE {
        NONE = -1,
        WAIT = 0,
        FADEIN,
        FADEOUT,
    };
    /// <summary>
    /// NONE means hidden and idle. WAIT means fully faded in and held at ALPHA until StartFadeOut
    /// is called.
    /// </summary>
    private STATE m_state = STATE.NONE;

    public XSpriteRadarGrid( JSceneManager sceneManager )
        : base( sceneManager ) {
        m_spriteManagerName = "SpriteManager_OverlayParticle";
        m_bPixelPerfect = true;
    }

    public override void Create() {
        base.Create();

        SetUVPos( 2, 130 );
        SetUVSize( 60, 60 );

        // Starts transparent and hidden, so nothing draws until StartFadeIn shows it.
        SetAlpha( 0.0f );
        Show( false );
        m_state = STATE.NONE;
    }

    public override void Update( float deltaTime ) {
        base.Update( deltaTime );

        if( m_state == STATE.FADEIN ) {
            // Fraction of the 0.3 s fade that is done: 0.15 s in gives t 0.5, halfway from 0 to
            // ALPHA.
            float t = m_localTime / FADE_DURATION;
            float alpha = JTools.InterpolateLinear( 0.0f, ALPHA, t );
            SetAlpha( alpha );

            if( t >= 1.0f ) {
                m_state = STATE.WAIT;
                m_localTime = 0.0f;
            }
        } else if( m_state == STATE.FADEOUT ) {
            float t = m_localTime / FADE_DURATION;
            float alpha = JTools.InterpolateLinear( ALPHA, 0.0f, t );
            SetAlpha( alpha );

            // Hiding only once the fade has reached its end keeps the sprite drawn while its alpha
            // drops.
            if( t >= 1.0f ) {
                Show( false );
                m_state = STATE.NONE;
                m_localTime = 0.0f;
            }
        }
    }

    public void StartFadeIn() {
        Show( true );
        m_state = STATE.FADEIN;
        m_localTime = 0.0f;
    }

    public void StartFadeOut() {
        // The fade-out always starts from ALPHA, not from the current alpha, and it does not call
        // Show.
        m_state = STATE.FADEOUT;
        m_localTime = 0.0f;
    }
}

public class XSpriteGridFrame : JSprite {
    public XSpriteGridFrame( JSceneManager sceneManager )
        : base( sceneManager ) {
        m_spriteManagerName = "SpriteManager_Static";
        m_bPixelPerfect = true;
    }

    public override void Create() {
        base.Create();

        // Eight frames in one atlas row, 64 texels apart starting at x 2 and y 66, each 60 by 60
        // as set just below.
        SetUVFrame( 0, 2, 66 );
        SetUVFrame( 1, 66, 66 );
        SetUVFrame( 2, 130, 66 );
        SetUVFrame( 3, 194, 66 );
        SetUVFrame( 4, 258, 66 );
        SetUVFrame( 5, 322, 66 );
        SetUVFrame( 6, 386, 66 );
        SetUVFrame( 7, 450, 66 );
        SetUVSize( 60, 60 );

        SetAlpha( 1.0f );
        SetDrawLayer( 40 );
    }
}

public class XSpriteHighlight : JSprite {
    public XSpriteHighlight( JSceneManager sceneManager )
        : base( sceneManager ) {
        m_spriteManagerName = "SpriteManager_Highlight";
        m_bPixelPerfect = true;
    }

    public override void Create() {
        base.Create();
        SetUVPos( 66, 2 );
        SetUVSize( 60, 60 );
        // A slightly warm tint at 40 % alpha, so the cell underneath stays visible.
        SetColor( 1.0f, 1.0f, 0.9f );
        SetAlpha( 0.4f );
    }
}

/////////////////////////////////

public class XSpriteFlag : JSprite {
    private const float FADEIN_DURATION = 0.9f;
    private const float FADEOUT_DURATION = 0.5f;
    private enum STATE {
        NONE = -1,
        WAIT_HIDDEN = 0,
        FADEIN,
        WAIT_SHOWN,
        FADEOUT,
    };
    private float m_fadeStartAlpha;
    private STATE m_state = STATE.NONE;
    private XSHIP_TYPE m_shipType = XSHIP_TYPE.NONE;

    public XSpriteFlag( JSceneManager sceneManager, XSHIP_TYPE shipType )
        : base( sceneManager ) {
        m_shipType = shipType;
        m_spriteManagerName = "SpriteManager_Static";
        m_bPixelPerfect = true;
    }

    public override void Create() {
        base.Create();

        // A flag with no ship type uses its own cell. Otherwise the cell column steps by 64 per
        // ship type value, so a type with value 1 reads from x 192.
        if( m_shipType == XSHIP_TYPE.NONE ) {
            SetUVPos( 128, 192 );
        } else {
            SetUVPos( 64 * ((int)m_shipType + 2), 0 );
        }
        SetUVSize( 64, 64 );

        // Starts fully transparent in WAIT_HIDDEN, and only StartFadeIn makes it visible.
        SetAlpha( 0.0f );
        SetDrawLayer( 120 );

        m_state = STATE.WAIT_HIDDEN;
    }

    public override void Update( float deltaTime ) {
        base.Update( deltaTime );

        if( m_state == STATE.FADEIN ) {
            float t = m_localTime / FADEIN_DURATION;
            // Fades from the alpha captured when the fade began. Starting a fade in the middle of
            // another one therefore continues from the current alpha instead of jumping.
            float alpha = JTools.InterpolateSin( m_fadeStartAlpha, 1.0f, t );
            SetAlpha( alpha );

            if( t >= 1.0f ) {
                m_state = STATE.WAIT_SHOWN;
                m_localTime = 0.0f;
            }
        } else if( m_state == STATE.FADEOUT ) {
            float t = m_localTime / FADEOUT_DURATION;
            float alpha = JTools.InterpolateSinInv( m_fadeStartAlpha, 0.0f, t );
            SetAlpha( alpha );

            if( t >= 1.0f ) {
                m_state = STATE.WAIT_HIDDEN;
                m_localTime = 0.0f;
            }
        }
    }


    public void StartFadeIn() {
        // Capturing the current alpha keeps a reversed fade smooth. The state machine then runs
        // FADEIN for 0.9 s and settles in WAIT_SHOWN.
        m_fadeStartAlpha = GetAlpha();
        m_state = STATE.FADEIN;
        m_localTime = 0.0f;
    }

    public void StartFadeOut() {
        // Fade-out takes 0.5 s from the captured alpha and returns to WAIT_HIDDEN without hiding
        // the sprite.
        m_fadeStartAlpha = GetAlpha();
        m_state = STATE.FADEOUT;
        m_localTime = 0.0f;
    }
}

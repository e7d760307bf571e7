/*
 * Assorted screen sprites: an ad banner, a HUD medal, the game background and two water layers.
 * The banner and the background size themselves from the scene manager's ScreenSize. The two water
 * sprites animate in Update by scrolling their texture coordinates; the base layer also changes
 * its tint, and the surface layer stretches its texture in opposite phase on alternate grid rows.
 * XSprite holds no state.
 */
using UnityEngine;

public class XSprite {
    public XSprite() { }
}

public class XSpriteAd : JSprite {
    public XSpriteAd( JSceneManager sceneManager )
        : base( sceneManager ) {
        m_spriteManagerName = "SpriteManager_Ad";
        m_bPixelPerfect = false;
    }

    public override void Create() {
        base.Create();

        SetUVPos( 65, 1 );
        SetUVSize( 62, 62 );
        SetColor( 0.5f, 1.0f, 1.0f );
        SetAlpha( 1.0f );
        SetSize( 640.0f, 100.0f );
        // Sets y to half the screen height minus half of the banner's 100-unit height; a 960-high
        // screen gives y 430.
        SetPos( 0.0f, m_sceneManagerRef.ScreenSize.y * 0.5f - 50.0f );
    }
}

public class XSpriteMedal : JSprite {
    public XSpriteMedal( JSceneManager sceneManager )
        : base( sceneManager ) {
        m_spriteManagerName = "SpriteManager_OverlayHUD";
        m_bPixelPerfect = false;
    }

    public override void Create() {
        base.Create();

        SetUVPos( 704, 128 );
        SetUVSize( 64, 64 );
        SetSize( 64.0f, 64.0f );
    }
}

public class XSpriteGameBG : JSprite {
    public XSpriteGameBG( JSceneManager sceneManager )
        : base( sceneManager ) {
        m_spriteManagerName = "SpriteManager_Background";
        m_bPixelPerfect = false;
    }

    public override void Create() {
        base.Create();
        SetPos( 0.0f, 0.0f );
        SetSize( m_sceneManagerRef.ScreenSize.x, m_sceneManagerRef.ScreenSize.y );
        // The UV size matches the on-screen size, so the background texture maps one texel per
        // unit instead of being stretched.
        SetUVSize( (int)m_sceneManagerRef.ScreenSize.x, (int)m_sceneManagerRef.ScreenSize.y );
        ShiftUVOffset( 0.0f, 32.0f );
    }

    public override void Update( float deltaTime ) {
        base.Update( deltaTime );
    }
}

public class XSpriteWaterBase : JSprite {
    public XSpriteWaterBase( JSceneManager sceneManager )
        : base( sceneManager ) {
        m_spriteManagerName = "SpriteManager_WaterBase";
        m_bPixelPerfect = true;
    }

    public override void Update( float deltaTime ) {
        base.Update( deltaTime );
        {
            //wave
            float speed = deltaTime * 1.0f;
            // Scrolls diagonally, half as fast in x as in y and in the opposite direction. The
            // step is scaled by deltaTime, so the speed does not depend on the frame rate.
            ShiftUVOffset( -speed * 0.5f, speed );

            float t = JTools.NormalizeF( m_localTime, 0.0f, 12.0f );
            float sin = Mathf.Sin( t / 12.0f * Mathf.PI * 2.0f );
            // With sin between -1 and 1, red and green range from 0.4 to 1.0 and blue from 0.7 to
            // 1.0, so the water shifts toward blue and back.
            float colorR = 0.7f + sin * 0.3f;
            float colorG = 0.7f + sin * 0.3f;
            float colorB = 0.85f + sin * 0.15f;
            SetColor( colorR, colorG, colorB );
        }
    }
}

public class XSpriteWaterSurface : JSprite {
    private JIntVector2 m_gridPos;
    private Vector2 m_uvOffset;
    public XSpriteWaterSurface( JSceneManager sceneManager )
        : base( sceneManager ) {
        m_spriteManagerName = "SpriteManager_WaterSurface";
        m_bPixelPerfect = true;
    }

    public void Create( JIntVector2 gridPos ) {
        base.Create();
        m_gridPos = gridPos;
        m_uvOffset = Vector2.zero;
        SetAlpha( 0.75f );
    }

    public override void Update( float deltaTime ) {
        base.Update( deltaTime );
        {
            //extention & contraction
            float sin = Mathf.Sin( m_localTime / 6.0f * Mathf.PI * 2.0f );
            float d = sin * 0.06f;
            if( m_gridPos.y % 2 == 1 ) d *= -1.0f;

            //shift
            m_uvOffset.x = JTools.NormalizeF( m_uvOffset.x - deltaTime * (1.0f / 16.0f), 0.0f, 1.0f );
            m_uvOffset.y = JTools.NormalizeF( m_uvOffset.y + deltaTime * (1.0f / 16.0f), 0.0f, 1.0f );

            //uv
            m_sprite.uvDimensions = new Vector2( 1.0f, 1.0f - d * 2.0f );
            m_sprite.lowerLeftUV = new Vector2( m_uvOffset.x, m_uvOffset.y + d );
        }
    }
}

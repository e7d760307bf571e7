/*
 * Draws the bomb-selection icons and a pulsing glow sprite. XSpriteBombIcon pairs a 128-pixel
 * atlas cell with a second sprite cut from a 64-pixel cell and drawn at the same on-screen size.
 * Each Update eases scale, x position and x offset toward the targets set through Selected,
 * TargetPosX and TargetPosOffsetX, applies every result to both sprites, and uses alpha to show
 * only one of them. Create must run before Update or Destroy, because both use the second sprite
 * that Create builds. XSpriteBombIconGrow only animates its own alpha.
 */
using UnityEngine;

public class XSpriteBombIcon : JSprite {
    public static float SELECT_SCALE = 1.0f;
    public static float UNSELECT_SCALE = 0.5f;
    public static float SWAP_SCALE = 0.75f;
    private static int SIZE = 128;
    /// <summary>
    /// Width of one unselected icon plus a gap: 128 * 0.5 + 8 = 72.
    /// </summary>
    public static float SizeX { get { return SIZE * UNSELECT_SCALE + 8.0f; } }

    private float m_targetPosX;
    private float m_targetPosOffsetX;
    private bool m_bSelected;
    private JSprite m_spriteHalf;
    private XBOMB_TYPE m_bombType = XBOMB_TYPE.NONE;

    public float TargetPosX { set { m_targetPosX = value; } }
    public float TargetPosOffsetX { set { m_targetPosOffsetX = value; } }

    public bool Selected {
        get { return m_bSelected; }
        set { m_bSelected = value; }
    }

    public XSpriteBombIcon( JSceneManager sceneManager, XBOMB_TYPE bombType )
        : base( sceneManager ) {
        m_bombType = bombType;
        m_spriteManagerName = "SpriteManager_Misc";
        m_bPixelPerfect = false;
    }

    public override void Create() {
        base.Create();
        {
            // Bomb types sit four to a row in the atlas, starting at x 512. Type 5 gives ox 1 and
            // oy 1, so the UV position is (640, 128).
            int bombTypeInt = (int)m_bombType;
            int ox = bombTypeInt % 4;
            int oy = bombTypeInt / 4;
            SetUVPos( 128 * ox + 512, 128 * oy );
            SetUVSize( SIZE, SIZE );
            SetSize( SIZE, SIZE );

            SetScale( UNSELECT_SCALE );
            SetColor( XGlobal.COLOR_FADE );
        }

        m_spriteHalf = new JSprite( m_sceneManagerRef );
        m_spriteHalf.Create( m_spriteManagerName );
        m_spriteHalf.SetPixelPerfect( false );
        {
            // Same layout at half the cell size, starting at y 256, so type 5 gives (576, 320).
            // The 64-pixel cell is stretched to SIZE, so both sprites cover the same area at any
            // scale.
            int bombTypeInt = (int)m_bombType;
            int ox = bombTypeInt % 4;
            int oy = bombTypeInt / 4;
            m_spriteHalf.SetUVPos( 64 * ox + 512, 64 * oy + 256 );
            m_spriteHalf.SetUVSize( 64, 64 );
            m_spriteHalf.SetSize( SIZE, SIZE );

            m_spriteHalf.SetScale( UNSELECT_SCALE );
            m_spriteHalf.SetColor( XGlobal.COLOR_FADE );
        }
        m_spriteHalf.Show( false );
    }

    public override void Destroy() {
        base.Destroy();
        m_spriteHalf.Destroy();
        m_spriteHalf = null;
    }

    public override void Update( float deltaTime ) {
        base.Update( deltaTime );

        // The second sprite copies the main one's visibility, position and color every frame, so
        // changes made only to the main icon carry over to it.
        m_spriteHalf.Show( IsShown() );
        if( IsShown() ) {
            m_spriteHalf.SetPos( GetPos() );
            m_spriteHalf.SetColor( GetColor() );

            {
                float targetScale = m_bSelected ? SELECT_SCALE : UNSELECT_SCALE;

                //scale
                float scale = JTools.TranslateSmooth( GetScale().x, targetScale, 16.0f, 0.01f, deltaTime );
                SetScale( scale );
                m_spriteHalf.SetScale( scale );

                //pos
                float posX = JTools.TranslateSmooth( GetPos().x, m_targetPosX, 12.0f, 0.01f, deltaTime );
                SetPosX( posX );
                m_spriteHalf.SetPosX( posX );

                //pos offset
                float posOffsetX = JTools.TranslateSmooth( GetPosOffset().x, m_targetPosOffsetX, 16.0f, 0.01f, deltaTime );
                SetPosOffsetX( posOffsetX );
                m_spriteHalf.SetPosOffsetX( posOffsetX );

                // Below SWAP_SCALE the smaller cell is shown instead of the full one. At the
                // unselected 0.5 the half sprite is visible, at the selected 1.0 the full sprite
                // is, and the switch happens mid-transition as the scale passes 0.75.
                if( scale < SWAP_SCALE ) {
                    SetAlpha( 0.0f );
                    m_spriteHalf.SetAlpha( 1.0f );
                } else {
                    SetAlpha( 1.0f );
                    m_spriteHalf.SetAlpha( 0.0f );
                }
            }
        }
    }
}

public class XSpriteBombIconGrow : JSprite {
    public XSpriteBombIconGrow( JSceneManager sceneManager )
        : base( sceneManager ) {
        m_spriteManagerName = "SpriteManager_Particle1";
        m_bPixelPerfect = false;
    }

    public override void Create() {
        base.Create();

        SetUVSize( 126, 126 );
        SetUVPos( 385, 129 );
        SetSize( 128, 128 );
    }

    public override void Update( float deltaTime ) {
        base.Update( deltaTime );

        if( IsShown() ) {
            // Alpha is 0.85 + 0.15 * sin, so it always stays between 0.7 and 1.0.
            float t = JTools.NormalizeF( m_localTime, 0.0f, 0.75f );
            float sin = Mathf.Sin( t / 0.75f * Mathf.PI * 2.0f );
            float alpha = 0.85f + sin * 0.15f;
            SetAlpha( alpha );
        }
    }
}

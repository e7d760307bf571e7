/*
 * Models one ship as a group of sprites tied to grid cells. Create builds the sprites (one for a
 * regular ship, one per visible part of the boss layout), builds the list of cell offsets the ship
 * occupies, and leaves the ship transparent in HIDDEN. Callers set PivotGridPos and Horizontal and
 * can test IsSpotAvailable and IsCompletelyBombed against the grid manager. StartFadeIn runs the
 * sinking sequence, which ends in SUNK after a 4 s fade to full alpha, while StartReveal fades the
 * ship toward half alpha. Update must run every frame to drive these timers and all owned sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class XShip {
    /// <summary>
    /// FADE_DURATION times the sinking fade, REVEAL_DURATION the half-alpha reveal, and
    /// SPAWN_EXPLOSION_DURATION the gap between explosion bursts while sinking.
    /// </summary>
    private const float FADE_DURATION = 4.0f;
    private const float REVEAL_DURATION = 2.0f;
    private const float SPAWN_EXPLOSION_DURATION = 0.4f;
    private XGameManager m_gameManager;
    protected float m_localTime;
    /// <summary>
    /// Rotation of the boss layout. It is picked at random in CreateBossSprites and passed to every
    /// XBossGrid lookup; only the BOSS paths use it.
    /// </summary>
    private XBOSS_ROT m_bossRot;
    private JIntVector2 m_pivotGridPos;
    private float m_spawnExplosionTimer;
    private XSpriteSubmarineFlash m_spriteFlash0;
    private XSpriteSubmarineFlash m_spriteFlash1;
    private XPopupScore m_popupScore;
    private List<JSprite> m_spriteList = new List<JSprite>();
    private STATE m_state = STATE.NONE;
    private XSHIP_TYPE m_shipType = XSHIP_TYPE.NONE;
    private XBOSS_TYPE m_bossType = XBOSS_TYPE.NONE;
    private bool m_bHorizontal = true;
    /// <summary>
    /// Cell offsets relative to m_pivotGridPos that the ship covers. Every grid query below walks
    /// this list, so it must be rebuilt whenever the size or orientation changes.
    /// </summary>
    private List<JIntVector2> m_occupiedOffsetList = new List<JIntVector2>();

    private enum STATE {
        NONE = -1,
        HIDDEN,
        FADEIN,
        SUNK,
        REVEAL,
    };

    public XShip( XGameManager gameManager, XSHIP_TYPE shipType, XBOSS_TYPE bossType ) {
        m_gameManager = gameManager;
        m_shipType = shipType;
        m_bossType = bossType; 
    }

    /// <summary>
    /// Maps each ship type to its display name; any type not listed, including NONE, gives NONE.
    /// </summary>
    public static string GetName( XSHIP_TYPE shipType ) {
        if( shipType == XSHIP_TYPE.SUBMARINE ) return "SUBMARINE";
        if( shipType == XSHIP_TYPE.SMALL ) return "DESTROYER";
        if( shipType == XSHIP_TYPE.MEDIUM ) return "CRUISER";
        if( shipType == XSHIP_TYPE.LARGE ) return "BATTELSHIP";
        if( shipType == XSHIP_TYPE.MOTHER ) return "CARRIER";
        if( shipType == XSHIP_TYPE.BOSS ) return "FORTRESS";
        return "NONE";
    }

    //-----------------
    //event
    //-----------------
    public void Create() {
        if( m_shipType == XSHIP_TYPE.BOSS ) {
            CreateBossSprites();
        } else {
            CreateShipSprite();
        }

        // The sprites exist from here on but stay fully transparent until StartFadeIn or
        // StartReveal.
        SetAlpha( 0.0f );

        if( m_shipType == XSHIP_TYPE.SUBMARINE ) {
            float gridSize = m_gameManager.GridManager.GridSize;
            //flash0
            m_spriteFlash0 = new XSpriteSubmarineFlash( m_gameManager );
            m_spriteFlash0.Create();
            m_spriteFlash0.SetCounterRotate( false );
            m_spriteFlash0.SetSize( gridSize, gridSize );
            //flash1
            m_spriteFlash1 = new XSpriteSubmarineFlash( m_gameManager );
            m_spriteFlash1.Create();
            m_spriteFlash1.SetCounterRotate( true );
            m_spriteFlash1.SetSize( gridSize, gridSize );
        }

        m_popupScore = new XPopupScore( m_gameManager );
        m_popupScore.Create();
        m_popupScore.SetScale( m_gameManager.GridManager.GridScale * 1.3f );
        
        // Regular ship sprites are built in horizontal proportions, so rotation and the occupied
        // list start from the horizontal layout. BuildOccupiedOffsetList must run after
        // CreateBossSprites, because it reads the m_bossRot that CreateBossSprites picks.
        m_bHorizontal = true;
        SetRotation( 0.0f );

        BuildOccupiedOffsetList();

        m_state = STATE.HIDDEN;
        m_localTime = 0.0f;
    }

    public void Update( float deltaTime ) {
        m_localTime += deltaTime;

        if( m_spriteFlash0 != null ) m_spriteFlash0.Update( deltaTime );
        if( m_spriteFlash1 != null ) m_spriteFlash1.Update( deltaTime );
        if( m_popupScore != null ) m_popupScore.Update( deltaTime );

        for( int i = 0; i < m_spriteList.Count; i++ ) {
            m_spriteList[i].Update( deltaTime );
        }

        if( m_state == STATE.FADEIN ) {
            // StartFadeIn does not reset this timer, so from its initial 0 the first FADEIN frame
            // fires a burst at once. Adding the interval instead of assigning it keeps the 0.4 s
            // cadence when a frame overshoots, giving about ten bursts over the 4 s fade.
            m_spawnExplosionTimer -= deltaTime;
            if( m_spawnExplosionTimer <= 0.0f ) {
                for( int i = 0; i < m_occupiedOffsetList.Count; i++ ) {
                    XGridInfo gridInfo = m_gameManager.GridManager.GetGridInfoAt( GetOccupiedGridPos( i ) );
                    // Each burst places one explosion per occupied cell, jittered inside a circle
                    // whose radius is 15 % of the cell size, around the cell centre.
                    float distribute = m_gameManager.GridManager.GridSize * 0.15f;
                    Vector2 offset = Random.insideUnitCircle * distribute;
                    m_gameManager.ParticleManager.CreateExplosion( gridInfo.m_worldPosCenter + offset );
                }
                m_spawnExplosionTimer += SPAWN_EXPLOSION_DURATION;
            }

            // Alpha climbs from 0 to 1 over 4 s, so at 2 s it is 0.5. The ship then stays in SUNK,
            // where alpha is no longer touched.
            float t = m_localTime / FADE_DURATION;
            float alpha = JTools.InterpolateLinear( 0.0f, 1.0f, t );
            SetAlpha( alpha );

            if( t >= 1.0f ) {
                m_state = STATE.SUNK;
                m_localTime = 0.0f;
            }
        } else if( m_state == STATE.REVEAL ) {
            // REVEAL has no exit here; it keeps fading toward half alpha, so a revealed ship ends
            // up fainter than a sunk one.
            float t = m_localTime / REVEAL_DURATION;
            float alpha = JTools.InterpolateLinear( 0.0f, 0.5f, t );
            SetAlpha( alpha );
        }
    }

    public void Destroy() {
        if( m_spriteFlash0 != null ) {
            m_spriteFlash0.Destroy();
            m_spriteFlash0 = null;
        }
        if( m_spriteFlash1 != null ) {
            m_spriteFlash1.Destroy();
            m_spriteFlash1 = null;
        }
        if( m_popupScore != null ) {
            m_popupScore.Destroy();
            m_popupScore = null;
        }
        for( int i = 0; i < m_spriteList.Count; i++ ) {
            m_spriteList[i].Destroy();
            // Each entry is destroyed and nulled before the list is cleared, so the ship holds no
            // sprites afterwards.
            m_spriteList[i] = null;
        }
        m_spriteList.Clear();
        m_occupiedOffsetList.Clear();
    }


    //-----------------
    //accesser
    //-----------------
    public XSHIP_TYPE ShipType { get { return m_shipType; } }

    public JIntVector2 PivotGridPos {
        get { return m_pivotGridPos; }
        set { m_pivotGridPos = value; }
    }

    public XPopupScore PopupScore { get { return m_popupScore; } }

    public bool Horizontal {
        get { return m_bHorizontal; }
        set {
            // Returning early on an unchanged value avoids rotating again and rebuilding the
            // occupied list.
            if( m_bHorizontal == value ) return;
            m_bHorizontal = value;
            // The boss ignores this flag: its shape depends only on m_bossRot, so neither its
            // rotation nor its occupied cells change.
            if( m_shipType != XSHIP_TYPE.BOSS ) {
                if( m_bHorizontal ) {
                    SetRotation( 0.0f );
                } else {
                    SetRotation( 90.0f );
                }
                BuildOccupiedOffsetList();
            }
        }
    }


    /// <summary>
    /// Sizes are in cells. Regular ships are one cell wide and (int)type + 2 cells long, so a type
    /// with value 1 spans 3 cells. The carrier is 3 by 2 when horizontal and 2 by 3 when vertical.
    /// </summary>
    public int GetShipSizeX() {
        if( m_shipType == XSHIP_TYPE.BOSS ) {
            return XBossGrid.GetSizeX( m_bossType, m_bossRot );
        } else if( m_shipType == XSHIP_TYPE.MOTHER ) {
            if( m_bHorizontal ) return 3;
            return 2;
        } else {
            if( m_bHorizontal ) return (int)m_shipType + 2;
            return 1;
        }
    }

    public int GetShipSizeY() {
        if( m_shipType == XSHIP_TYPE.BOSS ) {
            return XBossGrid.GetSizeY( m_bossType, m_bossRot );
        } else if( m_shipType == XSHIP_TYPE.MOTHER ) {
            if( m_bHorizontal ) return 2;
            return 3;
        } else {
            if( m_bHorizontal ) return 1;
            return (int)m_shipType + 2;
        }
    }

    //-----------------
    //operation
    //-----------------
    public void DoTransform() {
        for( int i = 0; i < m_spriteList.Count; i++ ) {
            m_spriteList[i].DoTransform();
        }
    }

    public void SetAlpha( float alpha ) {
        for( int i = 0; i < m_spriteList.Count; i++ ) {
            m_spriteList[i].SetAlpha( alpha );
        }
    }

    public void SetPos( Vector2 pos ) {
        // A vertical carrier is moved one cell's width right; no other type or orientation gets
        // this shift.
        if( m_shipType == XSHIP_TYPE.MOTHER && m_bHorizontal == false ) {
            pos.x += m_gameManager.GridManager.GridSize;
        }

        for( int i = 0; i < m_spriteList.Count; i++ ) {
            m_spriteList[i].SetPos( pos );
        }
    }

    public void SetSize( float sizeX, float sizeY ) {
        for( int i = 0; i < m_spriteList.Count; i++ ) {
            m_spriteList[i].SetSize( sizeX, sizeY );
        }
    }

    public void SetRotation( float angle ) {
        for( int i = 0; i < m_spriteList.Count; i++ ) {
            m_spriteList[i].SetRotation( angle );
        }
    }

    public void SetPosOffset( float posOffsetX, float posOffsetY ) {
        for( int i = 0; i < m_spriteList.Count; i++ ) {
            m_spriteList[i].SetPosOffset( posOffsetX, posOffsetY );
        }
    }

    public int GetOccupiedGridNum() { return m_occupiedOffsetList.Count; }
    public JIntVector2 GetOccupiedGridPos( int index ) {
        // Occupied cell = pivot + offset, so a pivot of (2, 5) with offset (1, 0) gives (3, 5).
        int gridPosX = m_pivotGridPos.x + m_occupiedOffsetList[index].x;
        int gridPosY = m_pivotGridPos.y + m_occupiedOffsetList[index].y;
        return new JIntVector2( gridPosX, gridPosY );
    }
    




    public bool IsSpotAvailable() {
        for( int i = 0; i < m_occupiedOffsetList.Count; i++ ) {
            XGridInfo gridInfo = m_gameManager.GridManager.GetGridInfoAt( GetOccupiedGridPos( i ) );
            // A single cell already holding a ship makes the whole spot unavailable.
            if( gridInfo.ShipType != XSHIP_TYPE.NONE ) return false;
        }
        return true;
    }

    public bool IsCompletelyBombed() {
        for( int i = 0; i < m_occupiedOffsetList.Count; i++ ) {
            XGridInfo gridInfo = m_gameManager.GridManager.GetGridInfoAt( GetOccupiedGridPos( i ) );
            // The ship counts as completely bombed only when none of its cells can still take a
            // bomb. An empty occupied list returns true.
            if( gridInfo.IsAvailableForBomb() == true ) return false;
        }
        return true;
    }

    public void StartFadeIn() {
        
        // Each occupied cell loses its flag and gets a ring explosion at its centre.
        for( int i = 0; i < m_occupiedOffsetList.Count; i++ ) {
            XGridInfo gridInfo = m_gameManager.GridManager.GetGridInfoAt( GetOccupiedGridPos( i ) );
            gridInfo.HideFlag();

            
            m_gameManager.ParticleManager.CreateRingExplosion( gridInfo.m_worldPosCenter );
        }

        //submarine flash
        Vector2 center = FindCenterPos();
        if( m_spriteFlash0 != null ) {
            m_spriteFlash0.SetPos( center );
            m_spriteFlash0.StartFadeIn();
        }
        if( m_spriteFlash1 != null ) {
            m_spriteFlash1.SetPos( center );
            m_spriteFlash1.StartFadeIn();
        }
        // Runs while the ship is still HIDDEN. It only reads grid data and may start the popup
        // score.
        DoCheckPerfectHit();

        //se
        if( m_shipType == XSHIP_TYPE.SUBMARINE ) {
            m_gameManager.AudioManager.Play( "Sound/ExplosionSub" );
        } else {
            m_gameManager.AudioManager.Play( "Sound/ExplosionShip" );
        }

        SetAlpha( 0.0f );
        m_state = STATE.FADEIN;
        m_localTime = 0.0f;
    }

    public void StartReveal() {
        // A reveal always restarts from transparent, whatever the current alpha is.
        SetAlpha( 0.0f );
        m_state = STATE.REVEAL;
        m_localTime = 0.0f;
    }

    public void StopFlashEffects( float delay ) {
        // Passes the delay to both submarine flashes; ships without flashes are unaffected.
        if( m_spriteFlash0 != null ) m_spriteFlash0.StartFadeOut( delay );
        if( m_spriteFlash1 != null ) m_spriteFlash1.StartFadeOut( delay );
    }

    public bool IsHidden() { return m_state == STATE.HIDDEN; }

    private void CreateShipSprite() {
        JSprite spriteShip = new JSprite( m_gameManager );
        spriteShip.SetPixelPerfect( true );
        spriteShip.Create( "SpriteManager_Static" );
        // Picks the atlas cell by ship type. A type not listed keeps the sprite's default UV
        // position.
        if( m_shipType == XSHIP_TYPE.SUBMARINE ) {
            spriteShip.SetUVPos( 0, 384 );
        } else if( m_shipType == XSHIP_TYPE.SMALL ) {
            spriteShip.SetUVPos( 0, 448 );
        } else if( m_shipType == XSHIP_TYPE.MEDIUM ) {
            spriteShip.SetUVPos( 0, 320 );
        } else if( m_shipType == XSHIP_TYPE.LARGE ) {
            spriteShip.SetUVPos( 192, 448 );
        } else if( m_shipType == XSHIP_TYPE.MOTHER ) {
            spriteShip.SetUVPos( 256, 320 );
        }

        float gridSize = m_gameManager.GridManager.GridSize;
        // The atlas uses 64 texels per grid cell, so the UV size and the on-screen size both scale
        // with the cell counts, taken while horizontal.
        spriteShip.SetUVSize( 64 * GetShipSizeX(), 64 * GetShipSizeY() );
        spriteShip.SetSize( gridSize * GetShipSizeX(), gridSize * GetShipSizeY() );
        // Offsets the sprite centre by half of the ship's extra cells: a 4-by-1 ship on a 40-unit
        // grid gets (60, 0), one and a half cells.
        spriteShip.SetPosOffset( gridSize * 0.5f * (GetShipSizeX() - 1), gridSize * 0.5f * (GetShipSizeY() - 1) );
        spriteShip.SetDrawLayer( 80 );
        m_spriteList.Add( spriteShip );
    }

    private void CreateBossSprites() {
        // Chosen once per ship from JTools.RandomI(0, 4), and used by every XBossGrid call for
        // this ship from then on.
        m_bossRot = (XBOSS_ROT)JTools.RandomI( 0, 4 );

        int sizeX = XBossGrid.GetSizeX( m_bossType, m_bossRot );
        int sizeY = XBossGrid.GetSizeY( m_bossType, m_bossRot );
        for( int y = 0; y < sizeY; y++ ) {
            for( int x = 0; x < sizeX; x++ ) {
                XBOSS_PART part = XBossGrid.GetPart( m_bossType, m_bossRot, x, y );
                // NONE and INVISIBLE cells get no sprite. MAIN, SUB0 and the SUB1, ROADV and ROADH
                // parts draw 3-by-3, 2-by-2 and one-cell sprites respectively, each offset by its
                // cell position.
                if( part == XBOSS_PART.NONE || part == XBOSS_PART.INVISIBLE ) continue;

                float gridSize = m_gameManager.GridManager.GridSize;
                JSprite spriteShip = new JSprite( m_gameManager );
                spriteShip.SetPixelPerfect( true );
                spriteShip.Create( "SpriteManager_Static" );
                if( part == XBOSS_PART.MAIN ) {
                    spriteShip.SetUVPos( 320, 128 );
                    spriteShip.SetUVSize( 192, 192 );
                    spriteShip.SetSize( gridSize * 3, gridSize * 3 );

                } else if( part == XBOSS_PART.SUB0 ) {
                    spriteShip.SetUVPos( 0, 128 );
                    spriteShip.SetUVSize( 128, 128 );
                    spriteShip.SetSize( gridSize * 2, gridSize * 2 );

                } else if( part == XBOSS_PART.SUB1 ) {
                    spriteShip.SetUVPos( 128, 128 );
                    spriteShip.SetUVSize( 64, 64 );
                    spriteShip.SetSize( gridSize, gridSize );

                } else if( part == XBOSS_PART.ROADV ) {
                    spriteShip.SetUVPos( 192, 128 );
                    spriteShip.SetUVSize( 64, 64 );
                    spriteShip.SetSize( gridSize, gridSize );

                } else if( part == XBOSS_PART.ROADH ) {
                    spriteShip.SetUVPos( 256, 128 );
                    spriteShip.SetUVSize( 64, 64 );
                    spriteShip.SetSize( gridSize, gridSize );
                }
                spriteShip.SetPosOffset( gridSize * x, gridSize * y );
                spriteShip.SetDrawLayer( 80 );
                m_spriteList.Add( spriteShip );
            }
        }
    }

    private void BuildOccupiedOffsetList() {
        m_occupiedOffsetList.Clear();
        int sizeX = GetShipSizeX();
        int sizeY = GetShipSizeY();
        if( m_shipType == XSHIP_TYPE.BOSS ) {
            for( int y = 0; y < sizeY; y++ ) {
                for( int x = 0; x < sizeX; x++ ) {
                    XBOSS_PART part = XBossGrid.GetPart( m_bossType, m_bossRot, x, y );
                    // Only NONE is skipped here, so INVISIBLE boss cells count as occupied even
                    // though CreateBossSprites draws nothing on them.
                    if( part == XBOSS_PART.NONE ) continue;
                    m_occupiedOffsetList.Add( new JIntVector2( x, y ) );
                }
            }
        } else {
            // Regular ships fill their whole rectangle, so a 1-by-3 ship gets offsets (0,0), (0,1)
            // and (0,2).
            for( int y = 0; y < sizeY; y++ ) {
                for( int x = 0; x < sizeX; x++ ) {
                    m_occupiedOffsetList.Add( new JIntVector2( x, y ) );
                }
            }
        }
    }

    /// <summary>
    /// Averages the world centres of the occupied cells: cells centred at x 10, 30 and 50 give x
    /// 30. With no occupied cells it returns (0, 0).
    /// </summary>
    private Vector2 FindCenterPos() {
        Vector2 center = new Vector2( 0.0f, 0.0f );
        if( m_occupiedOffsetList.Count > 0 ) {
            for( int i = 0; i < m_occupiedOffsetList.Count; i++ ) {
                XGridInfo gridInfo = m_gameManager.GridManager.GetGridInfoAt( GetOccupiedGridPos( i ) );
                center.x += gridInfo.m_worldPosCenter.x;
                center.y += gridInfo.m_worldPosCenter.y;
            }
            center.x /= m_occupiedOffsetList.Count;
            center.y /= m_occupiedOffsetList.Count;
        }
        return center;
    }

    /// <summary>
    /// Awards a bonus when the shots that hit this ship form an unbroken run of fire counts. The
    /// cells' m_fireCountIndex values are scanned for their min and max, then every index in
    /// between must appear on at least one cell, and several cells may share an index. Indices 3,
    /// 4, 4, 5 pass; 3 and 5 alone fail because 4 is missing. Submarines never get this bonus.
    /// </summary>
    private void DoCheckPerfectHit() {
        if( m_shipType == XSHIP_TYPE.SUBMARINE ) return;

        int minFireCountIndex = int.MaxValue;
        int maxFireCountIndex = int.MinValue;
        for( int i = 0; i < m_occupiedOffsetList.Count; i++ ) {
            XGridInfo gridInfo = m_gameManager.GridManager.GetGridInfoAt( GetOccupiedGridPos( i ) );
            minFireCountIndex = JTools.MinI( gridInfo.m_fireCountIndex, minFireCountIndex );
            maxFireCountIndex = JTools.MaxI( gridInfo.m_fireCountIndex, maxFireCountIndex );
        }
        bool everyFireHit = true;
        for( int fireCountIndex = minFireCountIndex; fireCountIndex <= maxFireCountIndex; fireCountIndex++ ) {
            bool fireHitShip = false;
            for( int i = 0; i < m_occupiedOffsetList.Count; i++ ) {
                XGridInfo gridInfo = m_gameManager.GridManager.GetGridInfoAt( GetOccupiedGridPos( i ) );
                if( gridInfo.m_fireCountIndex == fireCountIndex ) {
                    fireHitShip = true;
                    break;
                }
            }
            if( fireHitShip == false ) {
                everyFireHit = false;
                break;
            }
        }
        if( everyFireHit ) {
            // The bonus comes from XGlobal.PerfectHitBonus with the occupied cell count, and the
            // popup appears at the ship's centre.
            int bonus = XGlobal.PerfectHitBonus( m_occupiedOffsetList.Count );
            m_popupScore.SetPos( FindCenterPos() );
            m_popupScore.StartPerfectHit( bonus, 1.5f );
        }
    }
}

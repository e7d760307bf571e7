/*
 * Builds and runs a rectangular board of cells for a ship-bombing game. Create lays out cell
 * positions, adds water, radar, grid, frame, flag, score-popup and highlight sprites, and places
 * ships at random. Update then advances every owned object each frame and pulses the highlight
 * alpha. Cells live in one flat row-major list indexed y*width+x; ConvertGridPosToIndex computes
 * that index and every position lookup relies on it. Destroy empties every list and zeroes the
 * ship counts, so Create can then rebuild the board from nothing.
 */
using UnityEngine;
using System.Collections.Generic;

//=========================================
// Grid manager
//=========================================
public class XGridManager
{
	private XGameManager m_gameManager;
	
	// Sprite list
	private List<JSprite>		m_spriteList	= new List<JSprite>();
	// Non updated sprite list
	private List<JSprite>		m_spriteListNU	= new List<JSprite>();
	
	// World graphics scale
	private float				m_gridScale		= 1.0f;
	
	// Grid
	private JIntVector2			m_gridNum;
	/// <summary>
	/// Side length of one cell in world units, rounded to an integer in BuildGrid.
	/// </summary>
	private int					m_gridSize;
	/// <summary>
	/// Row-major: the cell at (x, y) sits at index y*m_gridNum.x + x.
	/// </summary>
	private List<XGridInfo>		m_gridInfoList	= new List<XGridInfo>();
	private List<XShip>			m_shipList		= new List<XShip>();
	/// <summary>
	/// Counts only ships that were actually placed; ships skipped during placement are not counted.
	/// </summary>
	private int[]				m_shipCreatedCount = new int[(int)XSHIP_TYPE.MAX];
	/// <summary>
	/// Holds popups for ship cells only, so it can be shorter than m_gridInfoList.
	/// </summary>
	private List<XPopupScore>	m_popupScoreList = new List<XPopupScore>();
	
	// Highlight flashing
	private float				m_highlightTime;
	
	// Highlight center (for summary)
	private Vector2				m_highlightCenterPos;
	
	// Radar grid
	private List<XSpriteRadarGrid>	m_radarGridList = new List<XSpriteRadarGrid>();
	
	/// <summary>
	/// Only stores the back reference; the board has no cells or sprites until Create is called.
	/// </summary>
	public XGridManager( XGameManager gameManager )
	{
		// Back reference
		m_gameManager = gameManager;
	}
	
	/// <summary>
	/// GridNum, GridSize and GridScale hold meaningful values only after Create has run BuildGrid.
	/// </summary>
	public JIntVector2 GridNum
	{
		get { return m_gridNum; }
	}
	
	public int GridSize
	{
		get { return m_gridSize; }
	}
	
	public float GridScale
	{
		get { return m_gridScale; }
	}
	
	/// <summary>
	/// Destroys ships, sprites, popups and radar grids and nulls each slot before clearing its
	/// list. Cell infos are only dropped from their list, and ship counts go to zero so
	/// GetShipCreatedCount reads 0 until the next Create.
	/// </summary>
	public void Destroy()
	{
		// Delete sprites
		for( int i = 0; i < m_shipList.Count; i ++ )
		{
			m_shipList[i].Destroy();
			m_shipList[i] = null;
		}
		m_shipList.Clear();

		for( int i = 0; i < m_spriteList.Count; i ++ )
		{
			m_spriteList[i].Destroy();
			m_spriteList[i] = null;
		}
		m_spriteList.Clear();
		
		for( int i = 0; i < m_spriteListNU.Count; i ++ )
		{
			m_spriteListNU[i].Destroy();
			m_spriteListNU[i] = null;
		}
		m_spriteListNU.Clear();
		
		for( int i = 0; i < m_popupScoreList.Count; i ++ )
		{
			m_popupScoreList[i].Destroy();
			m_popupScoreList[i] = null;
		}
		m_popupScoreList.Clear();
		
		for( int i = 0; i < m_radarGridList.Count; i ++ )
		{
			m_radarGridList[i].Destroy();
			m_radarGridList[i] = null;
		}
		m_radarGridList.Clear();
		
		// Destroy grid info
		m_gridInfoList.Clear();
		
		// Reset
		for( int i = 0; i < (int)XSHIP_TYPE.MAX; i ++ )
		{
			m_shipCreatedCount[i] = 0;
		}
	}
	
	/// <summary>
	/// Order matters: BuildGrid must come first because every later step reads m_gridInfoList.
	/// Ships must be placed before flags and score popups, because those steps read each cell's
	/// ShipType.
	/// </summary>
	public void Create( XLevelInfo levelInfo )
	{
		BuildGrid( levelInfo.m_levelGridNum.x, levelInfo.m_levelGridNum.y );
		
		BuildGridSprites();
		BuildShipSprites( levelInfo.m_levelShipCount, levelInfo.m_bossType );
		BuildFlagSprites();
		BuildScoreNumberDisplays();
		
		BuildHighlightSprites();
	}
	
	public void Update( float deltaTime )
	{
		m_highlightTime += deltaTime;
		
		// Gridinfo
		for( int i = 0; i < m_gridInfoList.Count; i ++ )
		{
			m_gridInfoList[i].Update( deltaTime );
		}
		
		// Ship
		for( int i = 0; i < m_shipList.Count; i ++ )
		{
			m_shipList[i].Update( deltaTime );
		}
		
		// Spritelist
		for( int i = 0; i < m_spriteList.Count; i ++ )
		{
			m_spriteList[i].Update( deltaTime );
		}
		
		// Popup score
		for( int i = 0; i < m_popupScoreList.Count; i ++ )
		{
			m_popupScoreList[i].Update( deltaTime );
		}
		
		// Radar grids
		for( int i = 0; i < m_radarGridList.Count; i ++ )
		{
			m_radarGridList[i].Update( deltaTime );
		}
		
		// Highlights
		float timeNorm = JTools.NormalizeF( m_highlightTime, 0.0f, 0.5f );
		// The pulse makes alpha swing around 0.38 by up to 0.15, so a highlighted cell ranges from
		// 0.23 to 0.53.
		float sin = Mathf.Sin( timeNorm/0.5f * Mathf.PI*2.0f );
		float alpha = 0.38f + sin * 0.15f;
		// Alpha is rewritten for every cell each frame, so callers only need to set Highlighted; a
		// cell that is not highlighted is forced back to 0.
		for( int i = 0; i < m_gridInfoList.Count; i ++ )
		{
			XGridInfo gridInfo = m_gridInfoList[i];
			if( gridInfo.Highlighted )
			{
				gridInfo.m_spriteHighlightRef.SetAlpha( alpha );
			}
			else
			{
				gridInfo.m_spriteHighlightRef.SetAlpha( 0.0f );
			}
		}
	}
	
	public int GetGridInfoCount()
	{
		return m_gridInfoList.Count;
	}
	
	/// <summary>
	/// An off-board position converts to -1, and the list indexer then throws, so callers must pass
	/// positions inside the board.
	/// </summary>
	public XGridInfo GetGridInfoAt( JIntVector2 gridPos )
	{
		return GetGridInfoAt( ConvertGridPosToIndex(gridPos) );
	}
	
	public XGridInfo GetGridInfoAt( int index )
	{
		return m_gridInfoList[index];
	}
	
	// Returns the index.  Note we shouldn't count on ship index's unchanged.
	public int GetCollidedGridIndexAt( Vector2 checkPos )
	{
		// Linear scan that returns the first cell whose CheckCollision accepts the point, or -1
		// when no cell does.
		for( int i = 0; i < m_gridInfoList.Count; i ++ )
		{
			if( m_gridInfoList[i].CheckCollision( checkPos ) )
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Only clears the flags; the visible alpha drops to 0 on the next Update.
	/// </summary>
	public void ResetHighlights()
	{
		for( int i = 0; i < m_gridInfoList.Count; i ++ )
		{
			m_gridInfoList[i].Highlighted = false;
		}
		m_highlightCenterPos = Vector2.zero;
	}
	
	public void ResetHighlightTime()
	{
		m_highlightTime = 0.0f;
	}
	
	/// <summary>
	/// Zeroing alpha first keeps a stale pulse value from showing until the next Update sets it
	/// again.
	/// </summary>
	public void ShowHighlights( bool bShow )
	{
		for( int i = 0; i < m_gridInfoList.Count; i ++ )
		{
			// Also, reset the highlighting
			m_gridInfoList[i].m_spriteHighlightRef.SetAlpha( 0.0f );
			m_gridInfoList[i].m_spriteHighlightRef.Show( bShow );
		}
	}
	
	/// <summary>
	/// Off-board positions are ignored, so a caller can highlight a pattern around an edge cell
	/// without clipping it first.
	/// </summary>
	public void HighlightGridAt( int gridPosX, int gridPosY )
	{
		int index = ConvertGridPosToIndex(gridPosX, gridPosY);
		if( index >= 0 )
		{
			m_gridInfoList[index].Highlighted = true;
		}
	}
	
	/// <summary>
	/// A cell counts only when it is both highlighted and still reports IsAvailableForBomb.
	/// </summary>
	public int GetValidHighlightCount()
	{
		int count = 0;
		
		for( int i = 0; i < m_gridInfoList.Count; i ++ )
		{
			if( m_gridInfoList[i].Highlighted && m_gridInfoList[i].IsAvailableForBomb() )
			{
				count ++;
			}
		}
		
		return count;
	}
	
	/// <summary>
	/// With bOffset the center moves half a cell in x and y, to the corner shared with cell (x+1,
	/// y+1). For example, size 64 and center (100, 200) give (132, 232).
	/// </summary>
	public void SetHighlightCenter( int gridPosX, int gridPosY, bool bOffset )
	{
		m_highlightCenterPos = Vector2.zero;
		int index = ConvertGridPosToIndex(gridPosX, gridPosY);
		if( index >= 0 )
		{
			m_highlightCenterPos = m_gridInfoList[index].m_worldPosCenter;
			if( bOffset )
			{
				float gridSizeHalf = m_gridSize * 0.5f;
				m_highlightCenterPos.x += gridSizeHalf;
				m_highlightCenterPos.y += gridSizeHalf;
			}
		}
	}
	
	public Vector2 GetHighlightCenterPos()
	{
		return m_highlightCenterPos;
	}
	
	public int ConvertGridPosToIndex( JIntVector2 gridPos )
	{
		return ConvertGridPosToIndex(gridPos.x, gridPos.y);
	}
	
	/// <summary>
	/// Example on a board 8 wide: (3, 2) gives 2*8+3 = 19, while (8, 0) or (0, -1) gives -1.
	/// </summary>
	public int ConvertGridPosToIndex( int gridPosX, int gridPosY )
	{
		if( gridPosX < 0 || gridPosX >= m_gridNum.x ||
			gridPosY < 0 || gridPosY >= m_gridNum.y )
		{
			return -1;
		}
		
		return gridPosY * m_gridNum.x + gridPosX;
	}
	
	/// <summary>
	/// The index is not range-checked here, so it must come from a valid lookup.
	/// </summary>
	public void StartProcessBombAt( int gridIndex )
	{
		m_gridInfoList[ gridIndex ].StartProcessBomb();
	}
	
	/// <summary>
	/// Reflects ships that were placed, not the counts requested by the level.
	/// </summary>
	public int GetShipCreatedCount( XSHIP_TYPE shipType )
	{
		return m_shipCreatedCount[ (int)shipType ];
	}
	
	public void RevealAllHiddenShips()
	{
		for( int i = 0; i < m_shipList.Count; i ++ )
		{
			if( m_shipList[i].IsHidden() )
			{
				m_shipList[i].StartReveal();
			}
		}
	}
	
	/// <summary>
	/// Called on every ship, whatever its type.
	/// </summary>
	public void StopSubmarineFlashEffects( float delay )
	{
		for( int i = 0; i < m_shipList.Count; i ++ )
		{
			m_shipList[i].StopFlashEffects( delay );
		}
	}

	/// <summary>
	/// Checks the per-cell popups and each ship's own popup; null entries are skipped, and any
	/// popup not in HIDDEN returns false.
	/// </summary>
	public bool AllPopupScoreHidden()
	{
		// Check grid popup scores
		for( int i = 0; i < m_popupScoreList.Count; i ++ )
		{
			if( m_popupScoreList[i] != null && (m_popupScoreList[i].State != XPopupScore.STATE.HIDDEN) )
			{
				return false;
			}
		}
		
		// Check ship popup scores
		for( int i = 0; i < m_shipList.Count; i ++ )
		{
			if( m_shipList[i].PopupScore != null && (m_shipList[i].PopupScore.State != XPopupScore.STATE.HIDDEN) )
			{
				return false;
			}
		}
		
		return true;
	}
	
	public void StartFadeInRadarGrids()
	{
		for( int i = 0; i < m_radarGridList.Count; i ++ )
		{
			m_radarGridList[i].StartFadeIn();
		}
	}
	
	public void StartFadeOutRadarGrids()
	{
		for( int i = 0; i < m_radarGridList.Count; i ++ )
		{
			m_radarGridList[i].StartFadeOut();
		}
	}
	
	// Returns percentage value in whole number unit.  e.g. 33.3||% is 33.3 as return value.
	public float CalculateHitRate()
	{
		// Only cells in state BOMBED are counted, and a bombed cell counts as a hit when it holds
		// a ship type other than NONE.
		int totalBombedGrids = 0;
		int totalHitGrids = 0;
		
		for( int i = 0; i < m_gridInfoList.Count; i ++ )
		{
			if( m_gridInfoList[i].State == XGridInfo.STATE.BOMBED )
			{
				totalBombedGrids ++;
				if( m_gridInfoList[i].ShipType != XSHIP_TYPE.NONE )
				{
					totalHitGrids ++;
				}
			}
		}
		
		if( totalBombedGrids == 0 )
		{
			return 0.0f;
		}
		
		// Example: 3 hits in 9 bombed cells give 33.333..., times 10 is 333.33, the int cast
		// truncates to 333, and dividing by 10 gives 33.3. With no bombed cells the method returns
		// 0 before this division.
		float hitRate = ((float)totalHitGrids/(float)totalBombedGrids)*100.0f;
		
		// Format the hit rate (floor used deliberately)
		hitRate = (int)(hitRate*10.0f)/10.0f;
		
		return hitRate;
	}
	
	
	
	
	//-----------------------------------------
	// Private
	private void BuildGrid( int gridNumX, int gridNumY )
	{
		// Get the grid number and compute how big each grid is

		// First, compute the best fit grid scale
		m_gridScale = 1.0f;
		// Example: 6 columns give 1.0 + (9-6)*0.1 = 1.3 and 8 columns give 1.1, while 9 or more
		// stay at 1.0.
		if( gridNumX <= 8 )
		{
			m_gridScale += (9-gridNumX) * 0.1f;
		}
		
		m_gridNum.x	= gridNumX;
		m_gridNum.y = gridNumY;
		// Adding 0.5 before the int cast rounds the positive size to the nearest integer.
		m_gridSize	= (int)(XGlobal.SIZE_GRID * m_gridScale + 0.5f);
		
		int sizeHalf = m_gridSize/2;
		
		int totalGridSizeX = m_gridSize * m_gridNum.x;
		int totalGridSizeY = m_gridSize * m_gridNum.y;
		
		// Determine scene graphics placement
		// Starting position for the left/top edge
		int startingPosX = -(totalGridSizeX/2) + sizeHalf;
		// Centers the block on x = 0 and on POSY_GRID_CENTER in y. For example, size 64 and 4
		// columns give total 256 and start -128+32 = -96, so the centers are -96, -32, 32 and 96.
		int startingPosY = -(totalGridSizeY/2) + sizeHalf + (int)XGlobal.POSY_GRID_CENTER;
		
		// Rows form the outer loop, so insertion order matches the index from
		// ConvertGridPosToIndex.
		for( int j = 0; j < m_gridNum.y; j ++ )
		{
			for( int i = 0; i < m_gridNum.x; i ++ )
			{
				float gridCenterPosX	= startingPosX + i*m_gridSize;
				float gridCenterPosY	= startingPosY + j*m_gridSize;
				
				// Create grid info
				XGridInfo gridInfo		= new XGridInfo( m_gameManager );
				gridInfo.m_gridPos		= new JIntVector2( i, j );
				
				gridInfo.m_worldPosCenter = new Vector2( gridCenterPosX, gridCenterPosY );
				// Each cell's bounding box runs from one corner to the other around the center,
				// sizeHalf out on each side.
				gridInfo.m_worldPos0	= new Vector2( gridCenterPosX-sizeHalf, gridCenterPosY-sizeHalf );
				gridInfo.m_worldPos1	= new Vector2( gridCenterPosX+sizeHalf, gridCenterPosY+sizeHalf );
				
				m_gridInfoList.Add( gridInfo );
			}
		}
	}
	
	
	/// <summary>
	/// Each cell gets four sprites. Base and surface go to the updated list, the radar sprite goes
	/// to its own list so it can be faded as a group, and the unit grid goes to the non-updated
	/// list.
	/// </summary>
	private void BuildGridSprites()
	{
		// Grids
		for( int i = 0; i < m_gridInfoList.Count; i ++ )
		{
			XGridInfo gridInfo	= m_gridInfoList[i];
			float posX			= gridInfo.m_worldPosCenter.x;
			float posY			= gridInfo.m_worldPosCenter.y;
			
			// Water bg
			XSpriteWaterBase spriteBase = new XSpriteWaterBase( m_gameManager );
			spriteBase.Create();
			spriteBase.SetSize( m_gridSize, m_gridSize );
			spriteBase.SetPos( new Vector3(posX, posY) );
			spriteBase.DoTransform();
			m_spriteList.Add( spriteBase );
			
			// Water surface
			XSpriteWaterSurface spriteSurface = new XSpriteWaterSurface( m_gameManager );
			spriteSurface.Create( gridInfo.m_gridPos );
			spriteSurface.SetSize( m_gridSize, m_gridSize );
			spriteSurface.SetPos( new Vector3(posX, posY) );
			spriteSurface.DoTransform();
			m_spriteList.Add( spriteSurface );
			
			// Radar sprite
			XSpriteRadarGrid spriteRadarGrid = new XSpriteRadarGrid( m_gameManager );
			spriteRadarGrid.Create();
			spriteRadarGrid.SetSize( m_gridSize, m_gridSize );
			spriteRadarGrid.SetPos( new Vector3(posX, posY) );
			m_radarGridList.Add( spriteRadarGrid );
			
			// Grid sprite(unit)
			XSpriteGrid spriteGrid = new XSpriteGrid( m_gameManager );
			spriteGrid.Create();
			spriteGrid.SetSize( m_gridSize, m_gridSize );
			spriteGrid.SetPos( new Vector3(posX, posY) );
			spriteGrid.DoTransform();
			m_spriteListNU.Add( spriteGrid );
		}
		
		// Grid frames (frame outside the main grids)
		// U
		for( int i = 0; i < m_gridNum.x; i ++ )
		{
			// Edge frames sit one cell outside the board. UV frames 0 to 3 are for the row-0 side,
			// the last-row side, the column-0 side and the last-column side, placed in that order
			// by these four loops.
			XGridInfo gridInfo	= GetGridInfoAt( ConvertGridPosToIndex(i, 0) );
			float posX			= gridInfo.m_worldPosCenter.x;
			float posY			= gridInfo.m_worldPosCenter.y - m_gridSize;
			
			XSpriteGridFrame spriteBase = new XSpriteGridFrame( m_gameManager );
			spriteBase.Create();
			spriteBase.SetUVFrameIndex( 0 );
			spriteBase.SetSize( m_gridSize, m_gridSize );
			spriteBase.SetPos( new Vector3(posX, posY) );
			spriteBase.DoTransform();
			m_spriteListNU.Add( spriteBase );
		}
		
		// D
		for( int i = 0; i < m_gridNum.x; i ++ )
		{
			XGridInfo gridInfo	= GetGridInfoAt( ConvertGridPosToIndex(i, m_gridNum.y-1) );
			float posX			= gridInfo.m_worldPosCenter.x;
			float posY			= gridInfo.m_worldPosCenter.y + m_gridSize;
			
			XSpriteGridFrame spriteBase = new XSpriteGridFrame( m_gameManager );
			spriteBase.Create();
			spriteBase.SetUVFrameIndex( 1 );
			spriteBase.SetSize( m_gridSize, m_gridSize );
			spriteBase.SetPos( new Vector3(posX, posY) );
			spriteBase.DoTransform();
			m_spriteListNU.Add( spriteBase );
		}
		
		// L
		for( int i = 0; i < m_gridNum.y; i ++ )
		{
			XGridInfo gridInfo	= GetGridInfoAt( ConvertGridPosToIndex(0, i) );
			float posX			= gridInfo.m_worldPosCenter.x - m_gridSize;
			float posY			= gridInfo.m_worldPosCenter.y;
			
			XSpriteGridFrame spriteBase = new XSpriteGridFrame( m_gameManager );
			spriteBase.Create();
			spriteBase.SetUVFrameIndex( 2 );
			spriteBase.SetSize( m_gridSize, m_gridSize );
			spriteBase.SetPos( new Vector3(posX, posY) );
			spriteBase.DoTransform();
			m_spriteListNU.Add( spriteBase );
		}
		
		// R
		for( int i = 0; i < m_gridNum.y; i ++ )
		{
			XGridInfo gridInfo	= GetGridInfoAt( ConvertGridPosToIndex(m_gridNum.x-1, i) );
			float posX			= gridInfo.m_worldPosCenter.x + m_gridSize;
			float posY			= gridInfo.m_worldPosCenter.y;
			
			XSpriteGridFrame spriteBase = new XSpriteGridFrame( m_gameManager );
			spriteBase.Create();
			spriteBase.SetUVFrameIndex( 3 );
			spriteBase.SetSize( m_gridSize, m_gridSize );
			spriteBase.SetPos( new Vector3(posX, posY) );
			spriteBase.DoTransform();
			m_spriteListNU.Add( spriteBase );
		}
		
		// Corners
		{
		// UL
		XGridInfo gridInfoLU	= GetGridInfoAt( ConvertGridPosToIndex(0, 0) );
		// The corners sit diagonally outside the four corner cells and use UV frames 4 to 7. This
		// needs a board at least 1x1, since position lookups here would throw on an empty board.
		float posX				= gridInfoLU.m_worldPosCenter.x - m_gridSize;
		float posY				= gridInfoLU.m_worldPosCenter.y - m_gridSize;
		XSpriteGridFrame spriteBaseLU = new XSpriteGridFrame( m_gameManager );
		spriteBaseLU.Create();
		spriteBaseLU.SetUVFrameIndex( 4 );
		spriteBaseLU.SetSize( m_gridSize, m_gridSize );
		spriteBaseLU.SetPos( new Vector3(posX, posY) );
		spriteBaseLU.DoTransform();
		m_spriteListNU.Add( spriteBaseLU );
		
		// UR
		XGridInfo gridInfoRU	= GetGridInfoAt( ConvertGridPosToIndex(m_gridNum.x-1, 0) );
		posX					= gridInfoRU.m_worldPosCenter.x + m_gridSize;
		posY					= gridInfoRU.m_worldPosCenter.y - m_gridSize;
		XSpriteGridFrame spriteBaseRU = new XSpriteGridFrame( m_gameManager );
		spriteBaseRU.Create();
		spriteBaseRU.SetUVFrameIndex( 5 );
		spriteBaseRU.SetSize( m_gridSize, m_gridSize );
		spriteBaseRU.SetPos( new Vector3(posX, posY) );
		spriteBaseRU.DoTransform();
		m_spriteListNU.Add( spriteBaseRU );
		
		// DL
		XGridInfo gridInfoLD	= GetGridInfoAt( ConvertGridPosToIndex(0, m_gridNum.y-1) );
		posX					= gridInfoLD.m_worldPosCenter.x - m_gridSize;
		posY					= gridInfoLD.m_worldPosCenter.y + m_gridSize;
		XSpriteGridFrame spriteBaseLD = new XSpriteGridFrame( m_gameManager );
		spriteBaseLD.Create();
		spriteBaseLD.SetUVFrameIndex( 6 );
		spriteBaseLD.SetSize( m_gridSize, m_gridSize );
		spriteBaseLD.SetPos( new Vector3(posX, posY) );
		spriteBaseLD.DoTransform();
		m_spriteListNU.Add( spriteBaseLD );
		
		// DR
		XGridInfo gridInfoRD	= GetGridInfoAt( ConvertGridPosToIndex(m_gridNum.x-1, m_gridNum.y-1) );
		posX					= gridInfoRD.m_worldPosCenter.x + m_gridSize;
		posY					= gridInfoRD.m_worldPosCenter.y + m_gridSize;
		XSpriteGridFrame spriteBaseRD = new XSpriteGridFrame( m_gameManager );
		spriteBaseRD.Create();
		spriteBaseRD.SetUVFrameIndex( 7 );
		spriteBaseRD.SetSize( m_gridSize, m_gridSize );
		spriteBaseRD.SetPos( new Vector3(posX, posY) );
		spriteBaseRD.DoTransform();
		m_spriteListNU.Add( spriteBaseRD );
		}
	}
	
	/// <summary>
	/// Types are placed from the highest enum value down to 0, so higher types claim cells before
	/// lower ones. levelShipCount must have at least XSHIP_TYPE.MAX entries.
	/// </summary>
	private void BuildShipSprites( int[] levelShipCount, XBOSS_TYPE bossType )
	{
		// Iterate backwards (to sort ship num descending order)
		for( int k = (int)XSHIP_TYPE.MAX-1; k >= 0; k -- )
    	{
			for( int i = 0; i < levelShipCount[k]; i ++ )
			{
				// Create ship
				XShip ship = new XShip( m_gameManager, (XSHIP_TYPE)k, bossType );
				ship.Create();
				
				// Check if the ship can fit in the grid
				int maxSize = Mathf.Max( ship.GetShipSizeX(), ship.GetShipSizeY() );
				if( maxSize > m_gridNum.x || maxSize > m_gridNum.y )
				{
					JTools.Log( "Grid is not big enough for the ship." );
					ship.Destroy();
					ship = null;
					continue;
				}
				
				// Find an available grid
				// - assume the base of the ship is top-left grid.
				// - try number of times
				int tryNum		= 0;
				int randPosX	= 0;
				int randPosY	= 0;
				// Each of up to 100 tries picks a random orientation first, then a pivot whose
				// range depends on the sizes read after Horizontal is set.
				while( tryNum < 100 )
				{
			    	tryNum ++;
			    	
			    	// Random position
					ship.Horizontal		= JTools.RandomB();
					randPosX 			= JTools.RandomI( 0, m_gridNum.x - (ship.GetShipSizeX()-1));
					randPosY			= JTools.RandomI( 0, m_gridNum.y - (ship.GetShipSizeY()-1));
					
					ship.PivotGridPos	= new JIntVector2( randPosX, randPosY );
					
					// Validate
					if( ship.IsSpotAvailable() )
					{
						// Passed
						break;
					}
				}
				
				// If failed...
				if( !ship.IsSpotAvailable() )
				{
					// Checked again because the loop also ends when tries run out. The ship is
					// dropped, so the level can end up with fewer ships than requested.
					JTools.Log( "Could not find a spot for the ship." ); 
					ship.Destroy();
					ship = null;
					continue;
				}
				
				// Get the ship position by the first grid
				// Center of 0,0 is the base position
				XGridInfo gridInfo = GetGridInfoAt( ship.PivotGridPos );
				// The ship is positioned at the center of its pivot cell.
				ship.SetPos( gridInfo.m_worldPosCenter );
				ship.DoTransform();
				m_shipList.Add( ship );
				
				// Update grid info with the ship type
				// - also keep the pivot grid position
				for( int j = 0; j < ship.GetOccupiedGridNum(); j ++ )
				{
					// Each occupied cell records the ship type and the ship itself, and the flags
					// and score popups built later depend on these values.
					XGridInfo gridInfoNew = GetGridInfoAt( ship.GetOccupiedGridPos(j) );
					gridInfoNew.ShipType = (XSHIP_TYPE)k;
					gridInfoNew.m_shipRef = ship;
				}
				
				// Add total num
				m_shipCreatedCount[ k ] ++;
			}
		}
	}
	
	/// <summary>
	/// Every cell gets a flag, including empty ones, whose type is NONE.
	/// </summary>
	private void BuildFlagSprites()
	{
		for( int i = 0; i < m_gridInfoList.Count; i ++ )
		{
			XSpriteFlag flag = new XSpriteFlag( m_gameManager, m_gridInfoList[i].ShipType );
			flag.Create();
			flag.SetSize( m_gridSize, m_gridSize );
			flag.SetPos( m_gridInfoList[i].m_worldPosCenter );
			flag.DoTransform();
			m_spriteList.Add( flag );
			
			// Keep the ref
			m_gridInfoList[i].m_spriteFlagRef = flag;
		}
	}
	
	/// <summary>
	/// Popups are scaled by the grid scale so they match the cell size.
	/// </summary>
	private void BuildScoreNumberDisplays()
	{
		for( int i = 0; i < m_gridInfoList.Count; i ++ )
		{
			// Only for ships
			if( m_gridInfoList[i].ShipType != XSHIP_TYPE.NONE )
			{
				XPopupScore popupScore = new XPopupScore( m_gameManager );
				popupScore.Create();
				popupScore.SetScale( m_gridScale );
				popupScore.SetPos( m_gridInfoList[i].m_worldPosCenter );
				m_popupScoreList.Add( popupScore );
				
				// Keep the ref
				m_gridInfoList[i].m_popupScoreRef = popupScore;
			}
		}
	}
	
	/// <summary>
	/// Highlights start invisible and sit in the non-updated list. Update changes their alpha
	/// through each cell's m_spriteHighlightRef instead of calling the sprite's own Update.
	/// </summary>
	private void BuildHighlightSprites()
	{
		for( int i = 0; i < m_gridInfoList.Count; i ++ )
		{
			XSpriteHighlight hl = new XSpriteHighlight( m_gameManager );
			hl.Create();
			hl.SetSize( m_gridSize, m_gridSize );
			hl.SetPos( m_gridInfoList[i].m_worldPosCenter );
			hl.SetAlpha( 0.0f );
			hl.DoTransform();
			// NU
			m_spriteListNU.Add( hl );
			
			// Keep the ref
			m_gridInfoList[i].m_spriteHighlightRef = hl;
		}
	}
}

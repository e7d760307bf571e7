/*
 * Builds the stats page as a flat list of text and number displays, each paired by index with an
 * offset from one shared reference point. Create has to run first: it lays out the rank header, a
 * header for each world column plus a total column, and a grid of number displays, all hidden.
 * Each Update places every display at the reference point plus its own offset, so changing
 * m_refPos with SetRefPosX or SetRefPosY slides the whole page. UpdateStats copies values from
 * XGlobal into the displays, and Show turns them all on or off. Destroy empties both lists, so
 * Create is needed again before the page is reused.
 */
using UnityEngine;
using System.Collections.Generic;

// The title's STATS page: the player's rank, and per world and in total the saved stats.
public class XStatsScreen {
	/// <summary>
	/// Glyphs in the order of the sheet's cells. JTextDisplay upper-cases text and looks up each
	/// character's index here; a character that is missing is hidden but still takes up its width.
	/// </summary>
	const string CHARACTER_MAP = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?";
	const float TABLE_SCALE = 0.75f;
	/// <summary>
	/// The last column, index NUM_WORLDS, holds the totals.
	/// </summary>
	const int NUM_COLUMNS = XGlobal.NUM_WORLDS + 1;		// Worlds, then total
	static readonly string[] ROW_NAMES = { "HIGH SCORE", "PLAYED", "WON", "SHIPS SUNK", "MEDALS" };

	XTitleManager m_titleManager;
	Vector2 m_refPos = Vector2.zero;

	/// <summary>
	/// Parallel to m_displayPosList: entry i there is the offset of entry i here. Add appends to
	/// both, so they keep the same length.
	/// </summary>
	List<JTextDisplay> m_displayList = new List<JTextDisplay>();
	List<Vector2> m_displayPosList = new List<Vector2>();

	JTextDisplay m_textRankName;
	JNumberDisplay m_numDispNextRank;
	/// <summary>
	/// Rows follow ROW_NAMES, and UpdateStats fills them by the fixed indices 0 to 4, so both must
	/// change together.
	/// </summary>
	JNumberDisplay[,] m_numDispStats = new JNumberDisplay[ ROW_NAMES.Length, NUM_COLUMNS ];

	public XStatsScreen( XTitleManager titleManager ) {
		m_titleManager = titleManager;
	}

	public void Create() {
		AddText( "YOUR RANK:", 0, 300, 1.0f, JTextDisplay.ALIGN.CENTER );
		m_textRankName = AddText( "", 0, 260, 1.0f, JTextDisplay.ALIGN.CENTER );
		m_textRankName.SetColor( XGlobal.COLOR_ORANGE );
		AddText( "REQUIREMENT FOR NEXT RANK:", 60, 200, TABLE_SCALE, JTextDisplay.ALIGN.RIGHT );
		// Left-aligned at x 70, so the number starts just right of the label, which is
		// right-aligned to end at x 60.
		m_numDispNextRank = AddNumber( 70, 200, JTextDisplay.ALIGN.LEFT );

		for( int column=0 ; column<NUM_COLUMNS ; column++ ) {
			// World columns are labelled from 1. If NUM_WORLDS were 3, columns 0 to 2 would read
			// C1 to C3 and column 3 would read TOTAL.
			string name = ( column < XGlobal.NUM_WORLDS ) ? "C" + ( column + 1 ) : "TOTAL";
			AddText( name, ColumnPosX( column ), 120, TABLE_SCALE, JTextDisplay.ALIGN.RIGHT ).SetColor( XGlobal.COLOR_ORANGE );
		}
		for( int row=0 ; row<ROW_NAMES.Length ; row++ ) {
			// Rows step down by 50 units: row 0 sits at y 70 and row 4 at y -130, below the
			// headers at y 120.
			float posY = 70 - 50 * row;
			AddText( ROW_NAMES[row], -300, posY, TABLE_SCALE, JTextDisplay.ALIGN.LEFT );
			for( int column=0 ; column<NUM_COLUMNS ; column++ ) {
				m_numDispStats[row, column] = AddNumber( ColumnPosX( column ), posY, JTextDisplay.ALIGN.RIGHT );
			}
		}
	}

	public void Destroy() {
		for( int i=0 ; i<m_displayList.Count ; i++ ) {
			m_displayList[i].Destroy();
		}
		m_displayList.Clear();
		m_displayPosList.Clear();
	}

	public void Update( float deltaTime ) {
		for( int i=0 ; i<m_displayList.Count ; i++ ) {
			// Positions are recomputed every frame from the current m_refPos, so a change to the
			// reference point shows on the next Update.
			m_displayList[i].SetPos( m_refPos + m_displayPosList[i] );
			// SetPos just marked the display dirty, so each display redraws every frame.
			m_displayList[i].Update( deltaTime );
		}
	}

	/// <summary>
	/// Redraws dirty displays at once, without waiting for the next Update.
	/// </summary>
	public void DoUpdateDisplay() {
		for( int i=0 ; i<m_displayList.Count ; i++ ) {
			m_displayList[i].DoUpdateDisplay();
		}
	}

	public void Show( bool bShow ) {
		for( int i=0 ; i<m_displayList.Count ; i++ ) {
			m_displayList[i].Show( bShow );
		}
	}

	public void SetRefPosX( float posX ) {
		m_refPos.x = posX;
	}

	public void SetRefPosY( float posY ) {
		m_refPos.y = posY;
	}

	// Read the saved stats
	public void UpdateStats() {
		m_textRankName.SetText( XGlobal.GetRankName( XGlobal.m_rank ) );
		if( XGlobal.IsHighestRank( XGlobal.m_rank ) ) {
			// At the highest rank there is no next rank to ask for, so the text N/A is set in
			// place of a number.
			m_numDispNextRank.SetShowText( true );
			m_numDispNextRank.SetText( "N/A" );
		}
		else {
			m_numDispNextRank.SetShowText( false );
			// This asks for rank m_rank + 1, which is only reached when the current rank is not
			// the highest, so that next rank exists.
			m_numDispNextRank.SetNumber( XGlobal.GetRankNumShipsRequired( XGlobal.m_rank + 1 ) );
		}

		// The games-won total is summed here from the per-world values, while the other totals
		// come from XGlobal helpers.
		int totalGamesWon = 0;
		for( int world=0 ; world<XGlobal.NUM_WORLDS ; world++ ) {
			m_numDispStats[0, world].SetNumber( XGlobal.m_highScore[world] );
			m_numDispStats[1, world].SetNumber( XGlobal.m_numGamesPlayed[world] );
			m_numDispStats[2, world].SetNumber( XGlobal.m_numGamesWon[world] );
			m_numDispStats[3, world].SetNumber( XGlobal.m_numShipsSunk[world] );
			m_numDispStats[4, world].SetNumber( XGlobal.m_medalAwarded[world] );
			totalGamesWon += XGlobal.m_numGamesWon[world];
		}
		m_numDispStats[0, XGlobal.NUM_WORLDS].SetNumber( XGlobal.TotalHighScore() );
		m_numDispStats[1, XGlobal.NUM_WORLDS].SetNumber( XGlobal.TotalGamesPlayed() );
		m_numDispStats[2, XGlobal.NUM_WORLDS].SetNumber( totalGamesWon );
		m_numDispStats[3, XGlobal.NUM_WORLDS].SetNumber( XGlobal.TotalShipsSunk() );
		m_numDispStats[4, XGlobal.NUM_WORLDS].SetNumber( XGlobal.NumMedals() );
	}

	float ColumnPosX( int column ) {
		// Right edges of the columns, since the table's numbers are right-aligned: column 0 at 10,
		// column 3 at 310.
		return 10 + 100 * column;
	}

	JTextDisplay AddText( string text, float posX, float posY, float scale, JTextDisplay.ALIGN align ) {
		JTextDisplay textDisp = new JTextDisplay( m_titleManager );
		// Every display uses the same 72 by 512 region at (288, 0), split into 3 by 16 = 48 cells.
		// That matches the 48 characters of CHARACTER_MAP, and each cell is 24 units wide.
		textDisp.Create( "SpriteManager_Misc", CHARACTER_MAP, new JIntVector2( 288, 0 ), new JIntVector2( 72, 512 ), new JIntVector2( 3, 16 ) );
		// Must follow Create, which stores the sprite-manager name and UVs that the new sprites
		// read. It makes 32 slots, and any text past 32 characters is dropped.
		textDisp.SetMaxTextLength( 32 );
		textDisp.SetText( text );
		Add( textDisp, posX, posY, scale, align );
		return textDisp;
	}

	JNumberDisplay AddNumber( float posX, float posY, JTextDisplay.ALIGN align ) {
		JNumberDisplay numDisp = new JNumberDisplay( m_titleManager );
		numDisp.Create( "SpriteManager_Misc", CHARACTER_MAP, new JIntVector2( 288, 0 ), new JIntVector2( 72, 512 ), new JIntVector2( 3, 16 ) );
		numDisp.SetNumDigits( XGlobal.NUM_SCORE_DIGITS );
		numDisp.SetShowZero( false );
		numDisp.SetColor( XGlobal.COLOR_YELLOW );
		Add( numDisp, posX, posY, TABLE_SCALE, align );
		return numDisp;
	}

	void Add( JTextDisplay textDisp, float posX, float posY, float scale, JTextDisplay.ALIGN align ) {
		// Spaces are drawn at 0.6 of a cell, and each gap is -0.15 of a cell, so neighbouring
		// glyphs overlap slightly.
		textDisp.SetWidthScaleOfCharacter( ' ', 0.6f );
		textDisp.SetSpacing( -0.15f );
		textDisp.SetScale( scale );
		textDisp.SetAlign( align );
		// Everything starts hidden and waits for Show(true).
		textDisp.Show( false );
		m_displayList.Add( textDisp );
		m_displayPosList.Add( new Vector2( posX, posY ) );
	}
}

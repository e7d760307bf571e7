/*
 * Builds and drives the in-game HUD sprites: bomb selector icons with count labels, ship icons
 * with counts, the level and score readouts, and the fire and menu buttons. Create must run first,
 * because BuildSprites allocates every sprite that Update, the layout methods and Destroy later
 * use. Counts change through the Increase and Decrease methods. RearrangeBombIcons and
 * SetupShipIcons then re-lay the rows, and Update pushes counts, score and level into the displays
 * each frame and re-syncs the selection glow. The count arrays and the selected bomb type are the
 * state shared by the layout, selection and per-frame code.
 */
using UnityEngine;
using System.Collections.Generic;

public class XHUDManager
{
	private const float POSY_BOMBICON = 330.0f;
	private const float POSY_BUTTONGO = -421.0f;
	private const float POSY_SHIPICON = -422.0f;
	private const float POSX_SHIPICON = -227.0f;
	private const float POSY_SCORE = -384.0f;
	private const float POSY_LEVEL = -424.0f;
	
	private XGameManager m_gameManager;

	// bomb related
	private XBOMB_TYPE m_selectedBombType = XBOMB_TYPE.NONE;
	/// <summary>
	/// Per-type arrays are indexed by the enum's int value and sized by MAX, so every type has a
	/// slot even while its icon is hidden.
	/// </summary>
	private int[] m_bombCount = new int[(int)XBOMB_TYPE.MAX];
	private XSpriteBombIcon[] m_bombIconList = new XSpriteBombIcon[(int)XBOMB_TYPE.MAX];
	private JNumberDisplay[] m_numDispBombList = new JNumberDisplay[(int)XBOMB_TYPE.MAX];
	/// <summary>
	/// Read on every Update: it chooses white or faded bomb icon colour and decides whether the
	/// selection glow is shown.
	/// </summary>
	private bool m_bHighlightBombIcon;

	// ship related
	private int[] m_shipCount = new int[(int)XSHIP_TYPE.MAX];
	private XSpriteShipIcon[] m_shipIconList = new XSpriteShipIcon[(int)XSHIP_TYPE.MAX];
	private JNumberDisplay[] m_numDispShipList = new JNumberDisplay[(int)XSHIP_TYPE.MAX];

	// other sprites
	private List<JSprite> m_spriteList = new List<JSprite>();
	private XSpriteBombIconGrow m_bombIconGrow;
	private XSpriteButtonFire m_buttonFire;
	private XSpriteButtonMenu m_buttonMenu;
	private JNumberDisplay m_numDispLevel;
	private JRollNumberDisplay m_numDispScore;
	
	// create and destroy
	public XHUDManager(XGameManager gameManager)
	{
		m_gameManager = gameManager;
	}

	/// <summary>
	/// Expects Create to have run, because each field it destroys is allocated by BuildSprites;
	/// afterwards those fields are null.
	/// </summary>
	public void Destroy()
	{
		// other sprites
		m_buttonFire.Destroy();
		m_buttonFire = null;
		m_buttonMenu.Destroy();
		m_buttonMenu = null;
		m_bombIconGrow.Destroy();
		m_bombIconGrow = null;
		m_numDispLevel.Destroy();
		m_numDispLevel = null;
		m_numDispScore.Destroy();
		m_numDispScore = null;
		
		// bombs
		for(int i=0; i<m_bombIconList.Length; i++)
		{
			m_bombIconList[i].Destroy();
			m_bombIconList[i] = null;
		}
		for(int i=0; i<m_numDispBombList.Length; i++)
		{
			m_numDispBombList[i].Destroy();
			m_numDispBombList[i] = null;
		}
		
		// ships
		for(int i=0; i<m_shipIconList.Length; i++)
		{
			m_shipIconList[i].Destroy();
			m_shipIconList[i] = null;
		}
		for(int i=0; i<m_numDispShipList.Length; i++)
		{
			m_numDispShipList[i].Destroy();
			m_numDispShipList[i] = null;
		}
		
		// other sprites
		for(int i=0; i<m_spriteList.Count; i++)
		{
			m_spriteList[i].Destroy();
			m_spriteList[i] = null;
		}
		m_spriteList.Clear();
	}

	/// <summary>
	/// Counts are zeroed after the sprites exist. SetupBombIcons(NORMAL) then finds NORMAL at zero
	/// and falls back to SelectFirstBombIcon, which finds nothing, so every bomb icon stays hidden.
	/// </summary>
	public void Create()
	{
		BuildSprites();

		// reset bomb count
		for(int i=0; i<(int)XBOMB_TYPE.MAX; i++)
		{
			m_bombCount[i] = 0;
		}
		SetupBombIcons(XBOMB_TYPE.NORMAL);
	}

	/// <summary>
	/// Lays out, as a row centred on POSX_SHIPICON, each non-submarine ship type that has at least
	/// one ship, with each count label 30 units below its icon. Submarine counts are stored but
	/// never laid out here.
	/// </summary>
	public void SetupShipIcons()
	{
		// reset
		ResetShipIcons();

		// load and count
		int validatedShipCount = 0;
		float totalWidth = 0.0f;
		for(int i=0; i<(int)XSHIP_TYPE.MAX; i++)
		{
			// Counts are read from the grid only at layout time; later changes go through
			// DecreaseShipCount, which does not re-lay the row.
			m_shipCount[i] = m_gameManager.GridManager.GetShipCreatedCount((XSHIP_TYPE)i);
			if(i != (int)XSHIP_TYPE.SUBMARINE && m_shipCount[i] > 0)
			{
				totalWidth += m_shipIconList[i].VisualWidth;
				validatedShipCount++;
			}
		}

		// calculate ship interval
		float interval = 0.0f;
		// The gap shrinks as more icons share the row; one icon, or five or more, get no gap.
		if(validatedShipCount == 2)
		{
			interval = 25.0f;
		}
		else if(validatedShipCount == 3)
		{
			interval = 20.0f;
		}
		else if(validatedShipCount == 4)
		{
			interval = 10.0f;
		}
		if(validatedShipCount > 0)
		{
			totalWidth += (validatedShipCount - 1) * interval;
		}
		
		// display icons found
		float posX = -totalWidth * 0.5f;
		for(int i=0; i<(int)XSHIP_TYPE.MAX; i++)
		{
			if(i != (int)XSHIP_TYPE.SUBMARINE && m_shipCount[i] > 0)
			{
				posX += m_shipIconList[i].VisualWidth * 0.5f;
				
				// SetPos followed by ShiftPos places the icon relative to the row anchor instead
				// of absolutely.
				m_shipIconList[i].SetPos(POSX_SHIPICON, POSY_SHIPICON);
				m_shipIconList[i].ShiftPos(posX, 0);
				m_shipIconList[i].Show(true);
				
				m_numDispShipList[i].SetPos(POSX_SHIPICON, POSY_SHIPICON);
				m_numDispShipList[i].ShiftPos(posX, -30);
				m_numDispShipList[i].SetNumber(m_shipCount[i]);
				m_numDispShipList[i].Show(true);
				m_numDispShipList[i].DoUpdateDisplay();
				
				posX += m_shipIconList[i].VisualWidth * 0.5f;
				posX += interval;
			}
		}
	}
	
	/// <summary>
	/// Per-frame refresh; counts, score and level are pushed again on every call, so changing a
	/// count needs no extra display call.
	/// </summary>
	public void Update(float deltaTime)
	{
		// update buttons
		m_buttonFire.Update(deltaTime);
		m_buttonMenu.Update(deltaTime);

		// update number display
		m_numDispLevel.SetNumber(XGlobal.m_level + 1);
		m_numDispLevel.Update(deltaTime);
		// Sets a target rather than the shown number, unlike the level display above.
		m_numDispScore.SetTargetNumber(XGlobal.Score);
		m_numDispScore.Update(deltaTime);
		
		// update ship stuff
		for(int i=0; i<(int)XSHIP_TYPE.MAX; i++)
		{
			m_shipIconList[i].Update(deltaTime);
			m_numDispShipList[i].SetNumber(m_shipCount[i]);
			m_numDispShipList[i].Update(deltaTime);
		}
		
		// update bomb stuff
		for(int i=0; i<(int)XBOMB_TYPE.MAX; i++)
		{
			XSpriteBombIcon icon = m_bombIconList[i];
			icon.Update(deltaTime);

			// update icon color
			if(m_bHighlightBombIcon)
			{
				icon.SetColor(XGlobal.COLOR_WHITE);
			}
			else
			{
				icon.SetColor(XGlobal.COLOR_FADE);
			}

			// update display
			if(icon.IsShown())
			{
				UpdateBombNumberDisplay(i);
				m_numDispBombList[i].Update(deltaTime);
			}
		}

		// update icon grow
		UpdateBombIconGrow((int)m_selectedBombType);
		m_bombIconGrow.Update(deltaTime);
		
		// update other sprites
		for(int i=0; i<m_spriteList.Count; i++)
		{
			m_spriteList[i].Update(deltaTime);
		}
	}

	// UI button accessors
	public XSpriteButtonFire GetButtonFire()
	{
		return m_buttonFire;
	}
	
	public XSpriteButtonMenu GetButtonMenu()
	{
		return m_buttonMenu;
	}
	
	// ship accessors
	public void DecreaseShipCount(XSHIP_TYPE shipType)
	{
		// Clamped at zero; the row is not re-laid, and only the shown number changes on the next
		// Update.
		m_shipCount[(int)shipType] = Mathf.Max(m_shipCount[(int)shipType] - 1, 0);
	}
	
	public void FlashShipIcon(XSHIP_TYPE shipType)
	{
		m_shipIconList[(int)shipType].StartFlash();
	}
	
	/// <summary>
	/// Excludes submarines, which matches the row built by SetupShipIcons.
	/// </summary>
	public int FindTotalShipCount()
	{
		int total = 0;
		for(int i=0; i<(int)XSHIP_TYPE.MAX; i++)
		{
			if(i != (int)XSHIP_TYPE.SUBMARINE)
			{
				total += m_shipCount[i];
			}
		}
		return total;
	}

	// bomb accessors
	public int GetBombCount(XBOMB_TYPE bombType)
	{
		return m_bombCount[(int)bombType];
	}
	
	public void IncreaseBombCount(XBOMB_TYPE bombType, int count)
	{
		// Capped at XGlobal.MAX_BOMBS; icons are not re-laid until RearrangeBombIcons or
		// SetupBombIcons runs.
		m_bombCount[(int)bombType] = Mathf.Min(m_bombCount[(int)bombType] + count, XGlobal.MAX_BOMBS);
	}
	
	public void DecreaseBombCount(XBOMB_TYPE bombType)
	{
		m_bombCount[(int)bombType] = Mathf.Max(m_bombCount[(int)bombType] - 1, 0);
	}

	/// <summary>
	/// Skips the last enum slot before MAX, so that type never adds to the total that
	/// RearrangeBombIcons checks.
	/// </summary>
	public int FindTotalBombCount()
	{
		int total = 0;
		for(int i=0; i<(int)XBOMB_TYPE.MAX; i++)
		{
			if(i != (int)XBOMB_TYPE.MAX - 1)
			{
				total += m_bombCount[i];
			}
		}
		return total;
	}
	
	/// <summary>
	/// Tests shown icons in enum order and returns the first hit, or NONE when no shown icon
	/// contains the point.
	/// </summary>
	public XBOMB_TYPE GetCollidedBombIconTypeAt(Vector2 checkPos)
	{
		for(int i=0; i<(int)XBOMB_TYPE.MAX; i++)
		{
			if(m_bombIconList[i].IsShown() && m_bombIconList[i].CheckCollision(checkPos))
			{
				return (XBOMB_TYPE)i;
			}
		}
		return XBOMB_TYPE.NONE;
	}
	
	/// <summary>
	/// Returns false and changes nothing when the type is already selected, so a forced refresh
	/// must reset m_selectedBombType first, as SetupBombIcons does.
	/// </summary>
	public bool SelectBombIconType(XBOMB_TYPE bombType)
	{
		// do only if changed
		if(m_selectedBombType == bombType)
			return false;
		
		// select the specified one
		m_selectedBombType = bombType;
		for(int i=0; i<(int)XBOMB_TYPE.MAX; i++)
		{
			// for only visible ones
			if(m_bombIconList[i].IsShown() == false)
				continue;
			
			if(i == (int)m_selectedBombType)
			{
				m_bombIconList[i].Selected = true;
				m_bombIconList[i].TargetPosOffsetX = 0;
			}
			else
			{
				m_bombIconList[i].Selected = false;
				
				// adjust
				float offsetX = XSpriteBombIcon.SizeX * 0.5f;
				if(i < (int)m_selectedBombType)
				{
					m_bombIconList[i].TargetPosOffsetX = -offsetX;
				}
				else
				{
					m_bombIconList[i].TargetPosOffsetX = offsetX;
				}
			}
		}
		
		// grow icon
		UpdateBombIconGrow((int)m_selectedBombType);
		
		return true;
	}
	
	/// <summary>
	/// Picks the lowest-index type with bombs, or passes NONE when all counts are zero.
	/// </summary>
	public void SelectFirstBombIcon()
	{
		XBOMB_TYPE firstNotZero = XBOMB_TYPE.NONE;
		for(int i=0; i<(int)XBOMB_TYPE.MAX; i++)
		{
			if(m_bombCount[i] > 0)
			{
				firstNotZero = (XBOMB_TYPE)i;
				break;
			}
		}
		SelectBombIconType(firstNotZero);
	}
	
	public XBOMB_TYPE GetSelectedBombType()
	{
		return m_selectedBombType;
	}
	
	/// <summary>
	/// Rebuilds the bomb row only when some icon's visibility disagrees with its count, and keeps
	/// the current selection if that type still has bombs.
	/// </summary>
	public void RearrangeBombIcons()
	{
		// do only if there is a visible or not visible icon that count is 0 or not
		bool doRearrange = false;
		for(int i=0; i<(int)XBOMB_TYPE.MAX; i++)
		{
			if((m_bombIconList[i].IsShown() && m_bombCount[i] <= 0) ||
			   (m_bombIconList[i].IsShown() == false && m_bombCount[i] > 0))
			{
				doRearrange = true;
				break;
			}
		}
		
		// do only if something to show
		if(doRearrange && FindTotalBombCount() > 0)
		{
			SetupBombIcons(m_selectedBombType);
		}
	}
	
	public void SetHighlightBombIcon(bool bHighlightBombIcon)
	{
		m_bHighlightBombIcon = bHighlightBombIcon;
	}

	// privates
	private Vector2 GetBombIconReferencePos()
	{
		// Centre of the first of MAX slots in a row centred on x=0; with SizeX 100 and MAX 4 this
		// is 50-200=-150, giving slots at -150, -50, 50 and 150.
		float posX = XSpriteBombIcon.SizeX * 0.5f - XSpriteBombIcon.SizeX * (float)XBOMB_TYPE.MAX * 0.5f;
		return new Vector2(posX, POSY_BOMBICON);
	}
	
	/// <summary>
	/// Allocates every HUD sprite. Bomb and ship icons and their labels start hidden, both buttons
	/// start disabled, and bomb icons sit at the first slot until SetupBombIcons spreads them.
	/// </summary>
	private void BuildSprites()
	{
		// create bombs
		for(int i=0; i<(int)XBOMB_TYPE.MAX; i++)
		{
			XSpriteBombIcon cBomb = new XSpriteBombIcon(m_gameManager, (XBOMB_TYPE)i);
			cBomb.Create();
			cBomb.SetPos(GetBombIconReferencePos());
			cBomb.SetDrawLayer(i);
			cBomb.Show(false);
			m_bombIconList[i] = cBomb;
			
			JNumberDisplay cNum = new JNumberDisplay(m_gameManager);
			cNum.Create("SpriteManager_HUDNumber", "0123456789*+", new JIntVector2(160,0), new JIntVector2(20,348), new JIntVector2(1,12));
			cNum.SetNumDigits(2);
			cNum.SetPrefixChar('*');
			cNum.SetAlign(JTextDisplay.ALIGN.LEFT);
			cNum.SetSpacing(-0.22f);
			// Count labels hide zero, while the score and level displays below pass true.
			cNum.SetShowZero(false);
			cNum.Show(false);
			cNum.DoUpdateDisplay();
			m_numDispBombList[i] = cNum;
		}
		
		// create ships
		for(int i=0; i<(int)XSHIP_TYPE.MAX; i++)
		{
			XSpriteShipIcon cShip = new XSpriteShipIcon(m_gameManager, (XSHIP_TYPE)i);
			cShip.Create();
			cShip.Show(false);
			m_shipIconList[i] = cShip;
			
			JNumberDisplay cNum = new JNumberDisplay(m_gameManager);
			cNum.Create("SpriteManager_HUDNumber", "0123456789*+", new JIntVector2(160,0), new JIntVector2(20,348), new JIntVector2(1,12));
			cNum.SetNumDigits(2);
			cNum.SetPrefixChar('*');
			cNum.SetAlign(JTextDisplay.ALIGN.LEFT);
			cNum.SetSpacing(-0.22f);
			cNum.SetShowZero(false);
			cNum.Show(false);
			cNum.DoUpdateDisplay();
			m_numDispShipList[i] = cNum;
		}
		
		// bomb icon grow
		m_bombIconGrow = new XSpriteBombIconGrow(m_gameManager);
		m_bombIconGrow.Create();
		m_bombIconGrow.SetScale(XSpriteBombIcon.SELECT_SCALE);
		m_bombIconGrow.SetPos(GetBombIconReferencePos());
		m_bombIconGrow.Show(false);

		// fire button
		m_buttonFire = new XSpriteButtonFire(m_gameManager);
		m_buttonFire.Create();
		m_buttonFire.SetPos(new Vector3(-43.0f, POSY_BUTTONGO));
		m_buttonFire.SetScale(0.9f);
		m_buttonFire.SetEnabled(false);
		
		// menu button
		m_buttonMenu = new XSpriteButtonMenu(m_gameManager);
		m_buttonMenu.Create();
		m_buttonMenu.SetPos(new Vector3(280.0f, -442.0f));
		m_buttonMenu.SetEnabled(false);

		// score
		JSprite spriteScore = new JSprite(m_gameManager);
		spriteScore.Create("SpriteManager_HUD");
		spriteScore.SetPixelPerfect(true);
		spriteScore.SetUVPos( 256, 416);
		spriteScore.SetUVSize( 86, 32);
		spriteScore.SetSize( 86, 32);
		spriteScore.SetAlignH(JSprite.HALIGN.LEFT);
		spriteScore.SetPos(60, POSY_SCORE);
		m_spriteList.Add(spriteScore);
		
		m_numDispScore = new JRollNumberDisplay(m_gameManager);
		m_numDispScore.Create("SpriteManager_HUDNumber", "0123456789+", new JIntVector2(128,0), new JIntVector2(25,407), new JIntVector2(1,11));
		m_numDispScore.SetNumDigits(XGlobal.NUM_SCORE_DIGITS);
		m_numDispScore.SetAlign(JTextDisplay.ALIGN.LEFT);
		m_numDispScore.SetSpacing(-0.21f);
		m_numDispScore.SetShowZero(true);
		m_numDispScore.SetPos(spriteScore.GetPos());
		// Starts 4 units past the right edge of the left-aligned score label, measured by its
		// scaled width.
		m_numDispScore.ShiftPosX(spriteScore.GetScaledSize().x + 4.0f);
		m_numDispScore.SetRollingParams(2.0f, 25);
		m_numDispScore.SetNumber(XGlobal.Score);
		m_numDispScore.DoUpdateDisplay();
		
		// level 
		JSprite spriteLevel = new JSprite(m_gameManager);
		spriteLevel.Create("SpriteManager_HUD");
		spriteLevel.SetPixelPerfect(true);
		spriteLevel.SetUVPos( 256, 384);
		spriteLevel.SetUVSize(115, 32);
		spriteLevel.SetSize(115, 32);
		spriteLevel.SetAlignH(JSprite.HALIGN.LEFT);
		spriteLevel.SetPos(60, POSY_LEVEL);
		m_spriteList.Add(spriteLevel);
		
		m_numDispLevel = new JNumberDisplay(m_gameManager);
		m_numDispLevel.Create("SpriteManager_HUDNumber", "0123456789+", new JIntVector2(128,0), new JIntVector2(25,407), new JIntVector2(1,11));
		m_numDispLevel.SetNumDigits(2);
		m_numDispLevel.SetAlign(JTextDisplay.ALIGN.LEFT);
		m_numDispLevel.SetSpacing(-0.21f);
		m_numDispLevel.SetShowZero(true);
		m_numDispLevel.SetColor(XGlobal.COLOR_YELLOW);
		m_numDispLevel.SetPos(spriteLevel.GetPos());
		// Placed 4 units past the left-aligned level label's scaled width, the same way as the
		// score number.
		m_numDispLevel.ShiftPosX(spriteLevel.GetScaledSize().x + 4.0f);
		m_numDispLevel.SetNumber(XGlobal.m_level + 1);
		m_numDispLevel.DoUpdateDisplay();
	}
	
	/// <summary>
	/// Packs icons of types that have bombs into consecutive slots from the left, in enum order. A
	/// previously hidden icon jumps straight to its slot, while one already shown only receives a
	/// new TargetPosX.
	/// </summary>
	public void SetupBombIcons(XBOMB_TYPE selectBombType)
	{
		// setup icon
		int count = 0;
		for(int i=0; i<(int)XBOMB_TYPE.MAX; i++)
		{
			if(m_bombCount[i] > 0)
			{
				float posX = GetBombIconReferencePos().x + count * XSpriteBombIcon.SizeX;
				if(m_bombIconList[i].IsShown() == false)
				{
					m_bombIconList[i].SetPosX(posX);
				}
				m_bombIconList[i].TargetPosX = posX;
				m_bombIconList[i].Show(true);
				m_bombIconList[i].Selected = false;
				
				UpdateBombNumberDisplay(i);
				m_numDispBombList[i].Show(true);
				m_numDispBombList[i].DoUpdateDisplay();
				
				count++;
			}
			else
			{
				m_bombIconList[i].Show(false);
				
				m_numDispBombList[i].Show(false);
				m_numDispBombList[i].DoUpdateDisplay();
			}
		}
		
		// select specified one, else the first one
		m_selectedBombType = XBOMB_TYPE.NONE;
		// A requested type with no bombs falls back to the first type that has some; NONE is
		// passed through unchanged.
		if(selectBombType != XBOMB_TYPE.NONE && m_bombCount[(int)selectBombType] <= 0)
		{
			SelectFirstBombIcon();
		}
		else
		{
			SelectBombIconType(selectBombType);
		}
	}
	
	/// <summary>
	/// Keeps the count label pinned below its icon and scales it with the icon's selection scale.
	/// </summary>
	private void UpdateBombNumberDisplay(int bombTypeIndex)
	{
		// update sprite
		XSpriteBombIcon icon = m_bombIconList[bombTypeIndex];
		
		// update number
		m_numDispBombList[bombTypeIndex].SetNumber(m_bombCount[bombTypeIndex]);
		m_numDispBombList[bombTypeIndex].SetPosX(icon.GetPos().x + icon.GetPosOffset().x * icon.GetScaleFinal().x);
		m_numDispBombList[bombTypeIndex].SetPosY(icon.GetPos().y - icon.GetScaledSize().y * 0.36f);
		// Maps the icon's current scale from the UNSELECT_SCALE..SELECT_SCALE range onto 0..1, so
		// the label grows from 1.0 to 1.3; halfway gives 0.5*0.3+1=1.15.
		float scale = (icon.GetScale().x - XSpriteBombIcon.UNSELECT_SCALE) / (XSpriteBombIcon.SELECT_SCALE - XSpriteBombIcon.UNSELECT_SCALE);
		m_numDispBombList[bombTypeIndex].SetScale(scale * 0.3f + 1.0f);
	}
	
	private void UpdateBombIconGrow(int bombTypeIndex)
	{
		// Any index outside 0..MAX-1 hides the glow instead of indexing the array.
		if(bombTypeIndex >= 0 &&
		   bombTypeIndex < (int)XBOMB_TYPE.MAX)
		{
			XSpriteBombIcon icon = m_bombIconList[bombTypeIndex];
			
			// grow the icon
			m_bombIconGrow.SetScale(icon.GetScale().x * 1.1f);
			m_bombIconGrow.SetPos(icon.GetPos());
			m_bombIconGrow.SetPosOffset(icon.GetPosOffset());
			// The glow follows the icon even while hidden, so turning highlighting on shows it
			// already in place.
			m_bombIconGrow.Show(m_bHighlightBombIcon);
		}
		else
		{
			m_bombIconGrow.Show(false);
		}
	}
	
	private void ResetShipIcons()
	{
		// hide all ship icons to reset
		for(int i=0; i<(int)XSHIP_TYPE.MAX; i++)
		{
			m_shipIconList[i].Show(false);
			
			m_numDispShipList[i].Show(false);
			m_numDispShipList[i].DoUpdateDisplay();
		}
	}
}

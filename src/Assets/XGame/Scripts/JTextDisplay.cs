/*
 * Draws a string as a row of sprites, one preallocated JSpriteChar per character slot, laid out
 * from a left edge chosen by the alignment. Create stores the sheet layout, then SetMaxTextLength
 * builds the sprites from it. The setters only store a value and set m_bNeedToUpdateDisplay, and
 * DoUpdateDisplay (also run by Update) then redoes every sprite's frame, position, scale, colour
 * and visibility once per change. m_text and m_spriteList grow and clear together, so slot i of
 * the text is drawn by sprite i. Destroy frees the sprites and empties the text, after which
 * SetMaxTextLength has to run again.
 */
using System.Collections.Generic;
using UnityEngine;

public class JTextDisplay
{
	public enum ALIGN
	{
		LEFT,
		CENTER,
		RIGHT
	}

	protected JSceneManager m_sceneManagerRef;
	protected List<char> m_text = new List<char>();		// Fixed buffer, (char)0 is an empty slot
	protected bool m_bNeedToUpdateDisplay = false;

	private List<JSpriteChar> m_spriteList = new List<JSpriteChar>();
	/// <summary>
	/// Width multipliers keyed by upper-case character; a character without an entry counts as 1.
	/// </summary>
	private Dictionary<char, float> m_widthScaleDict = new Dictionary<char, float>();
	private string m_spriteManagerName;
	private string m_characterMap;
	private JIntVector2 m_uvPos;
	private JIntVector2 m_uvSize;
	private JIntVector2 m_charGridSize;
	private float m_charWidth = 0;
	private Vector2 m_pos = Vector2.zero;
	private Vector2 m_posOffset = Vector2.zero;
	private float m_spacing = 0;
	private float m_scale = 1;
	private ALIGN m_align = ALIGN.LEFT;
	private Color m_color = new Color(1, 1, 1);
	private float m_alpha = 1;
	private bool m_bShown = true;

	public JTextDisplay(JSceneManager sceneManager)
	{
		m_sceneManagerRef = sceneManager;
	}

	public virtual void Create(string spriteManagerName, string characterMap, JIntVector2 uvPos, JIntVector2 uvSize, JIntVector2 charGridSize)
	{
		m_spriteManagerName = spriteManagerName;
		m_characterMap = characterMap;
		m_uvPos = uvPos;
		m_uvSize = uvSize;
		m_charGridSize = charGridSize;
		// Integer division, since both fields are int: 72 / 3 gives 24, and 73 / 3 would also give
		// 24.
		m_charWidth = uvSize.x / charGridSize.x;
		m_bNeedToUpdateDisplay = true;
	}

	public virtual void Destroy()
	{
		for (int i = 0; i < m_spriteList.Count; ++i)
		{
			m_spriteList[i].Destroy();
		}
		m_spriteList.Clear();
		m_text.Clear();
	}

	public virtual void Update(float deltaTime)
	{
		DoUpdateDisplay();
	}

	public void SetMaxTextLength(int maxTextLength)
	{
		// When the length is unchanged, the existing sprites and text are kept.
		if (m_text.Count == maxTextLength)
		{
			return;
		}

		// Destroy also clears m_text, so any earlier text is lost and all new slots start empty;
		// SetText has to be called again afterwards.
		Destroy();
		for (int i = 0; i < maxTextLength; ++i)
		{
			JSpriteChar spriteChar = new JSpriteChar(m_sceneManagerRef);
			// Reads the name and UVs stored by Create, so Create has to come first.
			spriteChar.Create(m_spriteManagerName);
			spriteChar.SetupUVFrames(m_uvPos, m_uvSize, m_charGridSize);
			spriteChar.Show(false);
			m_spriteList.Add(spriteChar);
			m_text.Add((char)0);
		}
		m_bNeedToUpdateDisplay = true;
	}

	public void SetText(string text)
	{
		// Text is upper-cased to match the map and the width keys. Extra characters are dropped
		// and unused slots get 0: "Ab" in 4 slots becomes 'A', 'B', 0, 0. A null text throws here.
		text = text.ToUpper();
		for (int i = 0; i < m_text.Count; ++i)
		{
			m_text[i] = (i < text.Length) ? text[i] : (char)0;
		}
		m_bNeedToUpdateDisplay = true;
	}

	public void SetWidthScaleOfCharacter(char character, float widthScale)
	{
		// The key is upper-cased because SetText upper-cases the text it looks up.
		m_widthScaleDict[char.ToUpper(character)] = widthScale;
		m_bNeedToUpdateDisplay = true;
	}

	public void SetSpacing(float spacing)
	{
		m_spacing = spacing;
		m_bNeedToUpdateDisplay = true;
	}

	public void SetAlign(ALIGN align)
	{
		m_align = align;
		m_bNeedToUpdateDisplay = true;
	}

	public void SetScale(float scale)
	{
		m_scale = scale;
		m_bNeedToUpdateDisplay = true;
	}

	public void SetColor(Color color)
	{
		m_color = color;
		m_bNeedToUpdateDisplay = true;
	}

	public void SetAlpha(float alpha)
	{
		m_alpha = alpha;
		m_bNeedToUpdateDisplay = true;
	}

	public void Show(bool bShow)
	{
		m_bShown = bShow;
		m_bNeedToUpdateDisplay = true;
	}

	public void SetPos(Vector2 pos)
	{
		m_pos = pos;
		m_bNeedToUpdateDisplay = true;
	}

	public void SetPos(float posX, float posY)
	{
		SetPos(new Vector2(posX, posY));
	}

	public void SetPosX(float posX)
	{
		SetPos(new Vector2(posX, m_pos.y));
	}

	public void SetPosY(float posY)
	{
		SetPos(new Vector2(m_pos.x, posY));
	}

	public void ShiftPos(float deltaPosX, float deltaPosY)
	{
		SetPos(new Vector2(m_pos.x + deltaPosX, m_pos.y + deltaPosY));
	}

	public void ShiftPosX(float deltaPosX)
	{
		ShiftPos(deltaPosX, 0);
	}

	public void ShiftPosY(float deltaPosY)
	{
		ShiftPos(0, deltaPosY);
	}

	public void SetPosOffset(float posOffsetX, float posOffsetY)
	{
		m_posOffset = new Vector2(posOffsetX, posOffsetY);
		m_bNeedToUpdateDisplay = true;
	}

	public void SetPosOffsetX(float posOffsetX)
	{
		SetPosOffset(posOffsetX, m_posOffset.y);
	}

	public void SetPosOffsetY(float posOffsetY)
	{
		SetPosOffset(m_posOffset.x, posOffsetY);
	}

	public Vector2 GetPos()
	{
		return m_pos;
	}

	public Vector2 GetPosOffset()
	{
		return m_posOffset;
	}

	// Width of the current text: the characters' widths and the spacing between them
	public float GetDisplayWidth()
	{
		float width = 0;
		int numChars = 0;
		for (int i = 0; i < m_text.Count; ++i)
		{
			// Empty slots add no width, and gaps are counted only between the characters that are
			// present.
			if (m_text[i] != 0)
			{
				width += GetCharWidth(m_text[i]);
				numChars++;
			}
		}
		if (numChars > 1)
		{
			// Spacing is measured in scaled cell widths. With a cell of 24, a scale of 0.75 and
			// spacing -0.15, each gap is -2.7, so "AB" is 18 + 18 - 2.7 = 33.3 wide.
			width += (numChars - 1) * m_spacing * m_charWidth * m_scale;
		}
		return width;
	}

	// Right edge of the text
	public float GetDisplayPosX1()
	{
		return GetDisplayPosX0() + GetDisplayWidth();
	}

	public virtual void DoUpdateDisplay()
	{
		if (!m_bNeedToUpdateDisplay)
		{
			return;
		}
		// The flag is cleared before drawing, so the next change marks the display dirty again.
		m_bNeedToUpdateDisplay = false;

		float posX = GetDisplayPosX0();
		float posY = m_pos.y + m_posOffset.y;
		for (int i = 0; i < m_text.Count; ++i)
		{
			JSpriteChar spriteChar = m_spriteList[i];
			// Gives -1 both for an empty slot and for a character that is not in the map.
			int frameIndex = (m_text[i] != 0) ? m_characterMap.IndexOf(m_text[i]) : -1;
			if (m_text[i] != 0)
			{
				float charWidth = GetCharWidth(m_text[i]);
				if (frameIndex >= 0)
				{
					spriteChar.SetUVFrameIndex(frameIndex);
					// Sprites are placed by their centre, so half the character's width is added
					// to the running left edge.
					spriteChar.SetPos(posX + charWidth * 0.5f, posY);
					spriteChar.SetScale(m_scale);
					spriteChar.SetColor(m_color);
					spriteChar.SetAlpha(m_alpha);
				}
				// A character that is not in the map still advances by its width, leaving a blank;
				// empty slots take no space.
				posX += charWidth + m_spacing * m_charWidth * m_scale;
			}
			// A slot shows only when the whole display is shown and the slot holds a known
			// character.
			spriteChar.Show(m_bShown && frameIndex >= 0);
		}
	}

	private float GetCharWidth(char character)
	{
		float widthScale;
		if (!m_widthScaleDict.TryGetValue(character, out widthScale))
		{
			widthScale = 1;
		}
		// For example, a space with width scale 0.6, a cell of 24 and a scale of 0.75 is 24 × 0.6
		// × 0.75 = 10.8 wide.
		return m_charWidth * widthScale * m_scale;
	}

	// Left edge of the text
	private float GetDisplayPosX0()
	{
		float posX = m_pos.x + m_posOffset.x;
		// With CENTER alignment m_pos is the middle of the text; with RIGHT alignment it is the
		// right edge, so the text grows to the left.
		if (m_align == ALIGN.CENTER)
		{
			posX -= GetDisplayWidth() * 0.5f;
		}
		else if (m_align == ALIGN.RIGHT)
		{
			posX -= GetDisplayWidth();
		}
		return posX;
	}
}

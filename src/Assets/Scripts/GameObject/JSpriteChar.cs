/*
 * Cuts a rectangular texture region into a grid of equal cells and stores each cell as a UV frame,
 * so a frame index picks a character. Snapping is off so scaled glyphs move smoothly.
 */
using UnityEngine;

public class JSpriteChar : JSprite
{
	public JSpriteChar(JSceneManager sceneManager)
	: base(sceneManager)
	{
		m_bPixelPerfect = false;
	}

	/// <summary>
	/// For a 160x32 region and a 10x2 grid, cells are 16x16; the grid is wide, so frames run
	/// row-first and index 13 lands at uvPos + (48,16). Tall grids run column-first. Remainder
	/// pixels are dropped. Create must run first.
	/// </summary>
	public void SetupUVFrames(JIntVector2 uvPos, JIntVector2 uvSize, JIntVector2 charGridSize)
	{
		bool bWidePlane = (charGridSize.x >= charGridSize.y);
		int numChars = charGridSize.x * charGridSize.y;

		int charWidth = uvSize.x / charGridSize.x;
		int charHeight = uvSize.y / charGridSize.y;
		
		SetUVSize(charWidth,charHeight);
		SetSize(charWidth,charHeight);
			
		int gridPosX = 0;
		int gridPosY = 0;
		for(int charIndex = 0; charIndex < numChars; charIndex ++)
		{
			if(bWidePlane)
			{
				gridPosX = charIndex % charGridSize.x;
				gridPosY = charIndex / charGridSize.x;
			}
			else
			{
				gridPosX = charIndex / charGridSize.y;
				gridPosY = charIndex % charGridSize.y;
			}
				
			JIntVector2 charPos = uvPos;
			charPos.x += charWidth * gridPosX;
			charPos.y += charHeight * gridPosY;
				
			SetUVFrame(charIndex, charPos.x, charPos.y);
		}
	}
}

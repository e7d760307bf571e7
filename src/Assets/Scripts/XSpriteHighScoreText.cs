/*
 * Reuses the trophy fade-in but shows the 128x64 New High Score cell. While shown, it switches
 * between yellow and dark yellow every 0.3 s.
 */
using UnityEngine;

public class XSpriteHighScoreText : XSpriteHighScoreTrophy
{
	public XSpriteHighScoreText(JSceneManager sceneManager) : base(sceneManager)
	{
	}
	
	public override void Create()
	{
		// base.Create sets the trophy UV and zero alpha first; the next lines replace only the UV
		// and size.
		base.Create();
		
		// New High Score text
		SetUVPos(384, 480);
		SetUVSize(128, 64);
		SetSize(128.0f, 64.0f);
	}
	
	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if (IsShown())
		{
			int index = (int)(m_localTime / 0.3f);
			
			if ((index % 2) == 0)
			{
				SetColor(XGlobal.COLOR_YELLOW);
			}
			else
			{
				SetColor(XGlobal.COLOR_YELLOW_DARK);
			}
		}
	}
}

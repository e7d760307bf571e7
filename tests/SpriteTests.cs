/*
 * Checks that a sprite aligned left and bottom keeps its minimum corner at its position while its
 * size or scale changes.
 */
using UnityEngine;
using Xunit;

public class SpriteTests
{
	[Fact]
	public void AlignedSpriteKeepsItsCornerAtItsPositionWhenResizedOrScaled()
	{
		Host.NewInstall();
		Host.Play("wait 0.1");
		JSprite sprite = new JSprite(Host.Find<XLogoManager>("XLogoManager"));
		sprite.Create("SpriteManager_Misc");
		sprite.SetPixelPerfect(false);
		sprite.SetSize(86, 32);
		sprite.SetAlignH(JSprite.HALIGN.LEFT);
		sprite.SetAlignV(JSprite.VALIGN.BOTTOM);
		sprite.SetPos(60, 100);

		sprite.SetSize(115, 40);
		Assert.Equal(new Vector2(60, 100), sprite.FindMinPos());
		Assert.Equal(new Vector2(175, 140), sprite.FindMaxPos());

		sprite.SetScale(2);
		sprite.SetSize(50, 20);
		Assert.Equal(new Vector2(60, 100), sprite.FindMinPos());
		// At scale 2 a 50x20 size spans 100x40, so the far corner is 60+100, 100+40.
		Assert.Equal(new Vector2(160, 140), sprite.FindMaxPos());
	}
}

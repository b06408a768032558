/*
 * Builds the AmobaeUniter scene: a lives HUD, sounds, two effects kept as prefabs, a monster
 * picture with four corner points, four clickable creatures starting on red, four faces and a dot
 * prefab.
 */
using EduUtils.Visual;

public static partial class Scenes
{
	public static AmobaeUniter AmobaeUniter()
	{
		AmobaeUniter game = Game<AmobaeUniter>();
		game.lifeHUD = Lives();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yay");
		game.badFX = Clip("oops");
		game.bamfFX = Clip("bamf");
		game.clickFX = Clip("click");
		game.goodEffectPrefab = Effect("stars");
		game.poofEffectPrefab = Effect("poof");
		game.monster = Picture("monster");
		game.monsterMovePositions = new[] { Point("monster-top-left", -9, 5), Point("monster-bottom-left", -9, -5), Point("monster-top-right", 9, 5), Point("monster-bottom-right", 9, -5) };
		game.creatures = new ObjectSequence[4];
		game.creatureFaces = new ObjectSequence[4];
		for (int i = 0; i < 4; i++)
		{
			game.creatures[i] = Clickable(Sequence("creature" + (i + 1), 0, 0, new[] { "red", "blue" }));
			// Faces sit in a row at x = 2i - 3, so -3, -1, 1 and 3, and take no collider.
			game.creatureFaces[i] = Sequence("face" + (i + 1), 2 * i - 3, -4.5f, new[] { $"face{i + 1}-plain", $"face{i + 1}-happy" });
		}
		game.dotPrefab = Prefab(Picture("dot").transform).gameObject;
		return game;
	}
}

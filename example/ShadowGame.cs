/*
 * Builds the ShadowGame scene: a half and a whole picture of five objects, both at (0, 2), and
 * four clickable shadows at x -4.5, -1.5, 1.5 and 4.5.
 */
using EduUtils.Visual;

public static partial class Scenes
{
	public static ShadowGame ShadowGame()
	{
		string[] objects = { "apple", "ball", "car", "duck", "kite" };
		ShadowGame game = Game<ShadowGame>();
		game.lifeHUD = Lives();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yay");
		game.badFX = Clip("oops");
		game.goodEffectPrefab = Effect("sparkles");
		game.halfs = Sequence("half", 0, 2, objects);
		game.fullObject = Sequence("whole", 0, 2, objects);
		game.shadows = new ObjectSequence[4];
		for (int i = 0; i < game.shadows.Length; i++)
		{
			game.shadows[i] = Clickable(Sequence("shadow" + (i + 1), i * 3 - 4.5f, -2, objects));
		}
		return game;
	}
}

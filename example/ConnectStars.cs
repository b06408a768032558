/*
 * Builds the ConnectStars scene: nine clickable stars on a 3 by 3 grid two units apart, each
 * showing its dot first, with a line prefab and one spoken prompt per row.
 */
using EduUtils.Visual;

public static partial class Scenes
{
	public static ConnectStars ConnectStars()
	{
		// A star that grows from a dot to a full star; its name starts with its row.
		ObjectSequence Star(string name, float x, float y) => Clickable(Sequence(name, x, y, new[] { name + "-dot", name + "-full" }));

		ConnectStars game = Game<ConnectStars>();
		game.lifeHUD = Lives();
		game.bg = Clip("night-music", 60);
		game.goodFX = Clip("twinkle");
		game.badFX = Clip("oops");
		game.speechFX = Clips("light-a-star-in-the-top-row", "light-a-star-in-the-middle-row", "light-a-star-in-the-bottom-row");
		game.goodEffectPrefab = Effect("sparkles");
		game.linePrefab = Prefab(Picture("line").transform).gameObject;
		// The array is not in grid order: middle is index 7 and middle-right index 8, after the
		// bottom row.
		game.stars = new[] { Star("top-left", -2, 2), Star("top", 0, 2), Star("top-right", 2, 2), Star("middle-left", -2, 0), Star("bottom-left", -2, -2), Star("bottom", 0, -2), Star("bottom-right", 2, -2), Star("middle", 0, 0), Star("middle-right", 2, 0) };
		game.reListenButton = Button("listen", 7, 4);
		return game;
	}
}

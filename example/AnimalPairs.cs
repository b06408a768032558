/*
 * Builds the AnimalPairs scene with six clickable animals in two rows.
 */
using System.Linq;

public static partial class Scenes
{
	public static AnimalPairs AnimalPairs()
	{
		AnimalPairs game = Game<AnimalPairs>();
		game.lifeHUD = Lives();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yay");
		game.badFX = Clip("oops");
		game.clickFX = Clip("click");
		game.goodEffectPrefab = Effect("stars");
		// Animal n sits at x = (n - 1) % 3 * 4 - 4, and at y 2 up to n = 3, else -2, so n = 5
		// lands at (0, -2).
		game.animals = Enumerable.Range(1, 6).Select(n => Clickable(Sequence("animal" + n, (n - 1) % 3 * 4 - 4, n > 3 ? -2 : 2, new[] { "cat" + n, "dog" + n, "frog" + n }))).ToArray();
		return game;
	}
}

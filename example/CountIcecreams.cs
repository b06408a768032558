/*
 * Builds the CountIcecreams scene: five clickable ice creams across the top, three hidden cone
 * scoops stacked half a unit apart, a face with four expressions, and listen and reset buttons; it
 * has no lives HUD.
 */
using EduUtils.Visual;

public static partial class Scenes
{
	public static CountIcecreams CountIcecreams()
	{
		string[] colours = { "strawberry", "chocolate" };

		CountIcecreams game = Game<CountIcecreams>();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yummy");
		game.clickFX = Clip("plop");
		game.speechFX = Clips("one-strawberry-ice-cream", "two-strawberry-ice-creams", "three-strawberry-ice-creams", "one-chocolate-ice-cream", "two-chocolate-ice-creams", "three-chocolate-ice-creams");
		game.goodEffectPrefab = Effect("stars");
		game.iceCreams = new ObjectSequence[5];
		for (int i = 0; i < game.iceCreams.Length; i++)
		{
			// x = 2i - 4 puts them at -4, -2, 0, 2 and 4.
			game.iceCreams[i] = Clickable(Sequence("icecream" + (i + 1), 2 * i - 4, 3, colours));
		}
		game.iceCreamsInCone = new[] { Sequence("scoop1", 0, -2, colours), Sequence("scoop2", 0, -1.5f, colours), Sequence("scoop3", 0, -1, colours) };
		foreach (ObjectSequence scoop in game.iceCreamsInCone)
		{
			// Each scoop is hidden but still set to its first colour, strawberry.
			scoop.gameObject.SetActive(false);
		}
		game.iceCreamFace = Sequence("face", 0, -3, new[] { "plain-face", "smiling-face", "grinning-face", "laughing-face" });
		game.reListenButton = Button("listen", 7, 4);
		game.resetButton = Button("reset", 7, 2.5f);
		return game;
	}
}

/*
 * Builds the PlantFlowers scene: two clickable flowers on the left, three hidden planted spots, 24
 * spoken prompts and a listen button.
 */
using System.Linq;
using EduUtils.Visual;

public static partial class Scenes
{
	public static PlantFlowers PlantFlowers()
	{
		string[] kinds = { "rose", "tulip", "violet", "orchid" };
		string[] flowers = kinds.SelectMany(kind => new[] { kind + "-mare", kind + "-mic" }).ToArray();
		PlantFlowers game = Game<PlantFlowers>();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yay");
		game.clickFX = Clip("click");
		// Ordered by size, then kind, then number, so the big rose prompts come first and
		// plant-2-small-tulips is index 12 + 3 + 1 = 16; each clip lasts 2 seconds.
		game.speechFX = (from size in new[] { "big", "small" }
			from kind in kinds
			from number in new[] { 1, 2, 3 }
			select Clip($"plant-{number}-{size}-{kind}" + (number > 1 ? "s" : ""), 2)).ToArray();
		game.goodEffectPrefab = Effect("stars");
		game.leftFlowers = new[] { Clickable(Sequence("flower1", -6, 0, flowers)), Clickable(Sequence("flower2", -3, 0, flowers)) };
		game.plantFlowers = new ObjectSequence[3];
		for (int i = 0; i < 3; i++)
		{
			game.plantFlowers[i] = Clickable(Sequence("planted" + (i + 1), 2 * i + 1, -2, flowers));
			game.plantFlowers[i].gameObject.SetActive(false);
		}
		game.reListenButton = Button("listen", 7, 4);
		return game;
	}
}

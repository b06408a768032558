public static partial class Scenes
{
	public static FlowerButterfly FlowerButterfly()
	{
		string[] colours = { "red", "yellow", "blue" };
		FlowerButterfly game = Game<FlowerButterfly>();
		game.lifeHUD = Lives();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yay");
		game.badFX = Clip("oops");
		game.goodEffectPrefab = Effect("sparkles");
		// The butterfly takes no collider; it and the flowers share one colour list, so index 0 is
		// red on each.
		game.butterfly = Sequence("butterfly", 0, 0, colours);
		// The flowers sit four units apart at y -2.
		game.flowers = new[] { Clickable(Sequence("flower1", -4, -2, colours)), Clickable(Sequence("flower2", 0, -2, colours)), Clickable(Sequence("flower3", 4, -2, colours)) };
		return game;
	}
}

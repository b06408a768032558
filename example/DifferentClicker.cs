public static partial class Scenes
{
	public static DifferentClicker DifferentClicker()
	{
		string[] animals = { "cat", "dog", "cow" };
		DifferentClicker game = Game<DifferentClicker>();
		game.lifeHUD = Lives();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yay");
		game.badFX = Clip("oops");
		game.goodEffectPrefab = Effect("sparkles");
		// All three animals start on cat, four units apart along y -1.
		game.animals = new[] { Clickable(Sequence("animal1", -4, -1, animals)), Clickable(Sequence("animal2", 0, -1, animals)), Clickable(Sequence("animal3", 4, -1, animals)) };
		// The net is a sequence kept under the inactive prefab holder, showing net-open first.
		game.netPrefab = Prefab(Sequence("net", 0, 0, new[] { "net-open", "net-falling", "net-closed" }));
		game.spawnY = 6;
		return game;
	}
}

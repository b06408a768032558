using System.Linq;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	public static FishEatingFish FishEatingFish()
	{
		FishEatingFish game = Game<FishEatingFish>();
		new GameObject("camera").AddComponent<Camera>();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("gulp");
		game.badFX = Clip("eek");
		game.goodEffectPrefab = Effect("stars");
		game.badEffectPrefab = Effect("bubbles");
		game.hungryFish = Clickable(Sequence("hungry-fish", 0, 0, new[] { "hungry-small", "hungry-middle", "hungry-big" }));
		game.hungryFishController = game.hungryFish.gameObject.AddComponent<HungryFishController>();
		// Four fish a small hungry fish can eat, four for a middle one, three for a big one.
		ObjectSequence fish = Clickable(Prefab(Sequence("fish", 0, 0, Enumerable.Range(0, 11).Select(i => "fish_" + i / 4 + "_" + i))));
		fish.gameObject.AddComponent<FishController>();
		game.fishPrefab = fish.gameObject;
		// One lane each way, two units off the middle where the hungry fish starts.
		game.fishSpawnPositions = new[] { Point("left", -9, 2), Point("right", 9, -2) };
		game.progressBar = Picture("progress-bar", 0, 4.5f).transform;
		game.progressBar.localScale = new Vector3(0, 1, 1);
		return game;
	}
}

/*
 * Builds the FeedShark scene: a clickable shark with its controller and animator, a fish prefab in
 * three colours, two spawn lanes, a cheerleader, a colour dot and a listen button.
 */
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	public static FeedShark FeedShark()
	{
		FeedShark game = Game<FeedShark>();
		// Camera.main gives the camera of the first active object that has one, so without this
		// object it would be null.
		new GameObject("camera").AddComponent<Camera>();
		game.lifeHUD = Lives();
		game.bg = Clip("music", 60);
		game.goodFX = Clip("yum");
		game.badFX = Clip("yuck");
		game.speechFX = Clips("feed-the-shark-red-fish", "feed-the-shark-yellow-fish", "feed-the-shark-blue-fish");
		game.badEffectPrefab = Effect("bubbles");
		game.shark = Clickable(Picture("shark"));
		game.shark.AddComponent<SharkController>();
		game.sharkAnimator = game.shark.AddComponent<Animator>();
		ObjectSequence fish = Clickable(Prefab(Sequence("fish", 0, 0, new[] { "red-fish", "yellow-fish", "blue-fish" })));
		fish.gameObject.AddComponent<LittleFishController>();
		game.fishPrefab = fish.gameObject;
		// One lane each way, two units off the middle where the shark starts.
		game.fishSpawnPositions = new[] { Point("left", -9, 2), Point("right", 9, -2) };
		game.cheerleaderAnimator = Picture("cheerleader", -7, 4).AddComponent<Animator>();
		// The dot's colours follow the fish's and the speech clips' order: red, yellow, blue.
		game.dot = Sequence("dot", 0, 4, new[] { "red", "yellow", "blue" });
		game.reListenButton = Button("listen", 7, 4);
		return game;
	}
}

using System;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class FeedSharkTests : GameTest
{
	private static bool Asked(FeedShark game, GameObject fish) => fish.GetComponent<ObjectSequence>().CurrentChildIndex == game.dot.CurrentChildIndex;

	private static GameObject[] Fish() => Engine.Objects.Where(o => o.name == "fish(Clone)").ToArray();

	// No other fish near it: the shark can dive onto it without touching another.
	private static bool Alone(GameObject fish) => !Fish().Any(f => f != fish && Vector3.Distance(f.transform.position, fish.transform.position) < 2.5f);

	// Keeps the shark on the line between the fish's two lanes, under or over the nearest fish wanted, and dives onto it.
	private string Steer(FeedShark game, Func<GameObject, bool> wanted, string until) => SteerUntil(until, () =>
	{
		Vector3 shark = game.shark.transform.position;
		GameObject fish = Fish().Where(wanted).OrderBy(f => Math.Abs(f.transform.position.x - shark.x)).FirstOrDefault();
		Vector3 to = fish?.transform.position ?? new Vector3(shark.x, 0, 0);
		return new Vector3(to.x, Math.Abs(to.x - shark.x) < 1 ? to.y : 0, 0);
	});

	[Fact]
	public void WonByEatingAFishOfTheColourAsked()
	{
		FeedShark game = Scenes.FeedShark();
		Steer(game, fish => Asked(game, fish) && Alone(fish), "GOOD FISH");
		Assert.Contains("GAME WON", Steer(game, fish => false, "GAME"));
		// Ended, the game's scene is left: no fish of any colour is eaten after.
		Assert.Empty(Steer(game, fish => true, "FISH"));
	}

	[Fact]
	public void FishOfOtherColoursTakeTheLivesAndTheGame()
	{
		FeedShark game = Scenes.FeedShark();
		Assert.Contains("BAD FISH\n(sound) yuck", Steer(game, fish => !Asked(game, fish), "GAME LOST"));
		Assert.Equal(0, LivesLeft());
	}
}
